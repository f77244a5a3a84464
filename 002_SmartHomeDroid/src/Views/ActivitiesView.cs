/*
 * Shows a news feed as one swipeable page per year-month, with a tab strip above the pager. The
 * subscription is made on the first resume and kept until OnDestroy, so feed messages that arrive
 * while the screen is paused are still handled. Each message rebuilds the fragment list and
 * adapter from scratch, passes each month's items to its fragment as JSON, and opens the last
 * page. A page-change listener reports each selected month to the view model's measurements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using com.refractored;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using SmartHome.Messages;
using SmartHome.Models.Activity;
using SmartHome.Navigation.Parameters;
using SmartHome.ViewModels;

using MvvmCross.Platform;

namespace SmartHome.Droid.Views
{
    [Activity(Name = "smarthome.droid.views.ActivitiesView", Label = "Nieuws")]
    public class ActivitiesView : BaseCachingView<ActivitiesViewModel>
    {
        private MvxCachingFragmentStatePagerAdapter _rssPagerAdapter;
        private ViewPager _rssViewPager;
        private PagerSlidingTabStrip _tabs;
        private List<MvxCachingFragmentStatePagerAdapter.FragmentInfo> _fragments;
        private MvxSubscriptionToken _rssFeedDataAvailableToken;

        protected override int GetLayoutId()
        {
            return Resource.Layout.fragment_activitiesview;
        }

        protected override bool IsHomeEnabled()
        {
            return false;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            HandleConnectivity = false;
            _rssViewPager = FindViewById<ViewPager>(Resource.Id.RssViewPager);
        }

        protected override void OnResume()
        {
            // The null check means the subscription is made only once, however often the screen
            // resumes.
            if (_rssFeedDataAvailableToken == null)
            {
                _rssFeedDataAvailableToken = ViewMessenger.SubscribeOnMainThread<ActivityFeedDataAvailableMessage>(OnRssFeedDataAvailable);
            }
            base.OnResume();
        }

        protected override void OnDestroy()
        {
            if (_rssFeedDataAvailableToken != null)
            {
                ViewMessenger.Unsubscribe<ActivityFeedDataAvailableMessage>(_rssFeedDataAvailableToken);
            }
            base.OnDestroy();
        }

        private void OnRssFeedDataAvailable(ActivityFeedDataAvailableMessage message)
        {
            // For each distinct year-month key, that month's items are serialized to JSON and
            // placed in the fragment's bundle along with the month's display value, which also
            // becomes the tab title.
            _fragments = new List<MvxCachingFragmentStatePagerAdapter.FragmentInfo>();
            foreach (var item in message.ActivityFeed.DistinctYearMonths)
            {
                var currentActivityFeedItems = message.ActivityFeed.GetItemsForYearMonth(item.Key);
                var activityFeedItemsParameter = new ActivityFeedItemsParameter()
                {
                    SerializedListOfActivityFeedItems = JsonConvert.SerializeObject(currentActivityFeedItems),
                };
                var bundle = new Dictionary<string, string>
                        {
                            {"ActivityFeedKey", activityFeedItemsParameter.SerializedListOfActivityFeedItems},
                            {"ActivityFeedTitleKey", item.Value }
                        };
                _fragments.Add(new MvxCachingFragmentStatePagerAdapter.FragmentInfo(item.Value, typeof(ActivityFeedFragment), typeof(ActivityFeedViewModel), bundle));
            }

            // A new adapter replaces any previous one, so the pages from an earlier message are
            // discarded.
            _rssPagerAdapter = new MvxCachingFragmentStatePagerAdapter(this, SupportFragmentManager, _fragments);
            _rssViewPager.Adapter = _rssPagerAdapter;
            // Opens the last page without animation; with three months the pager starts at index
            // 2.
            _rssViewPager.SetCurrentItem(_fragments.Count - 1, false);

            _tabs = (PagerSlidingTabStrip)FindViewById(Resource.Id.tabswitcher);
            _tabs.SetViewPager(_rssViewPager);
            _tabs.OnPageChangeListener = new MyPageChangeListener(ViewModel);
        }

        /// <summary>
        /// Only page selection is used; the scroll callbacks are left empty.
        /// </summary>
        private class MyPageChangeListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
        {
            private readonly ActivitiesViewModel _viewmodel;

            public MyPageChangeListener(ActivitiesViewModel viewmodel)
            {
                _viewmodel = viewmodel;
            }

            public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {
            }

            public void OnPageScrollStateChanged(int state)
            {
            }

            public void OnPageSelected(int position)
            {
                // Reads the month text at the selected position from the view model's feed and
                // lowercases it, so screen name Activities and month value March track
                // Activities_march. If the feed or its months are null, the tracked name ends with
                // the underscore.
                var month = _viewmodel.ActivityFeed?.DistinctYearMonths?.ElementAt(position).Value.ToLower();
                _viewmodel.Measurements.TrackView($"{_viewmodel.ScreenName}_{month}", null);
            }
        }
    }
}
