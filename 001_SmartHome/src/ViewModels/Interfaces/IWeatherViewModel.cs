/*
 * Exposes a city, current temperature text, an Iconize weather icon, a detail command and async
 * initialization.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.Iconize;

namespace SmartHome.ViewModels.Interfaces
{
    public interface IWeatherViewModel : IBaseViewModel
    {
        string City { get; set; }
        string CurrentTemperatureDisplay { get; }
        IIcon CurrentWeatherIcon { get; }
        ICommand RequestWeatherDetail { get; }
        Task Initialize();
    }
}
