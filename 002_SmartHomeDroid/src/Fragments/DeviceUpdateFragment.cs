/*
 * Shows the device update screen for DeviceUpdateViewModel in the main content frame and adds it
 * to the back stack, so Back returns to the screen it was opened from.
 */
using Android.Runtime;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Localization;
using SmartHome.Core.ViewModels;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("smarthome.droid.fragments.DeviceUpdateFragment")]
    internal class DeviceUpdateFragment : BaseMyFragment<DeviceUpdateViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_device_update;
        /// <summary>
        /// The title is looked up by the key DeviceUpdateString.
        /// </summary>
        protected override string ActionBarTitle => TextSource.GetText("DeviceUpdateString");
    }
}
