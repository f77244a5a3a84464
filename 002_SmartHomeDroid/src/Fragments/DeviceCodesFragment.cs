/*
 * Shows device codes for DeviceCodesViewModel in the main content frame, pushed onto the back
 * stack. After the base class builds the view, it gives the rvMainRuCodes list a two-column
 * staggered grid layout.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Localization;
using SmartHome.Core.ViewModels;

namespace SmartHome.Droid.Fragments
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    [Register("smarthome.droid.fragments.DeviceCodesFragment")]
    internal class DeviceCodesFragment : BaseMyFragment<DeviceCodesViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_device_codes;
        protected override string ActionBarTitle => TextSource.GetText("DeviceInfoString");

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The list is looked up in the view that the base call returned.
            var codesList = view.FindViewById<MvxRecyclerView>(Resource.Id.rvMainRuCodes);

            // If the layout has no rvMainRuCodes, no layout manager is set and the view is
            // returned unchanged.
            if (codesList != null)
            {
                // A span count of 2 with Vertical orientation gives two columns that scroll
                // vertically. Each column stacks its items independently, so items of different
                // heights do not leave gaps.
                var layoutManager = new StaggeredGridLayoutManager(2, StaggeredGridLayoutManager.Vertical);
                codesList.SetLayoutManager(layoutManager);
            }

            return view;
        }
    }
}
