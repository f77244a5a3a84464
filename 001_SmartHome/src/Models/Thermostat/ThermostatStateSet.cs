using Newtonsoft.Json;

namespace SmartHome.Models.Thermostat
{
    /// <summary>
    /// Request body that sets a new set point in degrees Celsius.
    /// </summary>
    public class ThermostatStateSet
    {
        [JsonProperty("setpoint")]
        public double SetPoint { get; set; }
    }
}
