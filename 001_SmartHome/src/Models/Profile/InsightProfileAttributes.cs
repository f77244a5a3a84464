/*
 * The Insight part of a profile, read from "insight" in ProfileAttributes.
 */
using Newtonsoft.Json;

namespace SmartHome.Models.Profile
{
    public class InsightProfileAttributes
    {
        #region Properties

        /// <summary>
        /// A missing "isValid" leaves this false, so Profile.AllProfilesAreValid then reports
        /// false.
        /// </summary>
        [JsonProperty("isValid")]
        public bool IsValid { get; set; }

        [JsonProperty("emailAddress")]
        public string EmailAddress { get; set; }

        [JsonProperty("fullName")]
        public string FullName { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        #endregion
    }
}
