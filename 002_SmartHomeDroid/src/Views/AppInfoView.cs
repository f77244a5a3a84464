/*
 * Shows the about screen, scaling the house image so it fills the device width while keeping its
 * aspect ratio. The layout comes from GetLayoutId through BaseView, and the image is set after
 * base.OnCreate has inflated it. The transitions set in OnCreate and OnPause give the screen its
 * slide animations on entry and exit.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;
using MvvmCross.Droid.Views;
using MvvmCross.Plugins.Visibility;


namespace SmartHome.Droid.Views
{
    [Android.App.Activity(Label = "Over Voorbeeld Thuis")]
    public class AppInfoView : BaseView<global::SmartHome.ViewModels.AboutViewModel>
    {
		protected override int GetLayoutId()
		{
			return Resource.Layout.about;
		}

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
			base.OnCreate(bundle);
			OverridePendingTransition(Resource.Animation.abc_slide_in_top, Resource.Animation.abc_fade_out);

			var imageView = (ImageView)this.FindViewById(Resource.Id.houseImage);

			// The bitmap is decoded at full size here and replaced by the scaled copy below.
			Bitmap image = BitmapFactory.DecodeResource(this.Resources,Resource.Drawable.QUAVIREX_huisje_640);

			int actualWidth = image.Width;
			int actualHeight = image.Height;
			int deviceWidth = this.Resources.DisplayMetrics.WidthPixels;

			// Float division keeps the fraction: a 600×400 image on a 1080-pixel-wide screen gives
			// 1.8, so the height becomes 720.
			float scaleRatio = (float)deviceWidth / actualWidth;
			int actualImageHeight = (int)(actualHeight * scaleRatio);

			image = Bitmap.CreateScaledBitmap(image, deviceWidth, actualImageHeight, true);
			imageView.SetImageBitmap(image);            
        }

		protected override void OnResume()
		{
			var scrollView = (ScrollView)FindViewById(Resource.Id.scrollView);

			scrollView.FocusableInTouchMode = true;
			// BeforeDescendants with touch focus lets the ScrollView take focus before any child
			// view does.
			scrollView.DescendantFocusability = Android.Views.DescendantFocusability.BeforeDescendants;

			base.OnResume();
		}

		protected override void OnPause()
		{
			base.OnPause();
            OverridePendingTransition(Resource.Animation.abc_slide_in_bottom, Resource.Animation.side_slide_out_to_right_activity);
        }
    }
}
