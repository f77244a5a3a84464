using Newtonsoft.Json;
using SmartHome.Models.Base;

namespace SmartHome.Models.Profile
{
    /// <summary>
    /// Kept in the account store as JSON under this type's full name.
    /// </summary>
    public class Profile : BaseModelData
    {
        #region Properties

        [JsonProperty("attributes")]
        public ProfileAttributes Attributes { get; set; }

        /// <summary>
        /// Only a profile part that is present and marked invalid makes this false, as in
        /// AuthenticationService.RefreshAccountProfiles.
        /// </summary>
        [JsonIgnore]
        public bool AllProfilesAreValid
        {
            get
            {
                return Attributes?.Insight?.IsValid != false && Attributes?.Internet?.IsValid != false;
            }
        }

        #endregion
    }
}
