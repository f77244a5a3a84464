/*
 * Supplies the screen for ObjectsViewModel. The base class receives a fixed FragmentId and a title
 * read from TextSource under "ObjectsString". No view setup is added on top of the base.
 */
using MvvmCross.Droid.Shared.Attributes;
using SmartHome.Core.ViewModels;
using SmartHome.Droid.Fragments;

namespace SmartHome.Droid.Fragments
{
    /// <summary>
    /// Uses the shared MainViewModel container MainContentLayoutId, so it replaces the current screen.
    /// </summary>
    [MvxFragment(typeof(MainViewModel), Resource.Id.MainContentLayoutId, true)]
    [global::Android.Runtime.Register("smarthome.droid.fragments.ObjectsFragment")]
    internal class ObjectsFragment : BaseMyFragment<ObjectsViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return 2130903147;
            }
        }

        protected override string ActionBarTitle
        {
            get
            {
                // The title is read from TextSource on each access of the property.
                return TextSource.GetText("ObjectsString");
            }
        }
    }
}
