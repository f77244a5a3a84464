/*
 * Supplies the screen for DeviceInfoViewModel. It gives the base class a fixed FragmentId and an
 * action-bar title read from TextSource. Once the base has built the view, it arranges the
 * rvDeviceInfo list as a two-column staggered grid.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using MvvmCross.Droid.Shared.Attributes;
using MvvmCross.Droid.Support.V7.RecyclerView;
using SmartHome.Core.ViewModels;
using SmartHome.Droid.Fragments;

namespace SmartHome.Droid.Fragments
{
    /// <summary>
    /// Shares host container MainContentLayoutId with the other MainViewModel fragments, so showing it swaps
    /// out the current screen.
    /// </summary>
    [MvxFragment(typeof(MainViewModel), Resource.Id.MainContentLayoutId, true)]
    [global::Android.Runtime.Register("smarthome.droid.fragments.DeviceInfoFragment")]
    internal class DeviceInfoFragment : BaseMyFragment<DeviceInfoViewModel>
    {
        protected override int FragmentId
        {
            get
            {
                return 2130903131;
            }
        }

        protected override string ActionBarTitle
        {
            get
            {
                // The title is looked up again on every read of this property, not cached in the
                // fragment.
                return TextSource.GetText("DeviceInfoString");
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base call must run first, because it produces the view that is searched for the
            // list below.
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            // The inflated view must contain an MvxRecyclerView with id rvDeviceInfo; if it does
            // not, FindViewById returns null and SetLayoutManager throws.
            MvxRecyclerView _recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.rvDeviceInfo);
            // Two spans in vertical orientation place items in two columns that scroll downward.
            // Each item keeps its own height, so the two columns can end at different heights.
            StaggeredGridLayoutManager staggeredGridLayoutManager = new StaggeredGridLayoutManager(2, StaggeredGridLayoutManager.Vertical);
            _recyclerView.SetLayoutManager(staggeredGridLayoutManager);
            return view;
        }
    }
}
