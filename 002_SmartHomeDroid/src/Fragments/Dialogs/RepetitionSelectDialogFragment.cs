/*
 * A dialog fragment for RepetitionSelectViewModel that MvvmCross presents as a dialog. It inflates
 * fragment_repetition_select_dialog with bindings through BaseDialogFragment; the JNI-handle
 * constructor lets the runtime wrap an existing Java object.
 */
using System;
using MvvmCross.Droid.Views.Attributes;
using SmartHome.Core.ViewModels;

namespace SmartHome.Droid.Fragments.Dialogs
{
    [MvxDialogFragmentPresentation]
    [Android.Runtime.Register("RepetitionSelectDialogFragment")]
    internal class RepetitionSelectDialogFragment : BaseDialogFragment<RepetitionSelectViewModel>
    {
        public RepetitionSelectDialogFragment()
        {
        }

        protected RepetitionSelectDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {
        }

        protected override int FragmentId => Resource.Layout.fragment_repetition_select_dialog;
    }
}
