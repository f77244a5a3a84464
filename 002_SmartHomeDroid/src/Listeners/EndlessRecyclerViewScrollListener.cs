/*
 * Raises LoadMore when a RecyclerView is scrolled close to the end of its items, so more data can
 * be paged in. Each OnScrolled call reads the last visible position from whichever layout manager
 * was passed to the constructor and compares it with the item count. Three values carry over
 * between calls: the page number, the item count seen last and a loading flag. The flag stays set
 * after a request until the item count grows, so one request is raised per page. ResetState puts
 * this state back for a fresh list.
 */
using Android.Support.V7.Widget;
using System;

namespace SmartHome.Droid.Listeners
{
    class EndlessRecyclerViewScrollListener : RecyclerView.OnScrollListener
    {
        public class EndlessScrollResult
        {
            public EndlessScrollResult(int currentPage, int totalItemCount, RecyclerView view)
            {
                CurrentPage = currentPage;
                TotalItemsCount = totalItemCount;
                View = view;
            }

            public int CurrentPage { get; set; }
            public int TotalItemsCount { get; set; }
            public RecyclerView View { get; set; }
        }

        public event EventHandler<EndlessScrollResult> LoadMore;

        public EndlessRecyclerViewScrollListener(LinearLayoutManager layoutManager)
        {
            this.layoutManager = layoutManager;
        }

        /// <summary>
        /// The field initializer runs before this body, so the threshold becomes 5 rows' worth of
        /// items. With SpanCount 3 it is 15.
        /// </summary>
        public EndlessRecyclerViewScrollListener(GridLayoutManager layoutManager)
        {
            this.layoutManager = layoutManager;
            visibleThreshold = visibleThreshold * layoutManager.SpanCount;
        }

        public EndlessRecyclerViewScrollListener(StaggeredGridLayoutManager layoutManager)
        {
            this.layoutManager = layoutManager;
            visibleThreshold = visibleThreshold * layoutManager.SpanCount;
        }

        /// <summary>
        /// Returns the largest position from the array, which the staggered layout fills with one
        /// entry per span. The first element is taken as is, so negative entries still work, and an
        /// empty array gives 0. Example: [4, 7, 5] gives 7.
        /// </summary>
        public int GetLastVisibleItem(int[] lastVisibleItemPositions)
        {
            var maxSize = 0;
            for (var i = 0; i < lastVisibleItemPositions.Length; i++)
            {
                if (i == 0)
                {
                    maxSize = lastVisibleItemPositions[i];
                }
                else if (lastVisibleItemPositions[i] > maxSize)
                {
                    maxSize = lastVisibleItemPositions[i];
                }
            }

            return maxSize;
        }

        public override void OnScrolled(RecyclerView view, int dx, int dy)
        {
            int totalItemCount = layoutManager.ItemCount;
            int lastVisibleItemPosition = 0;

            if (layoutManager is StaggeredGridLayoutManager)
            {
                var staggeredGridLayoutManager = (StaggeredGridLayoutManager)layoutManager;

                var lastVisibleItemPositions = staggeredGridLayoutManager.FindLastVisibleItemPositions(null);

                lastVisibleItemPosition = GetLastVisibleItem(lastVisibleItemPositions);
            }
            else if (layoutManager is GridLayoutManager)
            {
                var gridLayoutManager = (GridLayoutManager)layoutManager;

                lastVisibleItemPosition = gridLayoutManager.FindLastVisibleItemPosition();
            }
            else if (layoutManager is LinearLayoutManager)
            {
                var linearLayoutManager = (LinearLayoutManager)layoutManager;

                lastVisibleItemPosition = linearLayoutManager.FindLastVisibleItemPosition();
            }

            // A smaller count means the list was replaced or cleared, so paging restarts at
            // startingPageIndex, which is never assigned here and so stays 0. An empty list keeps
            // loading set until items arrive.
            if (totalItemCount < previousTotalItemCount)
            {
                currentPage = startingPageIndex;
                previousTotalItemCount = totalItemCount;
                if (totalItemCount == 0)
                {
                    loading = true;
                }
            }

            // Growth while loading means the requested page arrived, so requests are allowed
            // again.
            if (loading && (totalItemCount > previousTotalItemCount))
            {
                loading = false;
                previousTotalItemCount = totalItemCount;
            }

            // Example: 20 items, threshold 5 and last visible position 16 give 16 + 5 = 21 > 20,
            // so page 1 is requested with 20 as the count.
            if (!loading && (lastVisibleItemPosition + visibleThreshold) > totalItemCount)
            {
                currentPage++;
                LoadMore?.Invoke(this, new EndlessScrollResult(currentPage, totalItemCount, view));
                loading = true;
            }
        }

        /// <summary>
        /// After this, the next scroll with any items clears loading because the count exceeds 0,
        /// so call it when the list is replaced.
        /// </summary>
        public void ResetState()
        {
            currentPage = startingPageIndex;
            previousTotalItemCount = 0;
            loading = true;
        }

        private int currentPage;
        private int previousTotalItemCount;
        private int startingPageIndex;
        private int visibleThreshold = 5;
        private bool loading = true;
        RecyclerView.LayoutManager layoutManager;
    }
}
