using System.Collections.Generic;
using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Thermostat
{
    public class ThermostatScheduleData : BaseModel
    {
        #region Constructors

        public ThermostatScheduleData()
        {
            ThermostatSchedule = new List<ThermostatSchedule>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Expected in time order: the view model takes the first entry within the next 24 hours.
        /// </summary>
        [JsonProperty("data")]
        public List<ThermostatSchedule> ThermostatSchedule { get; set; }

        #endregion
    }
}
