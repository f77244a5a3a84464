/*
 * Responses that list device usages or thermostat usages under JSON "data". Each list starts out
 * empty, and meta and error flags come from BaseModel.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using SmartHome.Models.Base;
using System.Linq;
using SmartHome.Models.Base.Energy;

namespace SmartHome.Models.DeviceUsage
{
    public class DeviceUsageList : BaseModel
    {
        #region Constructors

        public DeviceUsageList()
        {
            DeviceUsages = new List<DeviceUsage>();
        }

        #endregion

        #region Properties

        [JsonProperty("data")]
        public List<DeviceUsage> DeviceUsages { get; set; }

        [JsonIgnore]
        public EnergyUnit Unit
        {
            get
            {
                // Takes the unit from the first usage only and does not check that the others
                // match. A null or empty list, a first item without attributes, or a null unit
                // each give Unknown.
                if (DeviceUsages != null && DeviceUsages.Any())
                {
                    var firstUsage = DeviceUsages.First();

                    if (firstUsage.Attributes == null || firstUsage.Attributes.Unit == null)
                    {
                        return EnergyUnit.Unknown;
                    }

                    // Looks up the first item again; the null check above means unit always has a
                    // value at this point.
                    var unit = DeviceUsages.First().Attributes.Unit;
                    return unit != null ? unit.Value : EnergyUnit.Unknown;
                }

                return EnergyUnit.Unknown;
            }
        }
        #endregion
    }

    public class ThermostatUsageList : BaseModel
    {
        #region Constructors

        public ThermostatUsageList()
        {
            ThermostatUsages = new List<ThermostatUsage>();
        }

        #endregion

        #region Properties

        [JsonProperty("data")]
        public List<ThermostatUsage> ThermostatUsages { get; set; }

        #endregion
    }
}
