/*
 * Screen for the internet-control whitelist that sets up the list's animation and caching and
 * links the floating action button to scrolling. Data is loaded on every resume, after BaseView
 * has run the view model's OnNavigatedTo.
 */
using Android.App;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views.Animations;
using SmartHome.ViewModels;


namespace SmartHome.Droid.Views
{
    [Activity(Label = "Internetblokkade")]
    public class InternetControlView: BaseView<InternetControlViewModel>
    {
		protected override int GetLayoutId()
		{
			return Resource.Layout.internetcontrol;
		}

		protected override void OnCreate(Android.OS.Bundle bundle)
		{
			base.OnCreate(bundle);
			Title = App.LocalizationProvider.GetText("", "InternetControlViewModel", "Title");

			OverridePendingTransition(Resource.Animation.abc_slide_in_top, Resource.Animation.abc_fade_out);

			// Get our recycler view
            var recyclerView = FindViewById<RecyclerView>(Resource.Id.WhiteListListView);
			// Setup animator
            recyclerView.SetItemAnimator(new RecyclerViewAnimators.Animators.SlideInUpAnimator(new DecelerateInterpolator()));
			// Adjust size
            recyclerView.HasFixedSize = true;
			// our cache setting 
            recyclerView.SetItemViewCacheSize(20);
			// Get our fab toggle
            var fab = FindViewById<FloatingActionButton>(Resource.Id.fab);
            // ... and add a custom scroll listener
			recyclerView.AddOnScrollListener(new CustomScrollListener(fab));

		}

		protected override void OnResume()
		{
			base.OnResume();

			// Reloads on every resume, so the list is refreshed each time the screen comes back
			// into view.
			ViewModel.Load();
		}

		protected override void OnPause()
		{
			base.OnPause();
			OverridePendingTransition(Resource.Animation.abc_slide_in_bottom, Resource.Animation.side_slide_out_to_right_activity);
		}

    }
}
