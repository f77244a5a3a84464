/*
 * A screen for SocketsViewModel, shown in MainViewModel's MainContentLayoutId container and added
 * to the back stack. It uses the shared fragment_devices layout and the localized SocketsString
 * title.
 */
using MvvmCross.Droid.Views.Attributes;
using SmartHome.Core.ViewModels;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.MainContentLayoutId, true)]
    [Android.Runtime.Register("smarthome.droid.fragments.SocketsFragment")]
    internal class SocketsFragment : BaseMyFragment<SocketsViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_devices;
        protected override string ActionBarTitle => TextSource.GetText("SocketsString");
    }
}
