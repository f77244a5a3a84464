/*
 * Pages AbsListView-based lists. Each OnScroll call tracks the item count and page, and when the
 * visible range comes within visibleThreshold of the end it calls the abstract onLoadMore. The
 * return value of onLoadMore becomes the loading flag. Returning true waits for the count to grow
 * before the next call, and returning false allows another call on the next scroll near the end.
 */
using Android.Runtime;
using Android.Widget;
using System;

namespace SmartHome.Droid.Listeners
{
    abstract class EndlessScrollListener : Java.Lang.Object, AbsListView.IOnScrollListener
    {
        private int currentPage;
        private int previousTotalItemCount;
        private int startingPageIndex;
        private int visibleThreshold = 5;
        private bool loading = true;

        public EndlessScrollListener()
        {
        }

        public EndlessScrollListener(int visibleThreshold)
        {
            this.visibleThreshold = visibleThreshold;
        }

        public EndlessScrollListener(int visibleThreshold, int startPage)
        {
            this.visibleThreshold = visibleThreshold;
            this.startingPageIndex = startPage;
            this.currentPage = startPage;
        }
        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            if (totalItemCount < previousTotalItemCount)
            {
                currentPage = startingPageIndex;
                previousTotalItemCount = totalItemCount;
                if (totalItemCount == 0) { loading = true; }
            }

            // The page advances when growth is seen, not when a load is asked for. With startPage
            // 0, the first growth makes it 1 and the next request passes 2.
            if (loading && (totalItemCount > previousTotalItemCount))
            {
                loading = false;
                previousTotalItemCount = totalItemCount;
                currentPage++;
            }

            // Example: first visible 10, 6 visible, threshold 5 and total 20 give 21 >= 20, which
            // triggers a request.
            if (!loading && (firstVisibleItem + visibleItemCount + visibleThreshold) >= totalItemCount)
            {
                loading = onLoadMore(currentPage + 1, totalItemCount);
            }
        }

        public void OnScrollStateChanged(AbsListView view, [GeneratedEnum] ScrollState scrollState)
        {
            
        }

        public abstract bool onLoadMore(int page, int totalItemsCount);
    }
}
