/*
 * JSON attributes of a device, from which Device derives each of its role flags. Energy type and
 * device type are nullable enums that StringEnumConverter reads and writes as names, so a missing
 * value stays null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SmartHome.Models.Base.Energy;

namespace SmartHome.Models.Device
{
    public class DeviceAttributes
    {
        #region Properties

        [JsonProperty("energyType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public EnergyType? EnergyType { get; set; }

        /// <summary>
        /// There is no JsonProperty name here, so Newtonsoft matches the C# name, ignoring case on
        /// read.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public DeviceType? DeviceType { get; set; }


        [JsonProperty("serialNumber")]
        public string SerialNumber { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("applianceType")]
        public string ApplianceType { get; set; }

        [JsonProperty("isCentralMeter")]
        public bool IsCentralMeter { get; set; }

        [JsonProperty("isSwitchable")]
        public bool IsSwitchable { get; set; }

        [JsonProperty("isOnline")]
        public bool IsOnline { get; set; }

        [JsonProperty("isProducer")]
        public bool IsProducer { get; set; }

        [JsonProperty("isSwitchedOn")]
        public bool IsSwitchedOn { get; set; }

        [JsonProperty("isLiveUsageEnabled")]
        public bool IsLiveUsageEnabled { get; set; }

        /// <summary>
        /// The JSON "index" holds the current meter reading; Device.Unit takes its unit for smart
        /// meters.
        /// </summary>
        [JsonProperty("index")]
        public DeviceIndex DeviceIndex { get; set; }
        #endregion
    }
}
