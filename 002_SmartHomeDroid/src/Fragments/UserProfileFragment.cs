/*
 * A screen for UserProfileViewModel, shown in MainViewModel's MainContentLayoutId container and
 * added to the back stack. It uses fragment_settingsprofile and the localized UserProfileString
 * title.
 */
using MvvmCross.Droid.Views.Attributes;
using SmartHome.Core.ViewModels;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.MainContentLayoutId, true)]
    [Android.Runtime.Register("smarthome.droid.fragments.UserProfileFragment")]
    internal class UserProfileFragment : BaseMyFragment<UserProfileViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_settingsprofile;
        protected override string ActionBarTitle => TextSource.GetText("UserProfileString");
    }
}
