/*
 * A single reading: a decimal value, a unit kept as free text rather than an enum, and a timestamp
 * string.
 */
using Newtonsoft.Json;

namespace SmartHome.Models.DeviceMeasurement
{
    public class Measurement
    {
        #region Properties

        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("unit")]
        public string Unit { get; set; }

        [JsonProperty("timestamp")]
        public string Timestamp { get; set; }

        #endregion
    }
}
