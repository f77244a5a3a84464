/*
 * Shows controller settings for ControllerSettingsViewModel in the main content frame and pushes
 * it onto the back stack, so Back returns to the screen it was opened from.
 */
using Android.Runtime;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Localization;
using SmartHome.Core.ViewModels;
using SmartHome.Core.ViewModels.Controllers;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("smarthome.droid.fragments.ControllerSettingsFragment")]
    internal class ControllerSettingsFragment : BaseMyFragment<ControllerSettingsViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_controller_settings;
        /// <summary>
        /// The title is looked up by the key SettingsString.
        /// </summary>
        protected override string ActionBarTitle => TextSource.GetText("SettingsString");
    }
}
