/*
 * Holds an observable collection of smart plug view models, with async Initialize and Reload
 * steps.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace SmartHome.ViewModels.Interfaces
{
    public interface ISmartPlugCollectionViewModel : IBaseViewModel
    {
        ObservableCollection<ISmartPlugViewModel> SmartPlugsCollection { get; set; }

        Task Initialize();
        Task Reload();
    }
}
