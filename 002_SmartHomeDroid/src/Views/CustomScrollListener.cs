/*
 * Hides the floating action button while a RecyclerView scrolls down and shows it again when
 * scrolling up or stopping, based on each scroll delta.
 */
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;

namespace SmartHome.Droid.Views
{
    public class CustomScrollListener : RecyclerView.OnScrollListener
    {
        private readonly FloatingActionButton _fab;

		public CustomScrollListener(FloatingActionButton fab)
		{
			_fab = fab;
		}

		public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
		{
			base.OnScrolled(recyclerView, dx, dy);

			// Positive dy means the content moved up, i.e. the user scrolled down; zero and
			// negative values show the button.
			if (dy > 0)
			{
				_fab.Hide();
			}
			else
			{
				_fab.Show();
			}
		}
    }
}
