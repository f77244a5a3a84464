/*
 * Adds one command for navigating to login to the base view model.
 */
using System.Windows.Input;

namespace SmartHome.ViewModels.Interfaces
{
    public interface IActivationViewModel : IBaseViewModel
    {
        ICommand NavigateToLoginCommand { get; }
    }
}
