/*
 * A response holding measurement items under JSON "data", with meta and error flags from
 * BaseModel.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.DeviceMeasurement
{
    public class DeviceMeasurementList : BaseModel
    {
        #region Constructors

        /// <summary>
        /// Starts with an empty list, so callers can enumerate it before any data is set.
        /// </summary>
        public DeviceMeasurementList()
        {
            Measurements = new List<DeviceMeasurement>();
        }

        #endregion

        #region Properties

        [JsonProperty("data")]
        public List<DeviceMeasurement> Measurements { get; set; }

        #endregion
    }
}
