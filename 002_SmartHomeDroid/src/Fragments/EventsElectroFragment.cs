/*
 * Shows the electric events list for EventsElectroViewModel in the main content frame, pushed onto
 * the back stack and built on ListFragment.
 */
using Android.Runtime;
using MvvmCross.Droid.Views.Attributes;
using SmartHome.Core.ViewModels;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("smarthome.droid.fragments.EventsElectroFragment")]
    internal class EventsElectroFragment : ListFragment<EventsElectroViewModel>
    {
        /// <summary>
        /// Only the layout is overridden here, with no title override.
        /// </summary>
        protected override int FragmentId => Resource.Layout.fragment_events_electro;
    }
}
