namespace SmartHome.Droid.Models.Charts
{
    /// <summary>
    /// One point of a thermostat history line; a Java object so it can go into a Java list.
    /// </summary>
    public class ThermostatUsageHistoryResult : Java.Lang.Object
    {
        public string Label { get; set; }

        public double Value { get; set; }

        /// <summary>The line the point belongs to, e.g. "Gewenst" or "Gemeten".</summary>
        public string Name { get; set; }
    }
}
