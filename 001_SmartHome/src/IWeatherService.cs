/*
 * Async weather lookup, either for a named location or without one.
 */
using System.Threading.Tasks;

namespace SmartHome
{
    public interface IWeatherService
    {
        Task<WeatherItem> GetWeatherForLocation(string location);
        Task<WeatherItem> GetWeather();
    }
}
