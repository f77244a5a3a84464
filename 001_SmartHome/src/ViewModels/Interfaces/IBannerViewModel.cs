/*
 * Describes a banner with a settable title, message and action command.
 */
using MvvmCross.Core.ViewModels;

namespace SmartHome.ViewModels.Interfaces
{
    public interface IBannerViewModel : IBaseViewModel
    {
        string BannerTitle { get; set; }
        string BannerMessage { get; set; }
        IMvxCommand Action { get; set; }
    }
}
