/*
 * A screen for UserChangePasswordViewModel, shown in MainViewModel's MainContentLayoutId container
 * and added to the back stack. It uses fragment_settingschangepassword and the localized
 * UserChangePasswordString title.
 */
using MvvmCross.Droid.Views.Attributes;
using SmartHome.Core.ViewModels;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.MainContentLayoutId, true)]
    [Android.Runtime.Register("smarthome.droid.fragments.UserChangePasswordFragment")]
    internal class UserChangePasswordFragment : BaseMyFragment<UserChangePasswordViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_settingschangepassword;
        protected override string ActionBarTitle => TextSource.GetText("UserChangePasswordString");
    }
}
