using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Thermostat
{
    public class ThermostatStateData : BaseModel
    {
        [JsonProperty("data")]
        public ThermostatState ThermostatState { get; set; }
    }
}
