/*
 * Shows the allowed-phones settings screen for ControllerSettingsAllowedPhonesViewModel in the
 * main content frame and adds it to the back stack, so Back returns to the screen that opened it.
 */
using Android.Runtime;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Localization;
using SmartHome.Core.ViewModels;
using SmartHome.Core.ViewModels.Controllers;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("smarthome.droid.fragments.ControllerSettingsAllowedPhonesFragment")]
    internal class ControllerSettingsAllowedPhonesFragment : BaseMyFragment<ControllerSettingsAllowedPhonesViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_controller_settings_allowed_phones;
        /// <summary>
        /// The title is looked up by the key AllowedPhonesString.
        /// </summary>
        protected override string ActionBarTitle => TextSource.GetText("AllowedPhonesString");
    }
}
