using Newtonsoft.Json;

namespace SmartHome.Models.Thermostat
{
    /// <summary>
    /// Temperatures in degrees Celsius; an absent value stays null and is shown as a placeholder.
    /// </summary>
    public class ThermostatStateAttributes
    {
        #region Properties

        [JsonProperty("setpoint")]
        public double? SetPoint { get; set; }

        [JsonProperty("roomTemperature")]
        public double? RoomTemperature { get; set; }

        #endregion
    }
}
