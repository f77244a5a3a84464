/*
 * Shows the add-controller form for ControllerAddViewModel in the main content frame and adds it
 * to the back stack, so Back returns to the screen it was opened from.
 */
using Android.Runtime;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Localization;
using SmartHome.Core.ViewModels;
using SmartHome.Core.ViewModels.Controllers;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("smarthome.droid.fragments.ControllerAddFragment")]
    internal class ControllerAddFragment : BaseMyFragment<ControllerAddViewModel>
    {
        /// <summary>
        /// This layout resource is inflated as the fragment's view.
        /// </summary>
        protected override int FragmentId => Resource.Layout.fragment_add_controller;
        /// <summary>
        /// The title is looked up by the key AddControllerString.
        /// </summary>
        protected override string ActionBarTitle => TextSource.GetText("AddControllerString");
    }
}
