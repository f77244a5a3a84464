using Android.OS;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Localization;

namespace SmartHome.Droid.Fragments
{
    /// <summary>
    /// A screen of the other app: shows its layout bound to its view model, and its title in the
    /// activity's title while it is shown.
    /// </summary>
    public abstract class BaseMyFragment<T> : MvxFragment<T> where T : class, IMvxViewModel
    {
        /// <summary>The layout the screen shows.</summary>
        protected abstract int FragmentId { get; }

        protected abstract string ActionBarTitle { get; }

        /// <summary>Texts of the view model's type.</summary>
        protected IMvxLanguageBinder TextSource => new MvxLanguageBinder(string.Empty, typeof(T).Name);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(FragmentId, null);
        }

        public override void OnResume()
        {
            base.OnResume();
            if (Activity != null)
                Activity.Title = ActionBarTitle;
        }
    }
}
