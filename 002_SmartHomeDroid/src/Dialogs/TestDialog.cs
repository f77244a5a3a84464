/*
 * A support-library dialog fragment that shows testdialog_layout with no view model. Its OnClick
 * listener is empty, so dialog clicks routed to it do nothing.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace SmartHome.Droid.Dialogs
{
    class TestDialog : DialogFragment, IDialogInterfaceOnClickListener
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.testdialog_layout, null);
        }

        public void OnClick(IDialogInterface dialog, int which)
        {
        }
    }
}
