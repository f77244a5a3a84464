using Newtonsoft.Json;

namespace SmartHome.Models.Base
{
    public class BaseErrorModel
    {
        #region Properties

        /// <summary>
        /// Holds a list of errors
        /// </summary>
        /// <remarks>
        /// All other representations map to this list structure
        /// </remarks>
        [JsonProperty("errors")]
        public ErrorData[] Errors { get; set; }

        /// <summary>
        /// Simple accessor to check if there is any error
        /// </summary>
        [JsonIgnore]
        public bool HasError
        {
            get
            {
                // A null array and an empty array both give false.
                return Errors != null && Errors.Length != 0;
            }
        }

        #endregion
    }
}
