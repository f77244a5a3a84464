using Android.Runtime;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Localization;
using SmartHome.Core.ViewModels;

namespace SmartHome.Droid.Fragments
{
    /// <summary>
    /// Presented in the main content frame and added to the back stack so Back cancels room
    /// creation.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("smarthome.droid.fragments.CreateRoomFragment")]
    internal class CreateRoomFragment : BaseMyFragment<CreateRoomViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_create_room;
        /// <summary>
        /// The title is looked up by localization key.
        /// </summary>
        protected override string ActionBarTitle => TextSource.GetText("CreateRoomString");
    }
}
