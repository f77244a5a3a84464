using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Thermostat
{
    /// <summary>
    /// Answer to a set point change.
    /// </summary>
    public class ThermostatSwitchData : BaseModel
    {
        [JsonProperty("data")]
        public ThermostatSwitch ThermostatSwitch { get; set; }
    }
}
