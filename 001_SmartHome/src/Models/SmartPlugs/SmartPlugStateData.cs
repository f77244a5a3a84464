using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.SmartPlugs
{
    public class SmartPlugStateData : BaseModel
    {
        [JsonProperty("data")]
        public DeviceState DeviceState { get; set; }
    }
}
