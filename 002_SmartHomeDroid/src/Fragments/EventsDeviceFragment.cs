/*
 * Shows the device events list for EventsDeviceViewModel in the main content frame, pushed onto
 * the back stack and built on ListFragment.
 */
using Android.Runtime;
using MvvmCross.Droid.Views.Attributes;
using SmartHome.Core.ViewModels;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("smarthome.droid.fragments.EventsDeviceFragment")]
    internal class EventsDeviceFragment : ListFragment<EventsDeviceViewModel>
    {
        /// <summary>
        /// Only the layout is overridden here, with no title override.
        /// </summary>
        protected override int FragmentId => Resource.Layout.fragment_events_device;
    }
}
