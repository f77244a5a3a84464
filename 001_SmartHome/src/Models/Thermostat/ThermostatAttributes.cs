using Newtonsoft.Json;

namespace SmartHome.Models.Thermostat
{
    public class ThermostatAttributes
    {
        #region Properties

        [JsonProperty("isOnline")]
        public bool IsOnline { get; set; }

        /// <summary>
        /// Highest set point in degrees Celsius.
        /// </summary>
        [JsonProperty("upperLimit")]
        public double UpperLimit { get; set; }

        /// <summary>
        /// Lowest set point in degrees Celsius.
        /// </summary>
        [JsonProperty("lowerLimit")]
        public double LowerLimit { get; set; }

        [JsonProperty("comfortValue")]
        public double ComfortValue { get; set; }

        [JsonProperty("restValue")]
        public double RestValue { get; set; }

        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        #endregion
    }
}
