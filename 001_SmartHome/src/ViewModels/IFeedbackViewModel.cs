/*
 * Exposes read-only application name, version and description texts, plus a feedback command, on
 * top of the base view-model members.
 */
using MvvmCross.Core.ViewModels;
using SmartHome.ViewModels.Interfaces;

namespace SmartHome.ViewModels
{
    public interface IFeedbackViewModel : IBaseViewModel
    {
        string ApplicationName { get; }
        string ApplicationVersionDescription { get; }
        string ApplicationDescription { get; }
        string FeedbackShakeInformation { get; }

        IMvxCommand FeedbackCommand { get; }
    }
}
