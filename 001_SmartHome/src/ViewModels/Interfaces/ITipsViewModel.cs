/*
 * Shows one tip at a time through CurrentItem, stepped by next and previous commands with
 * separately settable enabled flags. Initialize, Reload, Pause and Resume control it.
 */
using System.Windows.Input;
using SmartHome.Models.Tips;
using System.Threading.Tasks;

namespace SmartHome.ViewModels.Interfaces
{
    public interface ITipsViewModel : IBaseViewModel
    {
        Task Initialize();
        Task Reload();
        void Pause();
        void Resume();

        TipItem CurrentItem { get; set; }

        bool IsPreviousCommandEnabled { get; set; }
        bool IsNextCommandEnabled { get; set; }

        ICommand NextItemCommand { get; }
        ICommand PreviousItemCommand { get; }
    }
}
