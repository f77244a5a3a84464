/*
 * Shows the USSD sending screen for ControllerSendUssdViewModel in the main content frame and adds
 * it to the back stack, so Back returns to the screen it was opened from.
 */
using Android.Runtime;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Localization;
using SmartHome.Core.ViewModels;
using SmartHome.Core.ViewModels.Controllers;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("smarthome.droid.fragments.ControllerSendUssdFragment")]
    internal class ControllerSendUssdFragment : BaseMyFragment<ControllerSendUssdViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_controller_send_ussd;
        /// <summary>
        /// The title is looked up by the key SendUssdString.
        /// </summary>
        protected override string ActionBarTitle => TextSource.GetText("SendUssdString");
    }
}
