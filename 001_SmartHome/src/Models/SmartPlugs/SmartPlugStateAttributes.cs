using Newtonsoft.Json;

namespace SmartHome.Models.SmartPlugs
{
    /// <summary>
    /// Both flags stay false when their JSON field is absent.
    /// </summary>
    public class SmartPlugStateAttributes
    {
        #region Properties

        [JsonProperty("isOnline")]
        public bool IsOnline { get; set; }

        [JsonProperty("isSwitchedOn")]
        public bool IsSwitchedOn { get; set; }

        #endregion
    }
}
