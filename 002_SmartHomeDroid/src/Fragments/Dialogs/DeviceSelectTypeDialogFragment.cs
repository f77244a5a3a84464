/*
 * A dialog fragment for DeviceSelectTypeViewModel that MvvmCross presents as a dialog. It inflates
 * fragment_deviceselecttype_dialog with bindings through BaseDialogFragment, then arranges the
 * bound device list in two columns.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using MvvmCross.Droid.Views.Attributes;
using SmartHome.Core.ViewModels.Devices;

namespace SmartHome.Droid.Fragments.Dialogs
{
    [MvxDialogFragmentPresentation]
    [Android.Runtime.Register("DeviceSelectTypeDialogFragment")]
    internal class DeviceSelectTypeDialogFragment : BaseDialogFragment<DeviceSelectTypeViewModel>
    {
        public DeviceSelectTypeDialogFragment()
        {
        }

        protected DeviceSelectTypeDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {
        }

        protected override int FragmentId => Resource.Layout.fragment_deviceselecttype_dialog;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // This relies on the base OnCreateView having already inflated the layout that holds
            // this view.
            var list = view.FindViewById<MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView>(Resource.Id.device_select_recyclerView);

            // A span count of 2 lays items out in two equal-width columns, filled row by row.
            var layoutManager = new GridLayoutManager(Context, 2);

            list.SetLayoutManager(layoutManager);
            return view;
        }
    }
}
