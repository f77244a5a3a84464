using Newtonsoft.Json;

namespace SmartHome.Models.SmartPlugs
{
    /// <summary>
    /// An absent "success" leaves IsSuccess false.
    /// </summary>
    public class SmartPlugSwitch
    {
        [JsonProperty("success")]
        public bool IsSuccess { get; set; }
    }
}
