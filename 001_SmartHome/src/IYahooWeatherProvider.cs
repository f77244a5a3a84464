/*
 * Builds a YahooWeatherNET WeatherReport asynchronously from a location string.
 */
using System.Threading.Tasks;

using YahooWeatherNET;

namespace SmartHome
{
    public interface IYahooWeatherProvider
    {
        Task<WeatherReport> CreateReportFromLocation(string location);
    }
}
