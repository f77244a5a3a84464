/*
 * Shows the controller configuration screen for ControllerConfigViewModel in the main content
 * frame and adds it to the back stack, so Back returns to the earlier screen.
 */
using Android.OS;
using Android.Runtime;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Localization;
using SmartHome.Core.ViewModels;
using SmartHome.Core.ViewModels.Controllers;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("smarthome.droid.fragments.DeviceConfigFragment")]
    public class ControllerConfigFragment : BaseMyFragment<ControllerConfigViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_controller_config;
        /// <summary>
        /// The title is looked up by the key DeviceConfigString.
        /// </summary>
        protected override string ActionBarTitle => TextSource.GetText("DeviceConfigString");
    }
}
