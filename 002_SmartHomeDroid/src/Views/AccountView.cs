/*
 * Portrait account screen with no home button; its layout comes from GetLayoutId, and it slides in
 * on create and out on pause.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using SmartHome.ViewModels;

namespace SmartHome.Droid.Views
{
    [Activity(Label = "Account", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AccountView : BaseView<AccountViewModel>
    {
        protected override int GetLayoutId()
        {
            return Resource.Layout.page_account;
        }

        protected override bool IsHomeEnabled()
        {
            return false;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Set after base.OnCreate, this turns off the base view's connectivity handling for
            // this screen.
            HandleConnectivity = false;
            OverridePendingTransition(Resource.Animation.activity_slide_in_bottom, Resource.Animation.activity_slide_out_top);
        }

        protected override void OnPause()
        {
            base.OnPause();
            OverridePendingTransition(Resource.Animation.activity_slide_out_bottom, Resource.Animation.activity_slide_in_top);
        }
    }
}
