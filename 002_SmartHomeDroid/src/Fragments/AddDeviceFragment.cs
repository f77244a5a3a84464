using Android.OS;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using SmartHome.Core.ViewModels;
using SmartHome.Droid.Fragments;

namespace SmartHome.Droid.Fragments
{
    /// <summary>
    /// Hosted by MainViewModel in the container view MainContentLayoutId; every fragment here uses that same
    /// id, so each new one replaces the previous screen there.
    /// </summary>
    [MvxFragment(typeof(MainViewModel), Resource.Id.MainContentLayoutId, true)]
    [global::Android.Runtime.Register("smarthome.droid.fragments.AddDeviceFragment")]
    internal class AddDeviceFragment : BaseMyFragment<AddDeviceViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                // Layout resource id inflated by the base fragment; these generated ids shift when
                // resources change.
                return 2130903099;
            }
        }

        protected override string ActionBarTitle
        {
            get
            {
                return TextSource.GetText("AddDeviceString");
            }
        }
    }
}
