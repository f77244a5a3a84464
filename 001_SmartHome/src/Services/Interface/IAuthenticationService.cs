using System;
using System.Threading.Tasks;
using SmartHome.Common.Enums;
using SmartHome.Models.Authentication;
using System.Collections.Generic;
using SmartHome.Models;
using SmartHome.Services.Implementation;
using SmartHome.Models.Profile;

namespace SmartHome.Services.Interface
{
    /// <summary>
    /// Interface responsible for the access token as well as the Refresh token check 
    /// of the registered client
    /// </summary>
    public interface IAuthenticationService
    {
    /// <summary>
		/// Logins asynchronous.
		/// </summary>
		/// <returns>The asynchronous.</returns>
		/// <param name="loginPlatform">The platform to login</param>
		/// <param name="userName">Username.</param>
		/// <param name="password">Password.</param>
		Task<bool> LoginAsync(LoginPlatform loginPlatform, string userName, string password);
        /// <summary>
        /// Automatics the login asynchronous.
        /// </summary>
        /// <returns>The login asynchronous.</returns>
        Task<bool> AutoLoginAsync(LoginPlatform loginPlatform);
        /// <summary>
        /// Validates the login.
        /// </summary>
        /// <returns>The login.</returns>
        Task<bool> ValidateLoginAsync();
        /// <summary>
        /// Logout from the app and discard the user credentials
        /// </summary>
        void Logout(LoginPlatform loginPlatform);
        /// <summary>
        /// Is there a logged in user?
        /// </summary>
        /// <returns><c>true</c>, if logged in, <c>false</c> otherwise.</returns>
        bool IsCurrentUserAuthenticatedForPlatform(LoginPlatform loginPlatform);
        /// <summary>
        /// Returns the user name and password in base64 format
        /// </summary>
        /// <param name="userName">Username.</param>
        /// <param name="password">Password.</param>
        string GetBase64EncodedCredentials(string userName, string password);

        /// <summary>
        /// Kept only for compatibility; callers get a compile warning because the attribute marks
        /// it obsolete.
        /// </summary>
        [Obsolete("Used in version 1.0 for direct fiftplay authentication")]
        string GetBase64EncodedUserNameAndPassword(LoginPlatform loginPlatform);
        /// <summary>
        /// Gets the account info. Currently the user name and password for a platform.
        /// </summary>
        /// <returns>The account info.</returns>
        T GetAccountInfo<T>(LoginPlatform loginPlatform) where T : class, new ();
        /// <summary>
        /// Gets the authentication token.
        /// </summary>
        AccessTokenResult AuthenticationToken { get; }
        /// <summary>
        /// Requests the access token.
        /// </summary>
        /// <returns>The access token.</returns>
        Task<AccessTokenResult> RequestAccessToken(List<RestFilter> restFilters, bool IsRefreshRequest);
        /// <summary>
        /// Refreshs the access token.
        /// </summary>
        /// <returns>The access token.</returns>
        Task<AccessTokenResult> RefreshAccessToken();

        /// <summary>
        /// Reloads the profiles of the signed-in platforms; pass false to refresh the data without
        /// raising user interface updates.
        /// </summary>
        Task RefreshAccountProfiles(bool notifyUi = true);

        /// <summary>
        /// One flag per provider platform, so screens can tell which platforms the user is signed
        /// in to.
        /// </summary>
        bool IsAuthenticatedForDELTA { get; }
        bool IsAuthenticatedForInsight { get; }
        bool IsAuthenticatedForInternet { get; }
        bool IsAuthenticatedForPhilips { get; }

        /// <summary>
        /// Together with LastTokenCheckTime this lets callers skip a token check when one ran
        /// recently; the time is null until the first check.
        /// </summary>
        bool NeedsTokenValidation { get; }
        DateTime? LastTokenCheckTime { get; set; }
    }
}
