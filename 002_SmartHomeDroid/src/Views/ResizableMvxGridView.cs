/*
 * Bindable grid view that measures to the full height of its rows instead of a clipped, scrolling
 * height.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;

namespace SmartHome.Droid.Views
{
    public class ResizableMvxGridView : MvxGridView
	{
		public ResizableMvxGridView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public ResizableMvxGridView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs, adapter)
		{
		}

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // An AT_MOST spec with the largest size a measure spec can encode lets the grid report
            // the total height of every row.
            int heightSpec = MeasureSpec.MakeMeasureSpec(View.MeasuredSizeMask, MeasureSpecMode.AtMost);
            base.OnMeasure(widthMeasureSpec, heightSpec);
            // Storing the measured height in the layout params makes the parent's later layout
            // passes use that full height.
            LayoutParameters.Height = MeasuredHeight;
        }
    }
}
