/*
 * Usage screen activity. It fills a localized target-usage title with the view model's month name
 * and hides the body while the view model is busy. When busy clears, the body reappears scrolled
 * back to the top.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using SmartHome.Common;
using SmartHome.Models;
using Android.Gms.Tagmanager;

namespace SmartHome.Droid.Views
{
	[Activity(Label = "Verbruik")]
	class UsageView : BaseView<UsageViewModel>
	{
		private LinearLayout baseLayout;
		private ScrollView scrollView;

        protected override int GetLayoutId()
		{
			return Resource.Layout.view_usage;
		}

		protected override bool IsHomeEnabled()
		{
			return false;
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			baseLayout = FindViewById<LinearLayout>(Resource.Id.body_layout);
			scrollView = FindViewById<ScrollView>(Resource.Id.scroll_view);

			// ViewModel is read here, so it must already be set when base.OnCreate returns.
			FindViewById<TextView>(Resource.Id.target_usage_title).Text = App.LocalizationProvider.GetText("", "UsageViewModel", "TargetUsageTitle", ViewModel.MonthName);
            
            HandleConnectivity = false;
		}

		protected override void OnIsBusyChanged(object sender, SmartHome.Events.BusyChangedEventArgs e)
		{
			base.OnIsBusyChanged(sender, e);

			// Busy changes can be raised off the UI thread, so visibility changes are posted to
			// it. IsBusy is read again when the posted code runs rather than taken from the event.
			RunOnUiThread(() =>
			{
				if (ViewModel.IsBusy)
				{
					baseLayout.Visibility = ViewStates.Gone;
				}
				else
				{
					baseLayout.Visibility = ViewStates.Visible;
					scrollView.ScrollY = 0;
				}
			});
		}
	}
}
