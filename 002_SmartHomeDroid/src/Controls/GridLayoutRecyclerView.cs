/*
 * A RecyclerView whose constructor for layout inflation sets a two-column vertical staggered grid,
 * so items in each column may differ in height.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using MvvmCross.Droid.Support.V7.RecyclerView;

namespace SmartHome.Droid.Controls
{
    class GridLayoutRecyclerView : MvxRecyclerView
    {
        public GridLayoutRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        private void Initialize()
        {
            var staggeredGridLayoutManager = new StaggeredGridLayoutManager(2, StaggeredGridLayoutManager.Vertical);
            SetLayoutManager(staggeredGridLayoutManager);
        }
    }
}
