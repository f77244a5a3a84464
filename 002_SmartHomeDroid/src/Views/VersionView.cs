/*
 * Feedback screen activity built on FeedbackViewModel. It slides in from the left over the held
 * previous screen and slides out to the right each time it pauses, mirroring the transitions in
 * UsageHistoryView.
 */
using Android.App;
using MvvmCross.Binding.BindingContext;
using SmartHome.ViewModels;
using Android.OS;
using Android.Content;
using Android.Views;

namespace SmartHome.Droid.Views
{
	[Activity(Label = "Geef je mening")]
	public class VersionView : BaseView<FeedbackViewModel>
    {
        protected override int GetLayoutId()
        {
            return Resource.Layout.view_version;
        }

	    protected override void OnCreate(Bundle bundle)
	    {
            base.OnCreate(bundle);
            OverridePendingTransition(Resource.Animation.slide_in_left, Resource.Animation.hold);
        }

        protected override void OnPause()
	    {
	        base.OnPause();
            OverridePendingTransition(Resource.Animation.hold, Resource.Animation.slide_out_right);
	    }
    }
}
