/*
 * Attributes of one measurement: the device it belongs to, its model and name, the producer flag,
 * an energy type read by name into a nullable enum, and the reading itself.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SmartHome.Models.Base.Energy;

namespace SmartHome.Models.DeviceMeasurement
{
    public class DeviceMeasurementAttributes
    {
        [JsonProperty("deviceId")]
        public string DeviceId { get; set; }

        [JsonProperty("deviceModel")]
        public string DeviceModel { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("energyType")]
        public EnergyType? EnergyType { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("isProducer")]
        public bool IsProducer { get; set; }

        [JsonProperty("measurement")]
        public Measurement Measurement { get; set; }
    }
}
