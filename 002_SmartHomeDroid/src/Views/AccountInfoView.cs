/*
 * Portrait account-info screen that sets its layout once the view model is set, slides in from the
 * bottom, and slides out again when paused.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using MvvmCross.Droid.Support.V7.AppCompat;
using SmartHome.ViewModels;

namespace SmartHome.Droid.Views
{
    [Activity(Label = "Home Companion", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AccountInfoView : BaseView<AccountInfoViewModel>
    {
        protected override void OnViewModelSet()
        {
            // The content is set before the base call, so the layout is in place for any base
            // setup that follows.
            SetContentView(Resource.Layout.page_accountinfo);
            base.OnViewModelSet();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            OverridePendingTransition(Resource.Animation.activity_slide_in_bottom, Resource.Animation.activity_slide_out_top);
        }

        protected override void OnPause()
        {
            base.OnPause();
            OverridePendingTransition(Resource.Animation.activity_slide_out_bottom, Resource.Animation.activity_slide_in_top);
        }
    }
}
