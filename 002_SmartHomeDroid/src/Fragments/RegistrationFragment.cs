/*
 * Pairs UserRegistrationViewModel with a fixed FragmentId and an action-bar title read from
 * TextSource under "RegistrationString". All view creation is left to the base class.
 */
using MvvmCross.Droid.Shared.Attributes;
using SmartHome.Core.ViewModels;
using SmartHome.Droid.Fragments;

namespace SmartHome.Droid.Fragments
{
    /// <summary>
    /// Placed in the MainViewModel container MainContentLayoutId, replacing whatever screen is showing
    /// there.
    /// </summary>
    [MvxFragment(typeof(MainViewModel), Resource.Id.MainContentLayoutId, true)]
    [global::Android.Runtime.Register("smarthome.droid.fragments.RegistrationFragment")]
    public class RegistrationFragment : BaseMyFragment<UserRegistrationViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return 2130903151;
            }
        }

        protected override string ActionBarTitle
        {
            get
            {
                // TextSource is queried on every read, so the title reflects whatever text it
                // returns at that moment.
                return TextSource.GetText("RegistrationString");
            }
        }
    }
}
