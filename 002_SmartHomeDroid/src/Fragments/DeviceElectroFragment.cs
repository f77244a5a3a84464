/*
 * Shows electric device info for DeviceElectroViewModel in the main content frame and adds it to
 * the back stack, so Back returns to the screen that opened it.
 */
using Android.Runtime;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Localization;
using SmartHome.Core.ViewModels;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("smarthome.droid.fragments.DeviceElectroFragment")]
    internal class DeviceElectroFragment : BaseMyFragment<DeviceElectroViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_device_electro;
        /// <summary>
        /// The title uses DeviceInfoString, the same key as the boiler, codes and weather station
        /// screens.
        /// </summary>
        protected override string ActionBarTitle => TextSource.GetText("DeviceInfoString");
    }
}
