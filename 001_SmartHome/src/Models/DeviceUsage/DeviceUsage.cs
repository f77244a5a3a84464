/*
 * Two JSON data items, each inheriting type and id: device usage carrying energy usage attributes,
 * and thermostat usage carrying temperature attributes.
 */
using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.DeviceUsage
{
    public class DeviceUsage : BaseModelData
    {
        #region Properties

        [JsonProperty("attributes")]
        public DeviceUsageAttributes Attributes { get; set; }

        #endregion
    }

    public class ThermostatUsage : BaseModelData
    {
        #region Properties

        [JsonProperty("attributes")]
        public ThermostatUsageAttributes Attributes { get; set; }

        #endregion
    }
}
