/*
 * Shows controller details for ControllerInfoViewModel in the main content frame, pushed onto the
 * back stack, and leaves the action bar title blank.
 */
using Android.OS;
using Android.Runtime;
using MvvmCross.Droid.Views.Attributes;
using SmartHome.Core.ViewModels;
using SmartHome.Core.ViewModels.Controllers;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("smarthome.droid.fragments.ControllerInfoFragment")]
    internal class ControllerInfoFragment : BaseMyFragment<ControllerInfoViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_controller_info;
        /// <summary>
        /// An empty string gives no title text, unlike the sibling screens, which use localized
        /// keys.
        /// </summary>
        protected override string ActionBarTitle => string.Empty;
    }
}
