/*
 * A dialog fragment for DeviceLearnByStepViewModel that MvvmCross presents as a dialog. It
 * inflates fragment_device_learn_by_step_dialog with bindings through BaseDialogFragment, and the
 * JNI-handle constructor lets the runtime wrap an existing Java object.
 */
using System;
using MvvmCross.Droid.Views.Attributes;
using SmartHome.Core.ViewModels.Devices;

namespace SmartHome.Droid.Fragments.Dialogs
{
    [MvxDialogFragmentPresentation]
    [Android.Runtime.Register("DeviceLearnByStepDialogFragment")]
    internal class DeviceLearnByStepDialogFragment : BaseDialogFragment<DeviceLearnByStepViewModel>
    {
        public DeviceLearnByStepDialogFragment()
        {
        }

        protected DeviceLearnByStepDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {
        }

        protected override int FragmentId => Resource.Layout.fragment_device_learn_by_step_dialog;
    }
}
