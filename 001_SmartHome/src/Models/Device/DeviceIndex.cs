/*
 * Value and Unit are non-nullable, and NullValueHandling.Ignore skips a JSON null for them,
 * leaving 0 and the enum default instead of failing.
 */
using Newtonsoft.Json;
using SmartHome.Models.Base.Energy;

namespace SmartHome.Models.Device
{
    // Current reading on power - value/unit/timestamp
    public class DeviceIndex
    {
        [JsonProperty("value", NullValueHandling = NullValueHandling.Ignore)]
        public decimal Value { get; set; }

        [JsonProperty("unit", NullValueHandling = NullValueHandling.Ignore)]
        public EnergyUnit Unit { get; set; }

        [JsonProperty("timestamp")]
        public string Timestamp { get; set; }
    }
}
