/*
 * A usage tile for one device, with synchronous LoadUsage and a history command.
 */
using MvvmCross.Core.ViewModels;
using SmartHome.Models.Device;

namespace SmartHome.ViewModels.Interfaces
{
    public interface IUsageTileViewModel : IBaseViewModel
    {
        Device Device { get; set; }
        void LoadUsage();
        IMvxCommand ShowUsageHistoryCommand { get; }
    }
}
