// Stand-in for the list parts around the support library's RecyclerView that the app's lists use:
// the recycler's layout parameters, Android.Views.Animations' decelerate interpolator, the
// RecyclerViewAnimators slide-in-up item animator, the design library's floating action button,
// and the support library's ContextCompat.GetDrawable with Android.Graphics.Drawables' Drawable.
// Nothing is painted or animated: a drawable has no size and draws nothing.
using System;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public partial class RecyclerView
    {
        /// <summary>The rows of a recycler view carry the recycler's own layout parameters.</summary>
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

        public new partial class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }
}

namespace Android.Views.Animations
{
    public interface IInterpolator
    {
    }

    public partial class DecelerateInterpolator : Java.Lang.Object, IInterpolator
    {
    }
}

namespace RecyclerViewAnimators.Animators
{
    public partial class SlideInUpAnimator : Android.Support.V7.Widget.RecyclerView.ItemAnimator
    {
        public SlideInUpAnimator(Android.Views.Animations.IInterpolator interpolator)
        {
        }
    }
}

namespace Android.Support.Design.Widget
{
    /// <summary>The round action button: Hide and Show take it off and put it back on the screen.</summary>
    public partial class FloatingActionButton : Android.Widget.ImageView
    {
        public FloatingActionButton(Context context) : base(context)
        {
        }

        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void Hide() => Visibility = ViewStates.Gone;

        public void Show() => Visibility = ViewStates.Visible;
    }
}

namespace Android.Support.V4.Content
{
    public static partial class ContextCompat
    {
        /// <summary>The app's drawable with this id; an id the app does not have is not found.</summary>
        public static Graphics.Drawables.Drawable GetDrawable(Context context, int id)
        {
            if (Device.ResourceName("Drawable", id) == null)
                throw new Android.Content.Res.Resources.NotFoundException(string.Format("Resource drawable 0x{0:x8} not found", id));
            return new Graphics.Drawables.Drawable();
        }
    }
}

namespace Android.Graphics.Drawables
{
    public partial class Drawable : Java.Lang.Object
    {
        public int IntrinsicHeight => 0;

        public void SetBounds(int left, int top, int right, int bottom)
        {
        }

        public void Draw(Canvas canvas)
        {
        }
    }
}
