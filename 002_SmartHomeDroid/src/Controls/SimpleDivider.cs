/*
 * A RecyclerView decoration that draws the line_divider drawable below every visible child, inset
 * by a fixed horizontal margin on each side.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Views;

namespace SmartHome.Droid.Controls
{
    public class SimpleDivider : RecyclerView.ItemDecoration
    {
        private Drawable _divider;
        private int _margin;

        public SimpleDivider(Context context, int margin)
        {
            _divider = ContextCompat.GetDrawable(context, Resource.Drawable.line_divider);
            _margin = margin;
        }

        /// <summary>
        /// Drawing happens after the children are drawn, so each line appears on top of them.
        /// </summary>
        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            var left = parent.PaddingLeft + _margin;
            // Example: width 1080, no padding and margin 16 give left 16 and right 1064.
            var right = parent.Width - (parent.PaddingRight + _margin);

            var childCount = parent.ChildCount;
            for (var i = 0; i < childCount; i++)
            {
                View child = parent.GetChildAt(i);

                var @params = (RecyclerView.LayoutParams) child.LayoutParameters;

                // The line starts just below the child's bottom margin and is as tall as the
                // drawable's intrinsic height.
                var top = child.Bottom + @params.BottomMargin;
                var bottom = top + _divider.IntrinsicHeight;

                _divider.SetBounds(left, top, right, bottom);
                _divider.Draw(c);
            }
        }
    }
}
