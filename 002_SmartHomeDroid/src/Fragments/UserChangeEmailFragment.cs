/*
 * A screen for UserChangeEmailViewModel, shown in MainViewModel's MainContentLayoutId container
 * and added to the back stack. It uses fragment_settingschangeemail and the localized
 * UserChangeEmailString title.
 */
using MvvmCross.Droid.Views.Attributes;
using SmartHome.Core.ViewModels;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.MainContentLayoutId, true)]
    [Android.Runtime.Register("smarthome.droid.fragments.UserChangeEmailFragment")]
    internal class UserChangeEmailFragment : BaseMyFragment<UserChangeEmailViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_settingschangeemail;
        protected override string ActionBarTitle => TextSource.GetText("UserChangeEmailString");
    }
}
