/*
 * Builds the tooltip content for a tapped bar. It takes the category of the first target, asks the
 * horizontal axis for every data point in that category, and stacks one text view per point
 * vertically. Each text shows the point's value through the adapter's ValueToStringConverter,
 * using the adapter's background and category text colours.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Com.Telerik.Android.Common;
using Com.Telerik.Widget.Chart.Engine.DataPoints;
using Com.Telerik.Widget.Chart.Visualization.Behaviors;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart.Axes;
using Java.Util;
using System;

namespace SmartHome.Droid.Views
{
    class CustomTooltipAdapter : ChartTooltipContentAdapter
    {
        private CategoricalAxis axis;

        public CustomTooltipAdapter(Context context, CategoricalAxis axis) : base(context)
        {
            this.axis = axis;
        }

        public override View GetView(Java.Lang.Object[] targets)
        {
            // Only the first target decides which category the tooltip lists.
            var category = (targets[0] as CategoricalDataPoint).Category;
            var categoryDataPoints = axis.GetDataPointsForValue(category);
            var container = new LinearLayout(Context);

            container.Orientation = Orientation.Vertical;

            foreach (CategoricalDataPoint point in categoryDataPoints)
            {
                container.AddView(createViewForPoint(point));
            }

            return container;
        }

        private View createViewForPoint(CategoricalDataPoint point)
        {
            TextView view = new TextView(Context);

            view.SetBackgroundColor(new Android.Graphics.Color(BackgroundColor));
            view.SetTextColor(new Android.Graphics.Color(CategoryTextColor));
            view.SetPadding(10, 10, 10, 10);
            // ValueToStringConverter must be set before any tooltip is shown. UsageHistoryView
            // assigns one that turns 3.4 into "3.40 kWh" for the unit "kWh".
            string valueString = (string)ValueToStringConverter.Apply(point.Value);
            view.SetText(valueString, TextView.BufferType.Normal);
            return view;
        }
    }
}
