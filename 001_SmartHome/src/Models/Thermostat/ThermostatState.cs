using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Thermostat
{
    public class ThermostatState : BaseModelData
    {
        #region Properties

        [JsonProperty("attributes")]
        public ThermostatStateAttributes Attributes { get; set; }

        #endregion
    }
}
