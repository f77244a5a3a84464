using Newtonsoft.Json;

namespace SmartHome.Models.Profile
{
    /// <summary>
    /// A part is null when the account has no profile for that platform.
    /// </summary>
    public class ProfileAttributes
    {
        #region Properties

        [JsonProperty("insight")]
        public InsightProfileAttributes Insight { get; set; }

        [JsonProperty("internet")]
        public InternetProfileAttributes Internet { get; set; }

        #endregion
    }
}
