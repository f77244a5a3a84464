/*
 * Info and help screen activity that supplies its own layout id and returns false from
 * IsHomeEnabled, as HomeView and UsageView do.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using SmartHome.Common;
using SmartHome.ViewModels;

namespace SmartHome.Droid.Views
{
    [Activity(Label = "Info & Help")]
    class MoreView : BaseView<MoreViewModel>
    {
        protected override int GetLayoutId()
        {
            return Resource.Layout.view_more;
        }

        protected override bool IsHomeEnabled()
        {
            return false;
        }
    }
}
