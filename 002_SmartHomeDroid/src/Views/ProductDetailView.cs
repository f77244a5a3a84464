/*
 * Product detail screen whose action bar title is bound to the view model's Title, so it changes
 * whenever that value changes, with slide transitions on opening and on pause.
 */
using Android.App;
using MvvmCross.Binding.BindingContext;
using SmartHome.Converters;
using SmartHome.Droid.Controls;
using SmartHome.ViewModels;

namespace SmartHome.Droid.Views
{
	[Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class ProductDetailView: BaseView<ProductDetailViewModel>
	{
		protected override int GetLayoutId()
		{
			return Resource.Layout.productdetail;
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
			this.CreateBinding().For("Title").To<ProductDetailViewModel>(vm => vm.Title).Apply();
		}

		protected override void OnPause()
		{
			OverridePendingTransition(Resource.Animation.abc_slide_in_bottom, Resource.Animation.side_slide_out_to_right_activity);

			base.OnPause();
		}
	}
}
