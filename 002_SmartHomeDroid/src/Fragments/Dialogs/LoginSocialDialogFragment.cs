/*
 * A dialog fragment for LoginSocialViewModel that MvvmCross presents as a dialog. It inflates
 * fragment_login_social_dialog with bindings through BaseDialogFragment; the JNI-handle
 * constructor lets the runtime wrap an existing Java object.
 */
using System;
using MvvmCross.Droid.Views.Attributes;
using SmartHome.Core.ViewModels.Login;

namespace SmartHome.Droid.Fragments.Dialogs
{
    [MvxDialogFragmentPresentation]
    [Android.Runtime.Register("LoginSocialDialogFragment")]
    internal class LoginSocialDialogFragment : BaseDialogFragment<LoginSocialViewModel>
    {
        public LoginSocialDialogFragment()
        {
        }

        protected LoginSocialDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {
        }

        protected override int FragmentId => Resource.Layout.fragment_login_social_dialog;
    }
}
