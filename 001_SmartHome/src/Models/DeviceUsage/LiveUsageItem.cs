using System;

namespace SmartHome.Models.DeviceUsage
{
    /// <summary>
    /// Utility class holding a single live usage value at a point in time
    /// </summary>
    public class LiveUsageItem
    {
        /// <summary>
        /// Time is a DateTime, while the JSON models keep their timestamps as strings.
        /// </summary>
        public DateTime Time { get; set; }
        public decimal Value { get; set; }
    }
}
