/*
 * Supplies the screen for LoginViewModel. It gives the base class a fixed FragmentId and an
 * action-bar title looked up under "LoginString". Its OnCreateView override only forwards to the
 * base and returns that view unchanged.
 */
using Android.OS;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using SmartHome.Core.ViewModels;
using SmartHome.Droid.Fragments;

namespace SmartHome.Droid.Fragments
{
    /// <summary>
    /// Shown in MainViewModel's container MainContentLayoutId like the other screens, so navigating here
    /// replaces the current fragment.
    /// </summary>
    [MvxFragment(typeof(MainViewModel), Resource.Id.MainContentLayoutId, true)]
    [global::Android.Runtime.Register("smarthome.droid.fragments.LoginFragment")]
    public class LoginFragment : BaseMyFragment<LoginViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return 2130903140;
            }
        }

        protected override string ActionBarTitle
        {
            get
            {
                return TextSource.GetText("LoginString");
            }
        }

        /// <summary>
        /// Behaviour here matches not overriding at all. Any extra setup for this screen's view
        /// belongs after the base call, once the view exists.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }
}
