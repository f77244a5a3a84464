/*
 * Order confirmation screen that shows its layout with an up button, takes its title from
 * localized text and applies slide transitions on opening and on pause.
 */
using Android.App;

namespace SmartHome.Droid.Views
{
	[Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class OrderConfirmationView: BaseView<SmartHome.ViewModels.OrderConfirmationViewModel>
	{
		protected override int GetLayoutId()
		{
			return Resource.Layout.orderconfirmation;
		}

		protected override bool IsHomeEnabled()
		{
			return true;
		}

		protected override void OnCreate(Android.OS.Bundle bundle)
		{
			// Set before base.OnCreate; both orders apply to the opening transition.
			OverridePendingTransition(Resource.Animation.abc_slide_in_top, Resource.Animation.abc_fade_out);
			base.OnCreate(bundle);

			// Set after base.OnCreate so the toolbar installed there shows this title.
			Title = App.LocalizationProvider.GetText("", "OrderConfirmationViewModel", "Title");
		}

		protected override void OnPause()
		{
			OverridePendingTransition(Resource.Animation.abc_slide_in_bottom, Resource.Animation.side_slide_out_to_right_activity);
			base.OnPause();
		}
	}
}
