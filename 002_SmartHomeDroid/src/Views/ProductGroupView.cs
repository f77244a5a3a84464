/*
 * Product group screen that binds its action bar title to the view model's Title, adds a divider
 * between the rows of the product list and applies slide transitions on opening and on pause.
 */
using Android.App;
using MvvmCross.Binding.BindingContext;
using SmartHome.Droid.Controls;
using SmartHome.ViewModels;

namespace SmartHome.Droid.Views
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ProductGroupView: BaseView<ProductGroupViewModel>
    {
		protected override int GetLayoutId()
		{
			return Resource.Layout.productgroup; 			
		}

		protected override bool IsHomeEnabled()
		{
			return true;
		}

		protected override void OnCreate(Android.OS.Bundle bundle)
		{
			OverridePendingTransition(Resource.Animation.abc_slide_in_top, Resource.Animation.abc_fade_out);

			base.OnCreate(bundle);

			// Bind action bar title
			this.CreateBinding().For("Title").To<ProductGroupViewModel>(vm => vm.Title).Apply();

			var productRecyclerView = FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.ProductRecyclerView);
			// The ?. skips the divider when the layout has no product list; the 40 is passed to
			// SimpleDivider as it stands.
			productRecyclerView?.AddItemDecoration(new Controls.SimpleDivider(this, 40));
		}


		protected override void OnPause()
		{
			OverridePendingTransition(Resource.Animation.abc_slide_in_bottom, Resource.Animation.side_slide_out_to_right_activity);
			base.OnPause();
		}
    }
}
