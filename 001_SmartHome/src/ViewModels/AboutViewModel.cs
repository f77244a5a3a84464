/*
 * Supplies the About screen's texts, each looked up in the general localization resource on every
 * read. The application name and version strings reuse the FeedbackViewModel resource keys.
 */
#region

using MvvmCross.Platform;
using SmartHome.Common;
using SmartHome.Interfaces;
using SmartHome.ViewModels.Interfaces;

#endregion

namespace SmartHome.ViewModels
{
  public class AboutViewModel : BaseViewModel, IAppInfoViewModel
  {
    public string ApplicationName
    {
      get { return App.LocalizationProvider.GetText(StaticResources.GeneralResourceName, "FeedbackViewModel", "ApplicationName"); }
    }

    public string AppVersionLabel
    {
      get { return App.LocalizationProvider.GetText(StaticResources.GeneralResourceName, "AboutViewModel", "AppVersionLabel"); }
    }

    public string AppDescription
    {
      get { return App.LocalizationProvider.GetText(StaticResources.GeneralResourceName, "AboutViewModel", "AppDescription"); }
    }

    public string AppVersion
    {
      // The localized version text is a format string. Its placeholder gets the version reported
      // by the IAppInfo service, which is resolved on each read.
      get { return string.Format(App.LocalizationProvider.GetText(StaticResources.GeneralResourceName, "FeedbackViewModel", "ApplicationVersionDescription"), Mvx.Resolve<IAppInfo>().AppVersion); }
    }
  }
}
