/*
 * Screen for the home-view settings, which puts a HomePreferences fragment in the content frame of
 * its layout and slides in on open and out on pause.
 */
using System;
using Android.App;
using Android.Support.V7.Preferences;
using Android.Support.V4.App;
using SmartHome.Droid.Controls;
using SmartHome.ViewModels;

namespace SmartHome.Droid.Views
{
    [Activity(Label = "Home weergave", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class HomeSettingsView : BaseView<HomeSettingsViewModel>
    {
		protected override int GetLayoutId()
		{
			return Resource.Layout.settings;
		}

		protected override void OnCreate(Android.OS.Bundle savedInstanceState)
		{			
			base.OnCreate(savedInstanceState);
			OverridePendingTransition(Resource.Animation.abc_slide_in_top, Resource.Animation.abc_fade_out);

            // Replace runs on every OnCreate, so after the activity is recreated the restored
            // fragment is swapped for a fresh HomePreferences.
            SupportFragmentManager
            .BeginTransaction()
            .Replace(Resource.Id.content_frame, new HomePreferences())
            .Commit();
		}

		protected override void OnPause()
		{
			base.OnPause();
			OverridePendingTransition(Resource.Animation.abc_slide_in_bottom, Resource.Animation.side_slide_out_to_right_activity);
		}

	}
}
