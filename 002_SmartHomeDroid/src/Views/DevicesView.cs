/*
 * Devices screen activity with no title bar; it inflates its layout once the view model is set.
 */
using Android.App;
using Android.OS;
using SmartHome.Common;
using Android.Views;
using SmartHome.ViewModels;

namespace SmartHome.Droid.Views
{
	[Activity]
	class DevicesView : BaseView<DevicesViewModel>
	{

        protected override void OnViewModelSet()
		{
			SetContentView(Resource.Layout.view_devices);
		}

        protected override void OnCreate(Bundle bundle)
		{
			// Window features have to be requested before any content view is set, hence before
			// base.OnCreate.
			RequestWindowFeature(WindowFeatures.NoTitle);
			base.OnCreate(bundle);
		}
	}
}
