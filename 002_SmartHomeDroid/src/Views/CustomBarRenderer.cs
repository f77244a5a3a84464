/*
 * Draws each bar of a bar series as a rectangle filled with a vertical gradient. When the data
 * point is selected, it switches to the second pair of colours. All four colour properties have to
 * be assigned after construction and before drawing, as BuildRenderer in UsageHistoryView does.
 */
using Android.Graphics;
using Com.Telerik.Android.Common.Math;
using Com.Telerik.Android.Common.Util;
using Com.Telerik.Widget.Chart.Engine.DataPoints;
using Com.Telerik.Widget.Chart.Engine.ElementTree;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart.Axes;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart.Series.Categorical;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart.Series.Pointrenderers;

namespace SmartHome.Droid.Views
{
    public class CustomBarRenderer : BarPointRenderer
    {
        public Color TopColor { get; set; }
        public Color BottomColor { get; set; }
        public Color SelectedTopColor { get; set; }
        public Color SelectedBottomColor { get; set; }

        public CustomBarRenderer(BarSeries series)
            : base(series)
        {

        }

        protected override void RenderPointCore(Canvas canvas, DataPoint point)
        {
            RadRect layoutSlot = point.LayoutSlot;

            // Empty slots are skipped, so no paint or shader is created for a bar with zero height
            // or width.
            if(layoutSlot.Height == 0d || layoutSlot.Width == 0d)
            {
                return;
            }

            RectF rect = Util.ConvertToRectF(layoutSlot);
            Paint fill = new Paint();

            if(point.IsSelected)
            {
                // The gradient runs from the top of the canvas to its bottom, not across the bar.
                // A pixel's colour therefore depends on its y position in the canvas, so bars of
                // different heights share one gradient, and Clamp holds the end colours outside
                // that range.
                fill.SetShader(new LinearGradient(0, 0, 0, canvas.Height, SelectedTopColor, SelectedBottomColor, Shader.TileMode.Clamp));
            }
            else
            {
                fill.SetShader(new LinearGradient(0, 0, 0, canvas.Height, TopColor, BottomColor, Shader.TileMode.Clamp));
            }

            canvas.DrawRect(rect, fill);
        }
    }
}
