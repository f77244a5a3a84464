using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.SmartPlugs
{
    /// <summary>
    /// Current state of a smart plug; Device copies its flags into its own attributes.
    /// </summary>
    public class DeviceState : BaseModelData
    {
        #region Properties

        [JsonProperty("attributes")]
        public SmartPlugStateAttributes Attributes { get; set; }

        #endregion
    }
}
