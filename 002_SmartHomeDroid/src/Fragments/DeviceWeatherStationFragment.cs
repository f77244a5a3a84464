/*
 * Shows weather station device info for DeviceWeatherStationViewModel in the main content frame
 * and adds it to the back stack, so Back returns to the screen it was opened from.
 */
using Android.Runtime;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Localization;
using SmartHome.Core.ViewModels;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("smarthome.droid.fragments.DeviceWeatherStationFragment")]
    internal class DeviceWeatherStationFragment : BaseMyFragment<DeviceWeatherStationViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_device_weather_station;
        /// <summary>
        /// The title uses the shared key DeviceInfoString.
        /// </summary>
        protected override string ActionBarTitle => TextSource.GetText("DeviceInfoString");
    }
}
