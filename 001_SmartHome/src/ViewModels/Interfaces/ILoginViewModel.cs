/*
 * Exposes settable user name and password fields plus a login command.
 */
using System.Windows.Input;

namespace SmartHome.ViewModels.Interfaces
{
    public interface ILoginViewModel
    {
        string UserName { get; set; }
        string Password { get; set; }
        ICommand LoginCommand { get; }
    }
}
