/*
 * Shows the climate screen for ClimateViewModel inside the main activity's content frame, adding
 * it to the back stack so Back returns to the previous screen.
 */
using Android.OS;
using Android.Runtime;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Localization;
using SmartHome.Core.ViewModels;

namespace SmartHome.Droid.Fragments
{
    /// <summary>
    /// The host is the activity for MainViewModel and the screen goes into content_frame.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("smarthome.droid.fragments.ClimateFragment")]
    internal class ClimateFragment : BaseMyFragment<ClimateViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_climate;
        /// <summary>
        /// The title is the localized text for the key ClimateString.
        /// </summary>
        protected override string ActionBarTitle => TextSource.GetText("ClimateString");
    }
}
