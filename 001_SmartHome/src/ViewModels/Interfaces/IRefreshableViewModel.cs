/*
 * Pairs a settable refreshing flag with a refresh command.
 */
using System.Windows.Input;

namespace SmartHome.ViewModels.Interfaces
{
    public interface IRefreshableViewModel
    {
        bool IsRefreshing { get; set; }
        ICommand RefreshCommand { get; }
    }
}
