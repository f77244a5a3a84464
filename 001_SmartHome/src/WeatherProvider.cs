using System.Threading.Tasks;
using YahooWeatherNET;

namespace SmartHome
{
    /// <summary>
    /// Creates YahooWeatherNET reports with the app's consumer key and secret; the report queries
    /// the weather only when its Query is called.
    /// </summary>
    public class WeatherProvider : IYahooWeatherProvider
    {
        private readonly string _consumerKey;
        private readonly string _consumerSecret;

        public WeatherProvider(string consumerKey, string consumerSecret)
        {
            _consumerKey = consumerKey;
            _consumerSecret = consumerSecret;
        }

        public Task<WeatherReport> CreateReportFromLocation(string location)
        {
            return Task.FromResult(new WeatherReport(_consumerKey, _consumerSecret, location));
        }
    }
}
