/*
 * Adds busy, locked, visible and enabled flags to MvvmCross's IMvxViewModel; IsBusy is read-only.
 */
using MvvmCross.Core.ViewModels;
namespace SmartHome.ViewModels.Interfaces
{
    public interface IBaseViewModel : IMvxViewModel
	{
		bool IsBusy { get; }
	    bool IsLocked { get; set; }
	    bool IsVisible { get; set; }
	    bool IsEnabled { get; set; }
	}
}
