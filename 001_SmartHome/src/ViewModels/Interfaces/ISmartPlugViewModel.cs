/*
 * Wraps one smart plug device with read-only online, switchable and switched-on flags, and loads
 * its state asynchronously.
 */
using System.Threading.Tasks;
using SmartHome.Models.Device;

namespace SmartHome.ViewModels.Interfaces
{
    public interface ISmartPlugViewModel : IBaseViewModel
    {
        Device SmartPlug { get; set; }

        bool IsOnline { get; }
        bool IsSwitchable { get; }
        bool IsSwitchedOn { get; }

        Task LoadSmartPlugState();
    }
}
