/*
 * Signs the user in against an OAuth token endpoint and keeps the result in a platform account
 * store. LoginPasync and the refresh path both go through RequestAccessToken, which posts a
 * password or refresh_token grant and saves the returned token and the credentials as JSON
 * properties on the DeltaSSO account; GetAccountInfo reads those properties back by type name.
 * After a login, RefreshAccountProfiles fetches the profiles and copies valid ones into separate
 * DeltaInsight and DeltaInternet accounts, publishing messenger events as it goes. The cached
 * token, cached account, refresh flag, null counter and lock are static, so every instance of the
 * service shares them.
 */
namespace SmartHome.Services.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Threading.Tasks;

    using MvvmCross.Platform;
    using MvvmCross.Plugins.Messenger;

    using Newtonsoft.Json;

    using SmartHome.Common;
    using SmartHome.Common.Enums;
    using SmartHome.Feedback;
    using SmartHome.Messages;
    using SmartHome.Models.Authentication;
    using SmartHome.Models.Profile;
    using SmartHome.Services.Helper;
    using SmartHome.Services.Interface;

    using Xamarin.Auth;
    using Xamarin.Auth.PCL;

    public class AuthenticationService : IAuthenticationService
    {
        #region Fields

        private IDataService _dataService;
        private IMvxMessenger _messenger;
        private IMeasurementHelper _measurementsHelper;
        private IAccountStoreService _accountStoreService;
        private IFeedbackHelper _feedbackHelper;
        /// <summary>
        /// Static lock held for the whole of a token refresh, so only one RequestAccessToken
        /// refresh runs at a time across all instances.
        /// </summary>
        private static readonly AsyncLock _asyncLock = new AsyncLock();
        /// <summary>
        /// Set while a refresh holds the lock; other callers of RefreshAccessToken poll this flag
        /// instead of starting a second refresh.
        /// </summary>
        private static bool _isAccessTokenRefreshing;
        /// <summary>
        /// Cached token, loaded lazily from the store by AuthenticationToken, replaced by a
        /// successful refresh and set to null on logout or when a refresh reports an invalid grant.
        /// </summary>
        private static AccessTokenResult _authenticationToken;
        /// <summary>
        /// Cached DeltaSSO account, used for the username in profile refreshes and for cluster
        /// detection; reset to null on logout so it is read from the store again.
        /// </summary>
        private static Account _deltaAccount;
        /// <summary>
        /// Counts refresh attempts that gave no token and no invalid-grant answer; a successful
        /// refresh resets it to zero.
        /// </summary>
        private static int _receivedNullTokenCounter;
        /// <summary>
        /// Backing value for LastTokenCheckTime; null makes NeedsTokenValidation report that a
        /// check is due.
        /// </summary>
        private static DateTime? _lastTokenCheckTime;

        #endregion

        #region Properties

        public DateTime? LastTokenCheckTime
        {
            get
            {
                return _lastTokenCheckTime;
            }
            set
            {
                _lastTokenCheckTime = value;
            }
        }

        /// <summary>
        /// Returns the cached token, loading it from the stored DeltaSSO account on first use, and
        /// fills in the impersonation cluster id as a side effect when it is still empty.
        /// </summary>
        public AccessTokenResult AuthenticationToken
        {
            get
            {
                if (_authenticationToken == null)
                {
                    // Stays null when there is no account, no token property or unparsable JSON,
                    // so the store is read again on the next access.
                    _authenticationToken = GetAccountInfo<AccessTokenResult>(LoginPlatform.DeltaSSO);
                }

                // Cluster detection runs only while no cluster id is set, so an id already set is
                // never overwritten here.
                if (string.IsNullOrEmpty(GlobalSettings.Impersonation.ClusterId))
                {
                    _deltaAccount = _deltaAccount ?? GetAccountForPlatform(LoginPlatform.DeltaSSO);
                    if (_deltaAccount != null && _deltaAccount.Username.StartsWith(GlobalSettings.Impersonation.DetectionPrefix, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Keeps the text from one character before the prefix end, so the last
                        // prefix character stays: with a three-letter prefix "abc" and username
                        // "abc123" the id becomes "c123". RequestAccessToken later drops that
                        // first character with Substring(1) and adds the prefix back, giving
                        // "abc123" again.
                        GlobalSettings.Impersonation.ClusterId = _deltaAccount.Username.Substring(GlobalSettings.Impersonation.DetectionPrefix.Length - 1);
                    }
                }

                return _authenticationToken;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The feedback and measurement helpers are resolved from the container here; the data
        /// service is resolved lazily in RefreshAccountProfiles instead.
        /// </summary>
        public AuthenticationService(IMvxMessenger messenger, IAccountStoreService accountstoreservice)
        {
            _messenger = messenger;
            _accountStoreService = accountstoreservice;

            _feedbackHelper = Mvx.Resolve<IFeedbackHelper>();
            _measurementsHelper = Mvx.Resolve<IMeasurementHelper>();
        }

        public async Task<bool> LoginAsync(LoginPlatform loginPlatform, string userName, string password)
        {
            //check empty user credentials
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
                return false;

            // RequestAccessToken finds the credentials by these filter keys and builds a password
            // grant only when at least two filters are given.
            var restFilters = new List<RestFilter>
            {
                new RestFilter { Key = RestFilterKey.UserName, Value = userName },
                new RestFilter { Key = RestFilterKey.Password, Value = password },
            };

            // On success this call has already saved the token and credentials to the DeltaSSO
            // account before returning.
            var tokenResult = await RequestAccessToken(restFilters);


            // A failed request returns null, and an invalid-grant answer returns a result with no
            // AccessToken, so both cases end in false.
            if (tokenResult?.AccessToken != null)
            {
                _measurementsHelper?.TrackEvent("AuthenticationService", "login", "login", string.Format("Login_{0}", loginPlatform.GetTranslatedEnumValue()));
                // The user id is the Base64 of the UTF-8 username, e.g. "a" becomes "YQ==".
                _measurementsHelper.UserId = Convert.ToBase64String(Encoding.UTF8.GetBytes(userName));
                _messenger.Publish(new SuccesfulLoginMessage(this));
                // Awaited so the Insight and Internet profile accounts are stored and their
                // messages are published before the login reports true.
                await RefreshAccountProfiles();
                return true;
            }

            return false;
        }

        public async Task<bool> AutoLoginAsync(LoginPlatform loginPlatform)
        {
            // Always reads the stored DeltaSSO credentials; the loginPlatform argument is only
            // passed on to LoginAsync, where it labels the tracking event.
            var loginAccount = GetAccountInfo<AccountInfo>(LoginPlatform.DeltaSSO);

            if (loginAccount?.Password != null)
            {
                if (string.IsNullOrEmpty(loginAccount.Username))
                    return false;

                if (string.IsNullOrEmpty(loginAccount.Password))
                    return false;

                return await LoginAsync(loginPlatform, loginAccount?.Username, loginAccount?.Password);
            }

            return false;
        }

        public async Task<bool> ValidateLoginAsync()
        {
            // check if current user is authenticated for Delta, if no, there is no token that could be validated
            if (!IsAuthenticatedForDELTA)
                return false;

            // Reading the property may load the token from the store and set the impersonation
            // cluster id.
            var accessTokenResult = AuthenticationToken;

            if (accessTokenResult?.AccessToken == null)
                return false;

            // Refreshes only when WillExpireIn(15) reports that the token is close to expiring;
            // otherwise the current token counts as valid without a network call.
            if (accessTokenResult.WillExpireIn(15))
            {
                // An invalid-grant refresh clears the cached token, so this is null and validation
                // fails. A refresh that returns null without an invalid grant leaves the old token
                // in place, and validation still returns true.
                var result = await RefreshAccessToken();

                if (result == null)
                    return false;
                else
                    _authenticationToken = result;
            }

            return true;
        }

        public void Logout(LoginPlatform loginPlatform)
        {
            //logout is always for Delta, Insights Account is used to store profile only
            var deltaAccount = GetAccountForPlatform(loginPlatform);
            // Nothing happens, and no logout message is sent, when no account is stored for the
            // given platform.
            if (deltaAccount != null)
            {
                DeleteAccountForPlatform(deltaAccount, loginPlatform);

                // in case of Delta logout, also remove Insights and Internet profile
                if (loginPlatform == LoginPlatform.DeltaSSO)
                {
                    // The Insight and Internet accounts only hold profile data, so they are
                    // removed only when the DeltaSSO account itself is logged out.
                    if (IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaInsight))
                    {
                        var insightAccount = GetAccountForPlatform(LoginPlatform.DeltaInsight);
                        DeleteAccountForPlatform(insightAccount, LoginPlatform.DeltaInsight);
                    }
                    if (IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaInternet))
                    {
                        var internetAccount = GetAccountForPlatform(LoginPlatform.DeltaInternet);
                        DeleteAccountForPlatform(internetAccount, LoginPlatform.DeltaInternet);
                    }
                }

                // Clearing the statics after the delete makes the next AuthenticationToken read go
                // back to the store, which no longer holds the DeltaSSO account, so it yields
                // null.
                GlobalSettings.Impersonation.ClusterId = null;
                _deltaAccount = null;
                _authenticationToken = null;

                _messenger.Publish(new SuccesfulLogoutMessage(this));
                _messenger.Publish(new ClearErrorMessage(this));

                _feedbackHelper.SetUserEmail = null;
                _feedbackHelper.SetUserName = null;

                _measurementsHelper.UserId = null;
                _measurementsHelper?.TrackEvent("AuthenticationService", "login", "logout", string.Format("Logout_{0}", loginPlatform.GetTranslatedEnumValue()));
            }
        }

        public string GetBase64EncodedCredentials(string userName, string password)
        {
            // Joins the two values as "user:password" and encodes the UTF-8 bytes, e.g. "a" and
            // "b" give "a:b" and then "YTpi".
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}:{1}", userName, password)));
        }

        [Obsolete("Used in version 1.0 for direct syrelin authentication")]
        public string GetBase64EncodedUserNameAndPassword(LoginPlatform loginPlatform)
        {
            // Unlike GetAccountForPlatform this lookup is not wrapped, so more than one account
            // for the platform throws InvalidOperationException to the caller.
            var account = _accountStoreService.FindAccounts(serviceid: loginPlatform.ToString()).SingleOrDefault();

            if (account != null)
            {
                var username = account.Username;
                // A missing "Password" property yields a default pair with a null Value, which
                // falls through to the empty-string result.
                var loginPlatformPassword = account.Properties.SingleOrDefault(prop => prop.Key == "Password").Value;

                if (!string.IsNullOrEmpty(loginPlatformPassword))
                {
                    return GetBase64EncodedCredentials(username, loginPlatformPassword);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the account property whose key is the full type name of T, the same keys
        /// RequestAccessToken and RefreshAccountProfiles write, and parses its JSON. Returns null
        /// when there is no account, the property is missing or empty, or the JSON fails to parse.
        /// </summary>
        public T GetAccountInfo<T>(LoginPlatform loginPlatform) where T : class, new()
        {
            var deltaAccount = GetAccountForPlatform(loginPlatform);

            if (deltaAccount != null)
            {
                var accountProperty = deltaAccount.Properties.SingleOrDefault(prop => prop.Key == typeof(T).ToString()).Value;

                if (!string.IsNullOrEmpty(accountProperty))
                {
                    try
                    {
                        return JsonConvert.DeserializeObject<T>(accountProperty);
                    }
                    catch (Exception)
                    {}
                }
            }

            return null;
        }

        public bool IsCurrentUserAuthenticatedForPlatform(LoginPlatform loginPlatform)
        {
            // Only these four platforms can count as signed in; any other value returns false
            // without a store lookup. For them, being signed in just means an account is stored.
            if (loginPlatform != LoginPlatform.DeltaSSO && loginPlatform != LoginPlatform.DeltaInsight && loginPlatform != LoginPlatform.DeltaInternet && loginPlatform != LoginPlatform.PhilipsHue)
                return false;

            return GetAccountForPlatform(loginPlatform) != null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// SingleOrDefault throws InvalidOperationException when the store returns more than one
        /// account for the service id. That exception is caught and null is returned, so duplicate
        /// accounts read as signed out.
        /// </summary>
        private Account GetAccountForPlatform(LoginPlatform loginPlatform)
        {
            try
            {
                return _accountStoreService.FindAccounts(serviceid: loginPlatform.ToString()).SingleOrDefault();
            }
            catch (InvalidOperationException)
            { }

            return null;
        }

        private bool DeleteAccountForPlatform(Account account, LoginPlatform loginPlatform)
        {
            // Blocks on .Result until the store's asynchronous delete completes and passes its
            // boolean back.
            return _accountStoreService.DeleteAsync(account, loginPlatform.ToString()).Result;
        }

        /// <summary>
        /// Fetches the server profiles for the cached DeltaSSO user and stores each valid Insight
        /// or Internet profile as its own account. It publishes an update message per changed
        /// platform, a combined update when anything changed, and a state message with the validity
        /// flags.
        /// </summary>
        public async Task RefreshAccountProfiles(bool notifyUi = true)
        {
            if (_dataService == null)
                _dataService = Mvx.Resolve<IDataService>();

            // Returns early with no message at all when no DeltaSSO account is stored.
            _deltaAccount = _deltaAccount ?? GetAccountForPlatform(LoginPlatform.DeltaSSO);

            if (_deltaAccount == null)
                return;

            var username = _deltaAccount?.Username;
            bool hasProfileChanges = false;
            bool isInsightsProfileValid = true;
            bool isInternetProfileValid = true;

            var accountProfiles = await _dataService.GetAccountProfiles();

            if (accountProfiles != null)
            {
                // The data service marks a failed response with the id "Error". This is reported
                // as an invalid REST response, separate from a profile that is present but
                // invalid.
                if (accountProfiles.Id == "Error")
                {
                    ////authentication is ok, however there is a server error (endpoints are not responding)
                    _measurementsHelper?.TrackEvent("AuthenticationService", "errors", "RefreshAccountProfiles", "GetAccountProfiles failed with Errors");
                    _messenger.Publish(new AccountProfileStateMessage(this) { IsValidRestResponse = false });
                    return;
                }
                else
                {
                    //insights
                    if (accountProfiles.Attributes?.Insight != null)
                    {
                        if (accountProfiles.Attributes.Insight.IsValid)
                        {
                            //store account in local storage if needed (no existing account for this login platform or account serialization is different)
                            var account = new Account() { Username = username };
                            // The whole profiles response is stored, keyed by the Profile type
                            // name, so GetAccountInfo<Profile> can read it back from this account.
                            account.Properties.Add(typeof(Models.Profile.Profile).ToString(), JsonConvert.SerializeObject(accountProfiles));

                            var storedAccount = _accountStoreService.FindAccount(username, LoginPlatform.DeltaInsight.ToString());

                            // Compares the serialized property values of the stored and new
                            // accounts, and saves only when no account exists or the JSON differs.
                            // An unchanged profile therefore causes no write and no update
                            // messages.
                            if (storedAccount == null || !JsonConvert.SerializeObject(storedAccount.Properties.Values).Equals(JsonConvert.SerializeObject(account.Properties.Values)))
                            {
                                // Set before the save, so a save that fails still counts as a
                                // change for the combined update message below.
                                hasProfileChanges = true;

                                var result = await _accountStoreService.SaveAsync(account, LoginPlatform.DeltaInsight.ToString());
                                if (result)
                                {
                                    // The feedback identity is updated only after a changed
                                    // Insight profile has been saved successfully.
                                    _feedbackHelper.SetUserEmail = accountProfiles.Attributes.Insight.EmailAddress;
                                    _feedbackHelper.SetUserName = accountProfiles.Attributes.Insight.FullName;

                                    if (notifyUi)
                                        _messenger.Publish(new AccountProfileUpdatedMessage(this, LoginPlatform.DeltaInsight, accountProfiles));
                                }
                            }
                        }
                        else
                        {
                            // not accepted data license agreement, so we "lock" access to Insights with error screens
                            isInsightsProfileValid = false;
                        }
                    }

                    //internet
                    if (accountProfiles.Attributes?.Internet != null)
                    {
                        // Same store-if-changed logic as for Insight, but the feedback user
                        // details are not touched here.
                        if (accountProfiles.Attributes.Internet.IsValid)
                        {
                            //store account in local storage if needed (no existing account for this login platform or account serialization is different)
                            var account = new Account() { Username = username };
                            account.Properties.Add(typeof(Models.Profile.Profile).ToString(), JsonConvert.SerializeObject(accountProfiles));

                            var storedAccount = _accountStoreService.FindAccount(username, LoginPlatform.DeltaInternet.ToString());
                            if (storedAccount == null || !JsonConvert.SerializeObject(storedAccount.Properties.Values).Equals(JsonConvert.SerializeObject(account.Properties.Values)))
                            {
                                hasProfileChanges = true;

                                var result = await _accountStoreService.SaveAsync(account, LoginPlatform.DeltaInternet.ToString());
                                if (result)
                                {
                                    if (notifyUi)
                                        _messenger.Publish(new AccountProfileUpdatedMessage(this, LoginPlatform.DeltaInternet, accountProfiles));
                                }
                            }
                        }
                        else
                        {
                            // not accepted data license agreement, so we "lock" access to Internet with error screens
                            isInternetProfileValid = false;
                        }
                    }
                }
            }
            else
            {
                ////auth went ok, but no rest account info returned
                _measurementsHelper?.TrackEvent("AuthenticationService", "errors", "RefreshAccountProfiles", "GetAccountProfiles returned null");
                // No profiles came back at all, reported the same way as the "Error" response.
                _messenger.Publish(new AccountProfileStateMessage(this) { IsValidRestResponse = false });
                return;
            }

            //send general state
            bool isValidAccount = (isInternetProfileValid & isInsightsProfileValid);

            // A platform section that is missing leaves its flag true. For example, an invalid
            // Insight profile with no Internet section gives false & true = false.
            if (hasProfileChanges && notifyUi)
                _messenger.Publish(new AccountProfileUpdatedMessage(this, LoginPlatform.All, accountProfiles, isValidAccount));

            // Published on every path that received a usable profile response, whether or not
            // anything changed.
            _messenger.Publish(new AccountProfileStateMessage(this) { 
                IsInternetProfileValid = isInternetProfileValid, 
                IsInsightProfileValid = isInsightsProfileValid 
            });
        }

        /// <summary>
        /// Ensures at most one refresh runs at a time and returns the cached token afterwards,
        /// which may be the old token, a new one, or null after an invalid grant.
        /// </summary>
        public async Task<AccessTokenResult> RefreshAccessToken()
        {
            if (_isAccessTokenRefreshing)
            {
                //if refresh of token is already ongoing, wait for it to be completed, then proceed with call
                while (_isAccessTokenRefreshing)
                {
                    // Polls every 250 ms until the running refresh clears the flag, then returns
                    // whatever token that refresh left in the cache without requesting one itself.
                    await Task.Delay(250);
                }
            }
            else
            {
                using (await _asyncLock.LockAsync())
                {
                    _isAccessTokenRefreshing = true;

                    try
                    {
                        //do actual token refresh (only one call at a time - blocking)
                        var refreshResult = await RequestAccessToken(null, true);

                        // A null result keeps the current token and increments the counter; an
                        // invalid grant clears only the token and leaves the stored account, so
                        // the user stays signed in.
                        if (refreshResult == null || refreshResult.InvalidGrant)
                        {
                            //Invalid grant returned, refresh ignored (REMF-1848)

                            if (refreshResult != null && refreshResult.InvalidGrant)
                            {
                                // ONLY authenticationTOKEN clearing, keep user logon active to avoid login popup (REMF-1883)
                                _authenticationToken = null;
                                _measurementsHelper?.TrackEvent("AuthenticationService", "errors", "RefreshAccessToken", "Refreshtoken expired");
                            }
                            else
                            { _receivedNullTokenCounter++; }
                        }
                        else
                        {
                            // set null refresh counter to 0
                            _receivedNullTokenCounter = 0;

                            // RequestAccessToken has already saved this token to the store; this
                            // step updates the in-memory cache.
                            _authenticationToken = refreshResult;
                        }

                        // Published after every completed refresh attempt, whether it succeeded or
                        // not.
                        _messenger.Publish(new AccessTokenRefreshedMessage(this));
                    }
                    finally
                    {
                        // In the finally block so the flag is cleared even when the request
                        // throws; otherwise any waiting callers would keep polling.
                        _isAccessTokenRefreshing = false;
                    }
                }
            }

            //if token is null at this point, token will not be refreshed
            return _authenticationToken;
        }

        /// <summary>
        /// Posts a refresh_token grant when IsRefreshRequest is set, otherwise a password grant
        /// built from the filters, and saves a successful token together with the credentials.
        /// Returns null on any failure and a result with InvalidGrant set when the server answers
        /// with invalid_grant.
        /// </summary>
        public async Task<AccessTokenResult> RequestAccessToken(List<RestFilter> restFilters = null, bool IsRefreshRequest = false)
        {
            AccessTokenResult returnResult = null;

            try
            {
                var httpClientHelper = Mvx.Resolve<IHttpClientHelper>();

                // token is null or expired
                using (var client = new HttpClient(httpClientHelper?.MessageHandler))
                {
                    var userName = "";
                    var password = "";
                    string refreshToken = "";

                    var oauthPostValues = new Dictionary<string, string>();

                    if (IsRefreshRequest)
                    {
                        // The stored credentials are read as well, so the account saved after the
                        // refresh still holds the username and password that AutoLoginAsync relies
                        // on.
                        refreshToken = GetAccountInfo<AccessTokenResult>(LoginPlatform.DeltaSSO)?.RefreshToken;
                        var account = GetAccountInfo<AccountInfo>(LoginPlatform.DeltaSSO);
                        userName = account?.Username;
                        password = account?.Password;

                        //  REFRESH TOKEN
                        oauthPostValues = new Dictionary<string, string>()
                        {
                            { "grant_type", "refresh_token" },
                            {"refresh_token", refreshToken}
                        };
                    }

                    //  REGULAR TOKEN
                    else if (restFilters != null && restFilters.Count >= 2)
                    {
                        // SingleOrDefault throws if a key appears twice; the outer catch then
                        // turns that into a null result.
                        userName = (restFilters.SingleOrDefault(f => f.Key == RestFilterKey.UserName))?.Value ?? string.Empty;
                        password = (restFilters.SingleOrDefault(f => f.Key == RestFilterKey.Password))?.Value ?? string.Empty;

                        oauthPostValues = new Dictionary<string, string>()
                        {
                            { "grant_type", "password" },
                            {"scope", "cn clusterNumber syrelinLogin"},
                            { "username", userName },
                            { "password", password }
                        };
                    }

                    // If neither branch above ran (not a refresh and fewer than two filters), an
                    // empty form is still posted.
                    var tokenRequest = new HttpRequestMessage()
                    {
                        Method = HttpMethod.Post,
                        RequestUri = new Uri(Common.GlobalSettings.OAuth.OAuthBaseUrl, "access_token"),
                        Content = new StringContent(WebUtilities.FormEncode(oauthPostValues), Encoding.UTF8)
                    };
                    tokenRequest.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    // The client credentials go in a Basic header built by the same "id:secret"
                    // Base64 helper used for user credentials.
                    tokenRequest.Headers.Authorization = new AuthenticationHeaderValue("Basic", GetBase64EncodedCredentials("YOUR_CLIENT_ID", "YOUR_CLIENT_SECRET"));

                    using (var tokenResponse = await client.SendAsync(tokenRequest))
                    {
                        if (tokenResponse.IsSuccessStatusCode)
                        {
                            var content = await tokenResponse?.Content?.ReadAsStringAsync();

                            var tokenResult = JsonConvert.DeserializeObject<AccessTokenResult>(content);

                            if (tokenResult != null)
                            {
                                // In impersonation mode the stored username is rebuilt as the
                                // prefix plus the cluster id without its first character, which
                                // reverses the derivation in AuthenticationToken.
                                if (GlobalSettings.Impersonation.ImpersonationModeEnabled)
                                {
                                    userName = string.Format("{0}{1}", GlobalSettings.Impersonation.DetectionPrefix, GlobalSettings.Impersonation.ClusterId.Substring(1));
                                }

                                //store account in local storage if needed (no existing account for this login platform or account serialization is different)
                                var account = new Account() { Username = userName };
                                // These two type-name keys are exactly what
                                // GetAccountInfo<AccessTokenResult> and
                                // GetAccountInfo<AccountInfo> look up.
                                account.Properties.Add(typeof(AccessTokenResult).ToString(), JsonConvert.SerializeObject(tokenResult));
                                // Only the copy inside AccountInfo is lowercased; Account.Username
                                // keeps the original casing.
                                account.Properties.Add(typeof(AccountInfo).ToString(), JsonConvert.SerializeObject(new AccountInfo() { Username = userName.ToLower(), Password = password }));

                                var result = await _accountStoreService.SaveAsync(account, LoginPlatform.DeltaSSO.ToString());

                                // The token is returned only if it was saved, so a store failure
                                // makes the login or refresh fail even though the server issued a
                                // token.
                                if (!result)
                                {
                                    _measurementsHelper?.TrackEvent("AuthenticationService", "errors", IsRefreshRequest ? "RefreshAccessToken" : "RequestAccessToken", "Could not save account");
                                }
                                else
                                {
                                    returnResult = tokenResult;
                                }
                            }
                            else
                            {
                                _measurementsHelper?.TrackEvent("AuthenticationService", "errors", IsRefreshRequest ? "RefreshAccessToken" : "RequestAccessToken", "Invalid Token Response, unable to deserialize");
                            }
                        }
                        // Request failed..
                        else
                        {
                            var msg = await tokenResponse?.Content?.ReadAsStringAsync();
                            // The invalid_grant check ignores case because the body is lowercased
                            // first.
                            if (msg.ToLower().Contains("invalid_grant"))
                            {
                                _measurementsHelper?.TrackEvent("AuthenticationService", "errors", IsRefreshRequest ? "RefreshAccessToken" : "RequestAccessToken", "Invalid grant");
                                // This marker result has no AccessToken, so LoginAsync treats it
                                // as a failure and RefreshAccessToken clears the cached token.
                                return new AccessTokenResult() { InvalidGrant = true };
                            }
                            else
                                _measurementsHelper?.TrackEvent("AuthenticationService", "errors", IsRefreshRequest ? "RefreshAccessToken" : "RequestAccessToken", string.Format("Invalid Http Response : {0} : Content : {1}", tokenResponse.ReasonPhrase, msg));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including network or JSON errors, is tracked and ends in a null
                // result.
                _measurementsHelper?.TrackEvent("AuthenticationService", "errors", IsRefreshRequest ? "RefreshAccessToken" : "RequestAccessToken", string.Format("Exception : {0}", ex.Message));
            }

            return returnResult;
        }

        #endregion

        #region Properties

        public bool IsAuthenticatedForDELTA { get
            {
               return IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaSSO);
            }
        }

        public bool IsAuthenticatedForInsight
        {
            get
            {
                // The Insight, Internet and Philips checks all also require a stored DeltaSSO
                // account.
                return IsAuthenticatedForDELTA && IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaInsight);
            }
        }

        public bool IsAuthenticatedForInternet
        {
            get
            {
                return IsAuthenticatedForDELTA && IsCurrentUserAuthenticatedForPlatform(LoginPlatform.DeltaInternet);
            }
        }

        public bool IsAuthenticatedForPhilips
        {
            get
            {
                return IsAuthenticatedForDELTA && IsCurrentUserAuthenticatedForPlatform(LoginPlatform.PhilipsHue);
            }
        }

        public bool NeedsTokenValidation
        {
            get
            {
                if (!LastTokenCheckTime.HasValue)
                    return true;
                else
                {
                    // Compares the total elapsed minutes with the Minutes component of the
                    // threshold. For example, a check 10 minutes ago with a threshold whose
                    // Minutes is 5 gives true.
                    return (DateTime.Now - LastTokenCheckTime.Value).TotalMinutes >= GlobalSettings.OAuth.LastTokenCheckTimeThreshold.Minutes;
                }
            }
        }

        #endregion
    }
}
