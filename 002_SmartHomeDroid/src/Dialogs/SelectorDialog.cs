/*
 * A dialog fragment for TemperatureDialogViewModel that shows the selectorwithclock_dialog layout.
 * It inflates the layout with the given inflater and no parent, rather than through BindingInflate
 * as BaseDialogFragment does.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using SmartHome.Core.ViewModels;
using MvvmCross.Droid.Support.V4;

namespace SmartHome.Droid.Dialogs
{
    [Register("smarthome.droid.dialogs.SelectorDialog")]
    internal class SelectorDialog : MvxDialogFragment<TemperatureDialogViewModel>
    {

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.selectorwithclock_dialog, null);
        }
    }
}
