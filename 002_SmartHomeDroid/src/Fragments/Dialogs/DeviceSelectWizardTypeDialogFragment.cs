/*
 * A dialog fragment for DeviceSelectWizardTypeViewModel that MvvmCross presents as a dialog. It
 * shares fragment_deviceselecttype_dialog with the type and subtype dialogs, and after binding
 * inflation it arranges the device list in two columns.
 */
using System;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using MvvmCross.Droid.Views.Attributes;
using SmartHome.Core.ViewModels.Devices;
using SmartHome.Droid.Controls;

namespace SmartHome.Droid.Fragments.Dialogs
{
    [MvxDialogFragmentPresentation]
    [Android.Runtime.Register("DeviceSelectWizardTypeDialogFragment")]
    internal class DeviceSelectWizardTypeDialogFragment : BaseDialogFragment<DeviceSelectWizardTypeViewModel>
    {
        public DeviceSelectWizardTypeDialogFragment()
        {
        }

        protected DeviceSelectWizardTypeDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {
        }

        protected override int FragmentId => Resource.Layout.fragment_deviceselecttype_dialog;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The list is looked up in the view just inflated by the base class, so the layout
            // must define this id.
            var list = view.FindViewById<MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView>(Resource.Id.device_select_recyclerView);

            // A span count of 2 gives two equal-width columns.
            var layoutManager = new GridLayoutManager(Context, 2);

            list.SetLayoutManager(layoutManager);
            return view;
        }
    }
}
