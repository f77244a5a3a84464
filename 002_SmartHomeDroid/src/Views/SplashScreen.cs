/*
 * Launcher activity that shows the splash layout while the framework sets up, then starts the
 * app's first navigation. NoHistory keeps it off the back stack once another screen opens.
 */
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Droid.Platform;
using Acr.UserDialogs;

namespace SmartHome.Droid.Views
{
    [Activity(Label = "SmartHome", MainLauncher = true, Theme = "@style/SmartHome.Splash", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashScreen : MvxSplashScreenActivity
    {
        public SplashScreen()
            : base(Resource.Layout.view_splash)
        {
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The dialog library gets a callback rather than an activity, so each dialog attaches
            // to whichever activity is on top when it is shown.
            UserDialogs.Init(() => Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity);

            MeasurementHelper.Init(this);
        }

        protected override void TriggerFirstNavigate()
        {
            Mvx.Resolve<IMvxAppStart>().Start();
        }
    }
}
