using System;
using Newtonsoft.Json;

namespace SmartHome.Models.Authentication
{
    /// <summary>
    /// OAuth2 token answer. It is stored as JSON in the account store and read back, so IssuedAt is
    /// serialised too: it is set when the answer is first deserialised and kept on every reload.
    /// </summary>
    public class AccessTokenResult
    {
        #region Constructors

        public AccessTokenResult()
        {
            IssuedAt = DateTime.Now;
        }

        #endregion

        #region Properties

        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        [JsonProperty("token_type", NullValueHandling = NullValueHandling.Ignore)]
        public string TokenType { get; set; }

        /// <summary>
        /// Lifetime of the access token in seconds, counted from IssuedAt.
        /// </summary>
        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        /// <summary>
        /// Absent from the server's answer, so it keeps the construction time; a JSON null is
        /// skipped for the same reason.
        /// </summary>
        [JsonProperty("issued_at", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime IssuedAt { get; set; }

        /// <summary>
        /// Set only on the result made when the token endpoint answers "invalid_grant".
        /// </summary>
        [JsonIgnore]
        public bool InvalidGrant { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// True when the token expires less than the given number of minutes from now, or already
        /// has. Compared in UTC, so a stored local time and a UTC time from JSON both work.
        /// </summary>
        public bool WillExpireIn(int minutes)
        {
            var expiresAt = IssuedAt.ToUniversalTime().AddSeconds(ExpiresIn);

            return expiresAt < DateTime.UtcNow.AddMinutes(minutes);
        }

        #endregion
    }
}
