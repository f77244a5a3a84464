using Newtonsoft.Json;

namespace SmartHome.Models.Base
{
    /// <summary>
    /// Base class for all Esb model definitions.
    /// </summary>
    public class BaseModel : IHasErrorData
    {
        #region Properties

        /// <summary>
        /// HasError and ErrorInfo are ignored by JSON, so they are never set by deserialization.
        /// </summary>
        [JsonProperty("meta")]
        public Meta Meta { get; set; }

        /// <summary>
        /// Flag, if model has error data, rather check for property HasError, instead of null
        /// </summary>
        [JsonIgnore]
        public bool HasError { get; set; }

        /// <summary>
        /// Holds the error information
        /// </summary>
        [JsonIgnore]
        public string ErrorInfo { get; set; }

        #endregion
    }
}
