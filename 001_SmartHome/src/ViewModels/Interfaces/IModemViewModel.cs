/*
 * Presents a modem with an offline flag, router, wifi and block status texts, and advice and SSID
 * commands. Initialize and LoadModemState are separate async steps.
 */
using MvvmCross.Core.ViewModels;
using SmartHome.Models.Modem;
using System.Threading.Tasks;

namespace SmartHome.ViewModels.Interfaces
{
    public interface IModemViewModel : IBaseViewModel
    {
        bool IsOffline { get; }

        Modem Modem { get; set; }

        string RouterStatusText { get; }
        string WifiStatusText { get; }
        string BlockStatusText { get; }

        IMvxCommand ShowModemAdviceCommand { get; }
        IMvxCommand ShowModemSsidsCommand { get; }

        Task Initialize();
        Task LoadModemState();
    }
}
