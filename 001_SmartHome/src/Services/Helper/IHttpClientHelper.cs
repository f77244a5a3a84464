/*
 * Supplies the HttpMessageHandler on which an HttpClient can be built.
 */
using System.Net.Http;

namespace SmartHome.Services.Helper
{
    public interface IHttpClientHelper
    {
        HttpMessageHandler MessageHandler { get; }
    }
}
