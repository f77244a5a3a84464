/*
 * One measurement item as JSON data, inheriting type and id and carrying its attributes.
 */
using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.DeviceMeasurement
{
    public class DeviceMeasurement : BaseModelData
    {
        #region Properties

        [JsonProperty("attributes")]
        public DeviceMeasurementAttributes Attributes { get; set; }

        #endregion
    }
}
