// Stand-in for YahooWeatherNET: a weather report for one place, fetched over HTTP from the
// stand-ins' own weather server. Nothing of the retired Yahoo API is reproduced.
//
// Protocol (the stand-in weather server implements the other side):
//   Request:  GET {WEATHER_SERVER}/weather?location={location, RFC 3986 percent-encoded}
//             e.g. GET http://127.0.0.1:5080/weather?location=Middelburg%2CNL
//   Answer:   200 with a JSON body
//             {"condition":{"temperature":"12","code":"26"}}
//             temperature: current temperature in degrees Celsius, a JSON string;
//             code: the Yahoo condition code ("0"-"47", or "3200" for not available), a JSON string.
//             Other members are ignored.
//   Errors:   a non-success status makes Query() throw HttpRequestException; a body that is not
//             valid JSON, or has no "condition" object, makes Query() throw
//             YahooWeatherNET.Exceptions.WeatherParsingException("error parsing JSON", inner), the
//             inner exception being the JsonException or an InvalidDataException respectively.

namespace YahooWeatherNET
{
    using System;
    using System.IO;
    using System.Net.Http;
    using System.Threading.Tasks;

    using Newtonsoft.Json;

    using YahooWeatherNET.Exceptions;

    /// <summary>
    /// The current weather for one place.
    /// </summary>
    public class WeatherReport
    {
        private static readonly HttpClient Client = new HttpClient();

        private readonly string _location;

        /// <summary>
        /// The environment variable with the weather server's address, e.g. http://127.0.0.1:5080.
        /// </summary>
        public const string ServerSetting = "WEATHER_SERVER";

        /// <summary>
        /// The key and secret are accepted for the callers' sake; the stand-in server needs neither.
        /// </summary>
        public WeatherReport(string consumerKey, string consumerSecret, string location)
        {
            _location = location;
        }

        /// <summary>
        /// Fetches the current condition for the location.
        /// </summary>
        public async Task<WeatherItem> Query()
        {
            var baseAddress = Environment.GetEnvironmentVariable(ServerSetting);
            if (string.IsNullOrEmpty(baseAddress))
            {
                throw new InvalidOperationException(ServerSetting + " has not been set.");
            }

            var address = new Uri(baseAddress.TrimEnd('/') + "/weather?location=" + Uri.EscapeDataString(_location ?? string.Empty));
            string body;
            using (var response = await Client.GetAsync(address).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }

            return Parse(body);
        }

        private static WeatherItem Parse(string body)
        {
            WeatherItem item;
            try
            {
                item = JsonConvert.DeserializeObject<WeatherItem>(body);
            }
            catch (JsonException e)
            {
                throw new WeatherParsingException("error parsing JSON", e);
            }

            if (item == null || item.CurrentCondition == null)
            {
                throw new WeatherParsingException("error parsing JSON", new InvalidDataException("The answer has no \"condition\" object."));
            }

            return item;
        }
    }

    /// <summary>
    /// The answer to a weather query.
    /// </summary>
    public class WeatherItem
    {
        [JsonProperty("condition")]
        public WeatherCondition CurrentCondition { get; set; }
    }

    /// <summary>
    /// The current condition: temperature in degrees Celsius and the Yahoo condition code.
    /// </summary>
    public class WeatherCondition
    {
        [JsonProperty("temperature")]
        public string Temperature { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }
    }
}
