/*
 * Loads an activity RSS feed for the activities screen and hands it to subscribers through the
 * messenger. Navigating to the screen starts a background load when no feed is held yet or the
 * refresh interval, set here to 30 minutes, has elapsed; pull-to-refresh awaits the same load.
 * Each load marks the view model busy, stores the feed, and drops it again when it holds no
 * year-months. It then publishes a data message or an error message and clears the busy state in a
 * finally block.
 */
using System.Threading.Tasks;
using System;

using SmartHome.Common;
using SmartHome.Services.Interface;
using SmartHome.Models.Activity;
using SmartHome.Messages;
using SmartHome.ViewModels.Interfaces;
using MvvmCross.Plugins.Messenger;

namespace SmartHome.ViewModels
{
    public class ActivitiesViewModel : BaseViewModel, IActivitiesViewModel
    {
        #region Declarations
        private readonly IRssService _rssService;
        private readonly IMvxMessenger _messenger;
        #endregion

        #region Properties
        /// <summary>
        /// Written from a background task, and set to null when the fetched feed holds no
        /// year-months.
        /// </summary>
        public ActivityFeed ActivityFeed { get; set; }
        #endregion

        #region Constructuring
        public ActivitiesViewModel(IRssService rssService, IMvxMessenger messenger)
        {
            _rssService = rssService;
            _messenger = messenger;

            // initialize view state threshold
            ViewStateRefreshThreshold = new TimeSpan(0, 30, 0);
        }
        #endregion

        #region ViewLifecycle
        public override void OnNavigatedTo()
        {
            // NeedsStateRefresh is read before base.OnNavigatedTo, because the base moves the next
            // refresh time forward once it has expired; calling the base first would make this
            // check false.
            if (ActivityFeed == null || NeedsStateRefresh)
            {
                // Not awaited, so navigation is not held up; failures are handled inside
                // RequestActivityFeed.
                Task.Run(async () =>
                {
                    await RequestActivityFeed();
                });
            }
            base.OnNavigatedTo();
        }
        #endregion

        #region Pull To Refresh
        protected override async Task OnRefresh()
        {
            await this.RequestActivityFeed();
        }
        #endregion

        #region RequestManager

        /// <summary>
        /// Request activity RSS feed
        /// Use the SetBusyState to display intermediate progress indicator UI in case the page is considered empty
        /// </summary>
        /// <returns></returns>
        public Task RequestActivityFeed()
        {
            return Task.Run(() =>
                {
                    SetBusyState(true);
                    try
                    {
                        // Retrieve RSS feed
                        ActivityFeed = _rssService.GetRssFeed(GlobalSettings.ActivitiesRssFeedUrl.ToString());

                        // A feed with zero distinct year-months counts as empty and is dropped, so
                        // no data message is sent for it.
                        if (ActivityFeed?.DistinctYearMonths.Count == 0)
                        {
                            // Empty feed is when no month matches year yyyy-mm
                            ActivityFeed = null;
                        }
                        else
                        {
                            // Publish the feed to subscribers
                            _messenger.Publish<ActivityFeedDataAvailableMessage>(
                                        new ActivityFeedDataAvailableMessage(
                                            this, ActivityFeed)
                            );
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception in this block is reported only as a ServiceErrorMessage;
                        // when the fetch itself throws, ActivityFeed keeps its previous value.
                        _messenger.Publish(new ServiceErrorMessage(this));
                    }
                    finally
                    {
                        // Runs on success and failure alike, so the busy state is cleared after
                        // every load.
                        SetBusyState(false);
                    }
                }
            );
        }
        #endregion
    }
}
