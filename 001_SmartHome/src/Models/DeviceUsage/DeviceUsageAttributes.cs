/*
 * Usage over one period for a device and for a thermostat, with the start and end timestamps kept
 * as strings. Both types format their start timestamp for a chosen interval through the same
 * ModelHelper call, so both produce labels the same way.
 */
using Newtonsoft.Json;
using SmartHome.Models.Base.Energy;
using SmartHome.Models.Base.Usage.Enums;
using SmartHome.Models.Helpers;

namespace SmartHome.Models.DeviceUsage
{
    public class DeviceUsageAttributes
    {
        #region Properties

        [JsonProperty("value")]
        public decimal Value { get; set; }

        /// <summary>
        /// Nullable, so a missing or null unit stays null; DeviceUsageList.Unit turns that into
        /// Unknown.
        /// </summary>
        [JsonProperty("unit")]
        public EnergyUnit? Unit { get; set; }

        /// <summary>
        /// A JSON null cost is skipped and leaves 0, so when device grouping sums costs it adds
        /// nothing for that device.
        /// </summary>
        [JsonProperty("cost", NullValueHandling = NullValueHandling.Ignore)]
        public decimal Cost { get; set; }

        [JsonProperty("startTimestamp")]
        public string StartTimestamp { get; set; }

        [JsonProperty("endTimestamp")]
        public string EndTimestamp { get; set; }

        /// <summary>
        /// Return StartTimestamp's datetime portion based on the UsageTimeInterval
        /// </summary>
        public string TimestampInInterval(UsageTimeInterval interval)
        {
            return ModelHelper.ParseTimeIntervalAsString(StartTimestamp, interval);
        }

        #endregion
    }

    public class ThermostatUsageAttributes
    {
        #region Properties

        /// <summary>
        /// The set point comes from JSON "setpoint" and is named RequestedTemp here; ActualTemp
        /// reads "temperature".
        /// </summary>
        [JsonProperty("setpoint")]
        public decimal RequestedTemp { get; set; }

        [JsonProperty("temperature")]
        public decimal ActualTemp { get; set; }
        
        [JsonProperty("startTimestamp")]
        public string StartTimestamp { get; set; }

        [JsonProperty("endTimestamp")]
        public string EndTimestamp { get; set; }

        /// <summary>
        /// Return StartTimestamp's datetime portion based on the UsageTimeInterval
        /// </summary>
        public string TimestampInInterval(UsageTimeInterval interval)
        {
            return ModelHelper.ParseTimeIntervalAsString(StartTimestamp, interval);
        }

        #endregion
    }
}
