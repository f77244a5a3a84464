/*
 * A screen for TapsViewModel, shown in MainViewModel's MainContentLayoutId container and added to
 * the back stack. It reuses fragment_devices and takes its title from TapsString.
 */
using MvvmCross.Droid.Views.Attributes;
using SmartHome.Core.ViewModels;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.MainContentLayoutId, true)]
    [Android.Runtime.Register("smarthome.droid.fragments.TapsFragment")]
    internal class TapsFragment : BaseMyFragment<TapsViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_devices;
        protected override string ActionBarTitle => TextSource.GetText("TapsString");
    }
}
