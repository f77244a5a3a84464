// Stand-in for Android.Animation's value animator and the measuring members of Android.Views.View
// (MeasureSpec, Measure, the laid-out sizes). Nothing is laid out or painted: a view's size is the
// fixed size its layout parameters give (else 0), and an animator runs through its values on the
// next turn of the UI thread, as the frames of a real animation come after Start returns.
using System;
using System.Linq;
using Android.App;

namespace Android.Animation
{
    public abstract partial class Animator : Java.Lang.Object
    {
        public event EventHandler AnimationEnd;

        public virtual void Start()
        {
        }

        protected void OnAnimationEnd() => AnimationEnd?.Invoke(this, EventArgs.Empty);
    }

    public partial class ValueAnimator : Animator
    {
        private readonly int[] _values;

        private ValueAnimator(int[] values)
        {
            _values = values;
        }

        public static ValueAnimator OfInt(params int[] values) => new ValueAnimator(values);

        public event EventHandler<AnimatorUpdateEventArgs> Update;

        /// <summary>The value of the current frame (a Java.Lang.Integer for OfInt).</summary>
        public Java.Lang.Object AnimatedValue { get; private set; }

        /// <summary>Each value is one frame: the frames and the end follow on the UI thread.</summary>
        public override void Start()
        {
            AnimatedValue = _values.FirstOrDefault();
            Device.Post(() =>
            {
                foreach (var value in _values)
                {
                    AnimatedValue = value;
                    Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
                }
                OnAnimationEnd();
            });
        }

        public partial class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation)
            {
                Animation = animation;
            }

            public ValueAnimator Animation { get; }
        }
    }
}

namespace Android.Views
{
    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 1073741824,
        AtMost = -2147483648
    }

    public partial class View
    {
        /// <summary>The width the layout parameters fix, else 0 (nothing is laid out).</summary>
        public int Width => Math.Max(LayoutParameters?.Width ?? 0, 0);

        /// <summary>The height the layout parameters fix, else 0 (nothing is laid out).</summary>
        public int Height => Math.Max(LayoutParameters?.Height ?? 0, 0);

        /// <summary>Every view sits at the top of its parent.</summary>
        public int Bottom => Height;

        public int PaddingLeft => 0;

        public int PaddingRight => 0;

        public int MeasuredWidth { get; private set; }

        public int MeasuredHeight { get; private set; }

        /// <summary>An exact spec gives its size; otherwise the content measures 0, as nothing is drawn.</summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            MeasuredWidth = MeasureSpec.GetMode(widthMeasureSpec) == MeasureSpecMode.Exactly ? MeasureSpec.GetSize(widthMeasureSpec) : 0;
            MeasuredHeight = MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Exactly ? MeasureSpec.GetSize(heightMeasureSpec) : 0;
        }

        /// <summary>A size and a mode packed in one int: the mode in the top two bits.</summary>
        public static partial class MeasureSpec
        {
            private const int ModeMask = -1073741824;

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);

            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);

            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
        }
    }

    public partial class ViewGroup
    {
        /// <summary>The layout parameters a child added without any gets.</summary>
        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int BottomMargin { get; set; }
        }
    }
}
