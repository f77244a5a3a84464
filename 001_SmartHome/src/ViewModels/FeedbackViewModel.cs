/*
 * Supplies the feedback screen with localized texts and one command that starts a feedback round.
 * Each text property looks up its string under the "FeedbackViewModel" key on every read. The
 * version line fills the app version, taken from the resolved IAppInfo, into a localized format
 * string.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Localization;
using MvvmCross.Platform;
using SmartHome.Feedback;
using SmartHome.Interfaces;
using SmartHome.ViewModels.Interfaces;

namespace SmartHome.ViewModels
{
    public class FeedbackViewModel : BaseViewModel, IFeedbackViewModel
    {
        /// <summary>
        /// The texts are not cached, so a changed language appears on the next read.
        /// </summary>
        public string ApplicationName => App.LocalizationProvider.GetText("", "FeedbackViewModel", "ApplicationName");

        public string ApplicationVersionDescription => string.Format(App.LocalizationProvider.GetText("", "FeedbackViewModel", "ApplicationVersionDescription"),
            Mvx.Resolve<IAppInfo>().AppVersion);

        public string ApplicationDescription => App.LocalizationProvider.GetText("", "FeedbackViewModel", "ApplicationDescription");

        public string FeedbackShakeInformation => App.LocalizationProvider.GetText("", "FeedbackViewModel", "FeedbackShakeInformation");

        public string FeedbackScreenshotInformation => App.LocalizationProvider.GetText("", "FeedbackViewModel", "FeedbackScreenshotInformation");

        /// <summary>
        /// The command is built on first read and then reused, so every binding gets the same
        /// instance.
        /// </summary>
        private IMvxCommand _feedbackCommand;
        public IMvxCommand FeedbackCommand
        {
            get
            {
                if (_feedbackCommand == null)
                {
                    _feedbackCommand = new MvxCommand(() =>
                                                      {
                                                          // The view is recorded as "feedback" before the
                                                          // resolved feedback helper takes over.
                                                          Measurements.TrackView("feedback", null);
                                                          Mvx.Resolve<IFeedbackHelper>().GiveFeedbackForCurrentState(false);
                                                      });
                }

                return _feedbackCommand;
            }
        }
    }
}
