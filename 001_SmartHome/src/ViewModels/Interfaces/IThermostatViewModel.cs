/*
 * Presents a thermostat's set point and room temperature as nullable numbers and as display
 * strings, with up/down commands and an offline flag.
 */
using System.Windows.Input;
using System.Threading.Tasks;
using SmartHome.Models.Thermostat;

namespace SmartHome.ViewModels.Interfaces
{
    public interface IThermostatViewModel : IBaseViewModel
    {
        string SetPointDisplay { get; }
        string RoomTemperatureDisplay { get; }
        Thermostat Thermostat { get; set; }
        bool IsOffline { get; }
        /// <summary>
        /// Nullable, so a missing value stays distinct from zero.
        /// </summary>
        double? SetPoint { get; }
        double? RoomTemperature { get; }
        ICommand TemperatureUpCommand { get; }
        ICommand TemperatureDownCommand { get; }

        Task Initialize();
        Task LoadThermostatState();
    }
}
