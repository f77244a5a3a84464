/*
 * Declares a single Dismiss call for user dialogs.
 */
namespace SmartHome.Interfaces
{
    public interface IUserDialogsHelper
    {
        void Dismiss();
    }
}
