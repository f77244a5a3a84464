using System.Collections.Generic;
using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Thermostat
{
    public class ThermostatList : BaseModel
    {
        #region Constructors

        public ThermostatList()
        {
            Thermostats = new List<Thermostat>();
        }

        #endregion

        #region Properties

        [JsonProperty("data")]
        public List<Thermostat> Thermostats { get; set; }

        #endregion
    }
}
