using System.Net.Http;
using SmartHome.Services.Helper;
using Xamarin.Android.Net;

namespace SmartHome.Droid
{
    /// <summary>
    /// The platform's HTTP handler; a new one on every read, because the clients built around it
    /// dispose it.
    /// </summary>
    public class HttpClientHelper : IHttpClientHelper
    {
        public HttpMessageHandler MessageHandler => new AndroidClientHandler();
    }
}
