/*
 * Product info activity. When the view model is set, it inflates its layout and titles the screen
 * with the product's name.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using SmartHome.Common;
using SmartHome.Droid.Controls;
using SmartHome.ViewModels;
using Android.Text.Method;
using Android.Text;

namespace SmartHome.Droid.Views
{
    [Activity(Label = "Product info")]
    class ProductView : BaseView<ProductViewModel>
    {
        protected override void OnViewModelSet()
        {
            SetContentView(Resource.Layout.view_product);
            // If the view model, its product or the product name is null, the title falls back to
            // a localized label.
            Title = (this.ViewModel?.Product?.Name ?? App.LocalizationProvider.GetText("", "ProductViewModel", "label"));
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
        }
    }
}
