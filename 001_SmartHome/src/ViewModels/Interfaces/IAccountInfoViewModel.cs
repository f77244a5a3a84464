/*
 * Exposes a settable account profile with login and logout commands and a read-only authentication
 * flag.
 */
using SmartHome.Models.Profile;
using System.Windows.Input;

namespace SmartHome.ViewModels.Interfaces
{
    public interface IAccountInfoViewModel
    {
        Models.Profile.Profile Account { get; set; }
        ICommand LoginCommand { get; }
        ICommand LogoutCommand { get; }
        bool IsAuthenticated { get; }
    }
}
