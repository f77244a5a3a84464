using System;
using Newtonsoft.Json;

namespace SmartHome.Models.Thermostat
{
    /// <summary>
    /// One scheduled set point change.
    /// </summary>
    public class ThermostatScheduleAttributes
    {
        #region Properties

        /// <summary>
        /// Moment the set point takes effect; compared with DateTime.Now, so local time.
        /// </summary>
        [JsonProperty("dateTime")]
        public DateTime DateTime { get; set; }

        [JsonProperty("setpoint")]
        public double SetPoint { get; set; }

        #endregion
    }
}
