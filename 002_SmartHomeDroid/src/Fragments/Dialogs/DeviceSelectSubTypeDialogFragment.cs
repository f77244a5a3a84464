/*
 * A dialog fragment for DeviceSelectSubTypeViewModel that MvvmCross presents as a dialog. It uses
 * fragment_deviceselecttype_dialog, the same layout as the type and wizard-type dialogs. After the
 * base class inflates the layout with bindings, it gives the layout's list a two-column grid.
 */
using System;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Droid.Views;
using SmartHome.Core.ViewModels.Devices;
using SmartHome.Droid.Controls;

namespace SmartHome.Droid.Fragments.Dialogs
{
    [MvxDialogFragmentPresentation]
    [Android.Runtime.Register("DeviceSelectSubTypeDialogFragment")]
    internal class DeviceSelectSubTypeDialogFragment : BaseDialogFragment<DeviceSelectSubTypeViewModel>
    {
        public DeviceSelectSubTypeDialogFragment()
        {
        }

        protected DeviceSelectSubTypeDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {
        }

        protected override int FragmentId => Resource.Layout.fragment_deviceselecttype_dialog;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The layout must contain this view; the lookup would otherwise return null before the
            // next call.
            var list = view.FindViewById<MvvmCross.Droid.Support.V7.RecyclerView.MvxRecyclerView>(Resource.Id.device_select_recyclerView);
            // A span count of 2 gives two equal-width columns, unlike the staggered grid in
            // GridLayoutRecyclerView.
            var layoutManager = new GridLayoutManager(this.Context, 2);
            list.SetLayoutManager(layoutManager);
            return view;
        }
    }
}
