/*
 * Declares async initialization plus pausing and resuming for live usage.
 */
using System.Threading.Tasks;

namespace SmartHome.ViewModels.Interfaces
{
    public interface ILiveUsageViewModel : IBaseViewModel
    {
        Task Initialize();
        void Pause();
        void Resume();
    }
}
