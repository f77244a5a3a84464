using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Thermostat
{
    public class Thermostat : BaseModelData
    {
        #region Properties

        [JsonProperty("attributes")]
        public ThermostatAttributes Attributes { get; set; }

        /// <summary>
        /// Loaded separately from the thermostat, so never part of its JSON.
        /// </summary>
        [JsonIgnore]
        public ThermostatState ThermostatState { get; set; }

        /// <summary>
        /// The sample thermostat shown to users without an Insight account is the only one with
        /// model "Teaser".
        /// </summary>
        [JsonIgnore]
        public bool IsTeaser
        {
            get
            {
                return Attributes?.Model == "Teaser";
            }
        }

        #endregion
    }
}
