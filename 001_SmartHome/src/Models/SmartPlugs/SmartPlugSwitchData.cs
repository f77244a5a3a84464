using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.SmartPlugs
{
    /// <summary>
    /// Answer to a switch request.
    /// </summary>
    public class SmartPlugSwitchData : BaseModel
    {
        [JsonProperty("data")]
        public SmartPlugSwitch SmartPlugSwitch { get; set; }
    }
}
