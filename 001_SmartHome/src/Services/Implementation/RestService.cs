using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using SmartHome.Common;
using SmartHome.Helpers;
using SmartHome.Messages;
using SmartHome.Models.Authentication;
using SmartHome.Models.Base;
using SmartHome.Services.Interface;

namespace SmartHome.Services.Implementation
{
    /// <summary>
    /// Sends every call to the ESB REST API: the base URI plus the request type's path, the bearer
    /// token and the ESB client credentials, and while impersonating, the customer's cluster id. Returns null when offline or when the transport fails,
    /// and a new T flagged through IHasErrorData when the server answers with an error.
    /// </summary>
    public class RestService : IRestService
    {
        #region Fields

        private const string ClientIdHeader = "X-Client-Id";
        private const string ClientSecretHeader = "X-Client-Secret";
        private const string ClusterIdHeader = "X-Cluster-Id";

        private readonly IAuthenticationService _authenticationService;
        private readonly IConnectivityService _connectivityService;
        private readonly IMvxMessenger _messenger;
        private readonly object _refreshLock = new object();
        private string _lastRefreshedFrom;
        private DateTime _lastRefreshTime;

        #endregion

        public RestService(IAuthenticationService authenticationService, IConnectivityService connectivityService, IMvxMessenger messenger)
        {
            _authenticationService = authenticationService;
            _connectivityService = connectivityService;
            _messenger = messenger;
        }

        #region IRestService

        public Task<T> GetData<T>(RestRequestType requestType, List<RestFilter> restFilters = null) where T : class, new()
            => SendAsync<T>(HttpMethod.Get, requestType, null, restFilters);

        public Task<T> PostData<T>(RestRequestType requestType, string serializedData, List<RestFilter> restFilters = null) where T : class, new()
            => SendAsync<T>(HttpMethod.Post, requestType, serializedData, restFilters);

        public Task<T> PutData<T>(RestRequestType requestType, string serializedData, List<RestFilter> restFilters = null) where T : class, new()
            => SendAsync<T>(HttpMethod.Put, requestType, serializedData, restFilters);

        public Task<T> UpdateData<T>(RestRequestType requestType, string serializedData) where T : class, new()
            => SendAsync<T>(HttpMethod.Put, requestType, serializedData, null);

        public Task<T> DeleteData<T>(RestRequestType requestType, string serializedData) where T : class, new()
            => SendAsync<T>(HttpMethod.Delete, requestType, serializedData, null);

        /// <summary>
        /// The path template filled with the Id filters in list order, followed by the other
        /// filters as camelCase query parameters. Throws FormatException when a template slot has
        /// no Id filter.
        /// </summary>
        public string BuildRestMethod(RestRequestType requestType, List<RestFilter> restFilters = null)
        {
            var filters = restFilters ?? new List<RestFilter>();
            var ids = filters.Where(f => f.Key == RestFilterKey.Id)
                             .Select(f => (object)Uri.EscapeDataString(f.Value ?? string.Empty))
                             .ToArray();
            var path = string.Format(RestConstants.GetRestRequestConstant(requestType), ids);

            var query = filters.Where(f => f.Key != RestFilterKey.Id)
                               .Select(f => CamelCase(f.Key.ToString()) + "=" + Uri.EscapeDataString(f.Value ?? string.Empty))
                               .ToList();

            return query.Count == 0 ? path : path + "?" + string.Join("&", query);
        }

        #endregion

        #region Private Methods

        private async Task<T> SendAsync<T>(HttpMethod method, RestRequestType requestType, string serializedData, List<RestFilter> restFilters) where T : class, new()
        {
            if (!_connectivityService.InternetConnectionAvailable)
                return null;

            try
            {
                // The token getter may switch impersonation on, which changes the base URI and
                // the ESB credentials, so it is read first.
                var token = _authenticationService.AuthenticationToken;
                var url = GlobalSettings.RestBaseUri.AbsoluteUri.TrimEnd('/') + BuildRestMethod(requestType, restFilters);

                if (token != null && token.WillExpireIn(GlobalSettings.OAuth.OAuthExpireThreshold.Minutes))
                    token = await RenewTokenAsync(token).ConfigureAwait(false);

                var response = await SendOnceAsync(method, url, serializedData, token).ConfigureAwait(false);
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    var renewed = await RenewTokenAsync(token).ConfigureAwait(false);
                    if (renewed?.AccessToken != null && renewed.AccessToken != token?.AccessToken)
                    {
                        response.Dispose();
                        response = await SendOnceAsync(method, url, serializedData, renewed).ConfigureAwait(false);
                    }
                }

                using (response)
                {
                    var body = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (response.IsSuccessStatusCode)
                    {
                        GlobalSettings.FpPlatformIsUnavailable = false;
                        var settings = new JsonSerializerSettings { DateFormatString = GlobalSettings.RestJsonDateResponseFormat };
                        return JsonConvert.DeserializeObject<T>(body ?? string.Empty, settings);
                    }

                    return HandleError<T>(requestType, response, body);
                }
            }
            catch (Exception ex)
            {
                Track(string.Format("{0}: {1}", requestType, ex.Message));
                return null;
            }
        }

        private static Task<HttpResponseMessage> SendOnceAsync(HttpMethod method, string url, string serializedData, AccessTokenResult token)
        {
            var request = new HttpRequestMessage(method, url);
            if (!string.IsNullOrEmpty(token?.AccessToken))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token.AccessToken);
            request.Headers.TryAddWithoutValidation(ClientIdHeader, GlobalSettings.ESB.ESB_CLIENT_ID);
            request.Headers.TryAddWithoutValidation(ClientSecretHeader, GlobalSettings.ESB.ESB_CLIENT_SECRET);
            if (GlobalSettings.Impersonation.ImpersonationModeEnabled)
                request.Headers.TryAddWithoutValidation(ClusterIdHeader, GlobalSettings.Impersonation.ClusterId);
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(MediaConstants.ApplicationJson));
            if (serializedData != null)
                request.Content = new StringContent(serializedData, Encoding.UTF8, MediaConstants.ApplicationJson);

            return CustomHttpClient.Instance.SendAsync(request);
        }

        /// <summary>
        /// Refreshes at most once per access token within LastTokenCheckTimeThreshold.
        /// RefreshAccessToken publishes AccessTokenRefreshedMessage even when it fails and view
        /// models reload on it, so a token the server keeps rejecting would otherwise loop.
        /// </summary>
        private async Task<AccessTokenResult> RenewTokenAsync(AccessTokenResult used)
        {
            lock (_refreshLock)
            {
                var recentlyTried = used?.AccessToken == _lastRefreshedFrom
                                    && DateTime.UtcNow - _lastRefreshTime < GlobalSettings.OAuth.LastTokenCheckTimeThreshold;
                if (used == null || recentlyTried)
                    return _authenticationService.AuthenticationToken;

                _lastRefreshedFrom = used.AccessToken;
                _lastRefreshTime = DateTime.UtcNow;
            }

            return await _authenticationService.RefreshAccessToken().ConfigureAwait(false);
        }

        private T HandleError<T>(RestRequestType requestType, HttpResponseMessage response, string body) where T : class, new()
        {
            ErrorData[] errors = null;
            try
            {
                errors = string.IsNullOrEmpty(body) ? null : JsonConvert.DeserializeObject<BaseErrorModel>(body)?.Errors;
            }
            catch (JsonException)
            {
                // Not an ESB error body (for example an HTML page from a proxy).
            }

            var statusLine = string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase);
            var first = errors?.FirstOrDefault();
            var result = new T();
            if (result is IHasErrorData errorData)
            {
                errorData.HasError = true;
                errorData.ErrorInfo = first == null ? statusLine : (first.Detail ?? first.Title ?? statusLine);
            }

            if (errors != null && errors.Length > 0)
            {
                if (errors.Any(e => e.Code == ErrorConstants.ESB.FpUnavailableCode || e.Code == ErrorConstants.ESB.FpInMaintenanceCode))
                    GlobalSettings.FpPlatformIsUnavailable = true;

                _messenger.Publish(new ServiceErrorMessage(this, errors));
            }

            var codes = errors == null ? string.Empty : " [" + string.Join(",", errors.Select(e => e.Code)) + "]";
            Track(string.Format("{0}: {1}{2}", requestType, statusLine, codes));
            return result;
        }

        private static void Track(string label)
        {
            Mvx.Resolve<IMeasurementHelper>().TrackEvent(nameof(RestService), MeasurementConstants.EventCategoryErrors, MeasurementConstants.EventServiceError, label);
        }

        private static string CamelCase(string name)
            => string.IsNullOrEmpty(name) ? name : char.ToLowerInvariant(name[0]) + name.Substring(1);

        #endregion
    }
}
