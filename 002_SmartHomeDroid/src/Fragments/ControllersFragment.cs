/*
 * Shows the controllers list for ControllersViewModel in the main content frame, pushed onto the
 * back stack. After the base class builds the view, it finds the rv_controllers recycler and keeps
 * a reference to it.
 */
using Android.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Localization;
using SmartHome.Core.ViewModels;
using SmartHome.Core.ViewModels.Controllers;
using SmartHome.Droid.Controls;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [global::Android.Runtime.Register("ControllersFragment")]
    public class ControllersFragment : BaseMyFragment<ControllersViewModel>
    {
        /// <summary>
        /// It is set in OnCreateView and holds the PopupMenuRecyclerView from the layout.
        /// </summary>
        private MvxRecyclerView controllersRecyclerView;
        protected override int FragmentId => Resource.Layout.fragment_controllers;
        protected override string ActionBarTitle => TextSource.GetText("ControllersString");
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // The base call must run first, because the lookup below searches the view it returns.
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The found PopupMenuRecyclerView is stored in an MvxRecyclerView field, so the type
            // must derive from it. If the layout lacks rv_controllers, the field is null.
            controllersRecyclerView = view.FindViewById<PopupMenuRecyclerView>(Resource.Id.rv_controllers);

            return view;
        }
    }
}
