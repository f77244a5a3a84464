/*
 * A dialog fragment for DeviceMeteoSelectViewModel that MvvmCross presents as a dialog. It
 * inflates dialog_meteo_select_fragment with bindings through BaseDialogFragment; the JNI-handle
 * constructor lets the runtime wrap an existing Java object.
 */
using System;
using MvvmCross.Droid.Views.Attributes;
using SmartHome.Core.ViewModels.Devices;

namespace SmartHome.Droid.Fragments.Dialogs
{
    [MvxDialogFragmentPresentation]
    [Android.Runtime.Register("MeteoSelectDialogFragment")]
    internal class MeteoSelectDialogFragment : BaseDialogFragment<DeviceMeteoSelectViewModel>
    {
        public MeteoSelectDialogFragment()
        {
        }

        protected MeteoSelectDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {
        }

        protected override int FragmentId => Resource.Layout.dialog_meteo_select_fragment;
    }
}
