/*
 * Wraps one activity feed item and offers a cached command that opens the item's link in the
 * browser and tracks the outgoing link.
 */
using MvvmCross.Core.ViewModels;
using SmartHome.Models.Activity;
using MvvmCross.Plugins.WebBrowser;

using Newtonsoft.Json;
using MvvmCross.Platform;

namespace SmartHome.ViewModels
{
    public class ActivityFeedItemViewModel : BaseViewModel
    {
        private ActivityFeedItem _activityFeedItem;

        public ActivityFeedItem ActivityFeedItem
        {
            get { return _activityFeedItem; }
            set
            {
                // The item must be set before OpenCommand runs, since the command reads its Link
                // and Title.
                SetProperty(ref _activityFeedItem, value);
            }
        }

        private IMvxCommand _openCommand;
        public IMvxCommand OpenCommand
        {
            get
            {
                _openCommand = _openCommand ??  new MvxCommand (() =>
                {
                    // A null or empty link does nothing, not even tracking.
                    if (!string.IsNullOrEmpty(ActivityFeedItem.Link)) 
                    {
                        // The browser task is resolved from the container each time the command
                        // runs; if it resolves to null, no page opens, but the event is still
                        // tracked.
                        IMvxWebBrowserTask mvxWebBrowserTask = Mvx.Resolve<IMvxWebBrowserTask>();
                        if (mvxWebBrowserTask != null) {
                            mvxWebBrowserTask.ShowWebPage (ActivityFeedItem.Link);
                        }
                        Measurements.TrackEvent (ScreenName, "outgoing link", ActivityFeedItem.Link, ActivityFeedItem.Title);
                    }
                });
                 return _openCommand;
            }
        }

    }
}
