using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Thermostat
{
    public class ThermostatSchedule : BaseModelData
    {
        #region Properties

        [JsonProperty("attributes")]
        public ThermostatScheduleAttributes Attributes { get; set; }

        #endregion
    }
}
