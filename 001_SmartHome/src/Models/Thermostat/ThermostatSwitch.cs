using Newtonsoft.Json;

namespace SmartHome.Models.Thermostat
{
    /// <summary>
    /// An absent "success" leaves IsSuccess false.
    /// </summary>
    public class ThermostatSwitch
    {
        [JsonProperty("success")]
        public bool IsSuccess { get; set; }
    }
}
