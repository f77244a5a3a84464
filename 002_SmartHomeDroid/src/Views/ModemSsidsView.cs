/*
 * Shows one pager tab per distinct WiFi SSID of the modem, each hosting a ModemSsidFragment with
 * that SSID's clients. The tabs are built only when a ModemSsidsLoadedMessage arrives.
 * OnModemSsidsLoaded serializes each SSID's client list to JSON, passes it with the title in a
 * string dictionary, and replaces the pager adapter and tab strip binding. The subscription is
 * made on the first OnResume and released in OnDestroy. A page change listener reports the
 * selected SSID to the view model's measurement tracking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Support.V4.View;
using MvvmCross.Binding.Droid.Views;
using SmartHome.ViewModels;
using Android.OS;
using com.refractored;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Views;
using SmartHome.Messages;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using SmartHome.Models.Modem;
using SmartHome.Navigation.Parameters;

namespace SmartHome.Droid.Views
{
    [Activity(Name = "smarthome.droid.views.ModemSsidsView",
        Label = "WiFi netwerken",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ModemSsidsView : BaseCachingView<ModemSsidsViewModel>
    {
        MvxCachingFragmentStatePagerAdapter _ssidsPagerAdapter;
        ViewPager _ssidsViewPager;
        PagerSlidingTabStrip _tabs;
        /// <summary>
        /// Rebuilt from scratch for every load message.
        /// </summary>
        List<MvxCachingFragmentStatePagerAdapter.FragmentInfo> _fragments;
        /// <summary>
        /// Raised on each load and appended to every fragment tag, e.g. Home1 then Home2, so
        /// fragments of a reload never share a tag with those of an earlier load.
        /// </summary>
        int loadCount;
        private MvxSubscriptionToken _onModemSsidsLoadedToken;

        protected override int GetLayoutId()
        {
            return Resource.Layout.ModemSsidsView;
        }

        protected override void OnCreate(Bundle bundle)
        {
            OverridePendingTransition(Resource.Animation.side_slide_in_from_right_activity, Resource.Animation.side_slide_out_to_left_activity);

            base.OnCreate(bundle);
            // Only the pager is looked up here; its adapter and tabs wait for the load message.
            _ssidsViewPager = FindViewById<ViewPager>(Resource.Id.ssidsViewPager);
        }

        protected override void OnPause()
        {
            OverridePendingTransition(Resource.Animation.side_slide_in_from_left_activity, Resource.Animation.side_slide_out_to_right_activity);
            base.OnPause();
        }

        protected override void OnResume()
        {
            // Subscribes on the first resume only; the token check keeps later resumes from adding
            // a second handler, and ViewMessenger was set by base.OnCreate.
            if (_onModemSsidsLoadedToken == null)
            {
                _onModemSsidsLoadedToken = ViewMessenger.SubscribeOnMainThread<ModemSsidsLoadedMessage>(OnModemSsidsLoaded);
            }
            base.OnResume();
            // Opens on the tab (DistinctSsids order) of the first network that has clients; index 0
            // or -1 (none) or a missing list leaves the pager on its first tab.
            int pagerStartupIndex = ViewModel?.ModemSsids?.DistinctSsids?.FindIndex(ssid => ViewModel.ModemSsids.GetClientsForSsid(ssid).Any()) ?? 0;
            if (pagerStartupIndex > 0)
            {
                _ssidsViewPager.CurrentItem = pagerStartupIndex;
            }
        }

        protected override void OnDestroy()
        {
            if (_onModemSsidsLoadedToken != null)
            {
                ViewMessenger.Unsubscribe<ModemSsidsLoadedMessage>(_onModemSsidsLoadedToken);
            }
            base.OnDestroy();
        }

        void OnModemSsidsLoaded(ModemSsidsLoadedMessage message)
        {
            loadCount++;
            _fragments = new List<MvxCachingFragmentStatePagerAdapter.FragmentInfo>();
            // Tab positions follow this DistinctSsids order; OnResume and OnPageSelected map
            // positions back to SSIDs through the view model's DistinctSsids.
            foreach (var ssid in message.ModemSsidsList.DistinctSsids)
            {
                var ssidClients = message.ModemSsidsList.GetClientsForSsid(ssid);

                // Clients are passed as a JSON string because the fragment parameters are a
                // string-to-string dictionary.
                var ssidParameter = new ModemSsidParameter { SerializedListOfSsidClients = JsonConvert.SerializeObject(ssidClients) };
                // to be bundle
                var dict = new Dictionary<string, string>
                {
                    { "ModemSsidKey", ssidParameter.SerializedListOfSsidClients },
                    { "ModemSsidPageTitleKey", ssid }
                };
                _fragments.Add(new MvxCachingFragmentStatePagerAdapter.FragmentInfo(ssid, ssid + loadCount, typeof(ModemSsidFragment), typeof(ModemSsidViewModel), dict));
            }
            // A new adapter for each load, given this activity and its support fragment manager to
            // create and cache the fragments.
            _ssidsPagerAdapter = new MvxCachingFragmentStatePagerAdapter(this, this.SupportFragmentManager, _fragments);

            _ssidsViewPager.Adapter = _ssidsPagerAdapter;

            // The tab strip is looked up on every load, bound to the new adapter, and given a new
            // listener.
            _tabs = FindViewById<PagerSlidingTabStrip>(Resource.Id.ssidsTabs);
            _tabs.SetViewPager(_ssidsViewPager);
            _tabs.OnPageChangeListener = new SsidsTabPageChangeListener(ViewModel);
        }

        // handles events to be passed on to the view model when the active tab changes
        class SsidsTabPageChangeListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
        {
            ModemSsidsViewModel _viewmodel;
            public SsidsTabPageChangeListener(ModemSsidsViewModel viewmodel) : base()
            {
                _viewmodel = viewmodel;
            }

            public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
            {

            }

            public void OnPageScrollStateChanged(int position)
            {

            }

            public void OnPageSelected(int position)
            {
                // position indexes DistinctSsids; the SSID is lowercased and joined to ScreenName,
                // e.g. screen ssids with Home is tracked as ssids_home.
                var viewTitle = _viewmodel.ModemSsids?.DistinctSsids?.ElementAt(position).ToLower();
                _viewmodel.Measurements.TrackView($"{_viewmodel.ScreenName}_{viewTitle}", null);
            }
        }
    }
}
