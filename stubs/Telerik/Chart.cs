// Stand-in for Telerik's Android chart (Com.Telerik.Widget.Chart.*, Palettes, Primitives.Legend):
// the chart keeps the series, data, bindings, axes, converters, palette and behaviours the app
// gives it. Nothing is painted: when the screen is shown the chart lists, one line each, every
// series with its points (category=value, read from the data through the series' bindings) and
// every axis with its labels (made by the axis' label converter or format).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Views;
using Com.Telerik.Android.Common;
using Com.Telerik.Android.Common.Math;
using Com.Telerik.Widget.Chart.Engine.Axes;
using Com.Telerik.Widget.Chart.Engine.Axes.Common;
using Com.Telerik.Widget.Chart.Engine.Databinding;
using Com.Telerik.Widget.Chart.Engine.DataPoints;
using Com.Telerik.Widget.Chart.Engine.Series;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart.Axes;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart.Series.Categorical;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart.Series.Pointrenderers;
using Com.Telerik.Widget.Chart.Visualization.Common;
using Com.Telerik.Widget.Palettes;
using Com.Telerik.Widget.Primitives.Legend;

namespace Com.Telerik.Widget.Chart.Engine.Databinding
{
    /// <summary>Reads one value (a category or a value) of a data item.</summary>
    public abstract partial class DataPointBinding : Java.Lang.Object
    {
        public abstract Java.Lang.Object GetValue(Java.Lang.Object p0);
    }
}

namespace Com.Telerik.Widget.Chart.Engine.DataPoints
{
    public partial class DataPoint : Java.Lang.Object
    {
        /// <summary>Where the point is drawn: nothing is laid out, so an empty slot.</summary>
        public RadRect LayoutSlot { get; } = new RadRect(0, 0, 0, 0);
        public bool IsSelected { get; set; }
        public Java.Lang.Object DataItem { get; internal set; }
    }

    public partial class CategoricalDataPoint : DataPoint
    {
        public Java.Lang.Object Category { get; internal set; }
        public new double Value { get; internal set; }
    }
}

namespace Com.Telerik.Widget.Chart.Engine.ElementTree
{
    public abstract partial class ChartNode : Java.Lang.Object
    {
    }
}

namespace Com.Telerik.Widget.Chart.Engine.Series
{
    /// <summary>The points of a series as its bindings read them from its data.</summary>
    public partial class ChartSeriesModel : ElementTree.ChartNode
    {
        private readonly List<CategoricalDataPoint> _points;

        internal ChartSeriesModel(List<CategoricalDataPoint> points)
        {
            _points = points;
        }

        /// <summary>A Java collection of the points.</summary>
        public Java.Lang.Object DataPoints()
        {
            var list = new Java.Util.ArrayList(_points.Count);
            foreach (var point in _points)
                list.Add(point);
            return list;
        }

        internal IReadOnlyList<CategoricalDataPoint> Points => _points;
    }
}

namespace Com.Telerik.Widget.Chart.Engine.Axes
{
    /// <summary>A major tick of a numerical axis, handed to its label converter.</summary>
    public partial class MajorTickModel : Java.Lang.Object
    {
        private readonly double _value;

        internal MajorTickModel(double value)
        {
            _value = value;
        }

        public new double Value() => _value;
    }

    public enum AxisLabelLayoutMode
    {
        Outer = 0
    }
}

namespace Com.Telerik.Widget.Chart.Engine.Axes.Common
{
    public enum AxisLabelFitMode
    {
        MultiLine = 1
    }

    public enum AxisLastLabelVisibility
    {
        Visible = 0,
        Hidden = 1
    }

    public enum AxisHorizontalLocation
    {
        Right = 1
    }
}

namespace Com.Telerik.Widget.Chart.Visualization.Common
{
    public abstract partial class ChartSeries : Java.Lang.Object
    {
        public string LegendTitle { get; set; }
    }
}

namespace Com.Telerik.Widget.Chart.Visualization.CartesianChart
{
    /// <summary>A chart with a horizontal and a vertical axis; see the file comment.</summary>
    public partial class RadCartesianChartView : ViewGroup, ILegendInfoProvider
    {
        private CartesianAxis _horizontalAxis;
        private CartesianAxis _verticalAxis;

        public RadCartesianChartView(Context context) : base(context)
        {
        }

        public ObservableCollection Series { get; } = new ObservableCollection();
        public ObservableCollection Behaviors { get; } = new ObservableCollection();
        /// <summary>
        /// The grid, palette, zoom and pan offset are only stored in this stub and the screen
        /// listing does not use them, while the library draws and scales the chart with them.
        /// </summary>
        public CartesianChartGrid Grid { get; set; }
        public ChartPalette Palette { get; set; } = new ChartPalette();
        public RadSize Zoom { get; set; } = new RadSize(1, 1);
        public RadPoint PanOffset { get; set; } = new RadPoint(0, 0);
        public double ZoomWidth => Zoom.Width;

        public CartesianAxis HorizontalAxis
        {
            get { return _horizontalAxis; }
            set { _horizontalAxis = Attach(value); }
        }

        public CartesianAxis VerticalAxis
        {
            get { return _verticalAxis; }
            set { _verticalAxis = Attach(value); }
        }

        private CartesianAxis Attach(CartesianAxis axis)
        {
            if (axis != null)
                axis.Chart = this;
            return axis;
        }

        public void SetZoom(double width, double height) => Zoom = new RadSize(width, height);

        public void SetPanOffset(double x, double y) => PanOffset = new RadPoint(x, y);

        public ObservableCollection LegendInfos
        {
            get
            {
                var infos = new ObservableCollection();
                // These legend items carry only the series' title, unlike the library's, which
                // also carry the colours drawn beside each title.
                foreach (var series in Series.OfType<ChartSeries>().Where(s => !string.IsNullOrEmpty(s.LegendTitle)))
                    infos.Add(new LegendItem { Title = series.LegendTitle });
                return infos;
            }
        }

        internal IEnumerable<CategoricalSeries> CategoricalSeries => Series.OfType<CategoricalSeries>();

        /// <summary>The category as the horizontal axis writes it (a date axis formats dates).</summary>
        internal string CategoryText(Java.Lang.Object category) => (_horizontalAxis as CategoricalAxis)?.Text(category) ?? category?.ToString();

        /// <summary>Drawing the chart: one line per series and per axis.</summary>
        protected override string Describe()
        {
            RemoveAllViews();
            foreach (var series in CategoricalSeries)
                AddView(new Text.Series(Context, series.Describe(this)));
            if (_horizontalAxis != null)
                AddView(new Text.Axis(Context, "horizontal: " + string.Join(" | ", _horizontalAxis.Labels())));
            if (_verticalAxis != null)
                AddView(new Text.Axis(Context, "vertical: " + string.Join(" | ", _verticalAxis.Labels())));
            return null;
        }
    }

    public partial class CartesianChartGrid : Java.Lang.Object
    {
        public int MajorYLinesRenderMode { get; set; }
        public int MajorLinesVisibility { get; set; }
        public int StripLinesVisibility { get; set; }
    }

    public static partial class LineRenderMode
    {
        public const int First = 1;
        public const int Inner = 2;
        public const int Last = 4;
        public const int All = 7;
    }

    public static partial class GridLineVisibility
    {
        public const int None = 0;
        public const int X = 1;
        public const int Y = 2;
        public const int Xy = 3;
    }
}

namespace Com.Telerik.Widget.Chart.Visualization.CartesianChart.Axes
{
    public abstract partial class CartesianAxis : Java.Lang.Object
    {
        public IFunction LabelValueToStringConverter { get; set; }
        public string LabelFormat { get; set; }
        public AxisLabelFitMode LabelFitMode { get; set; }
        public AxisLastLabelVisibility LastLabelVisibility { get; set; }
        public AxisHorizontalLocation HorizontalLocation { get; set; }
        public AxisLabelLayoutMode LabelLayoutMode { get; set; }

        internal RadCartesianChartView Chart { get; set; }

        /// <summary>The labels the axis shows, in order.</summary>
        internal abstract IEnumerable<string> Labels();
    }

    /// <summary>One label per category of the chart's points, in the order they first come.</summary>
    public partial class CategoricalAxis : CartesianAxis
    {
        public int MajorTickInterval { get; set; } = 1;

        /// <summary>The points of every series in the category.</summary>
        public IEnumerable<CategoricalDataPoint> GetDataPointsForValue(Java.Lang.Object value) =>
            Chart.CategoricalSeries.SelectMany(s => s.Model().Points).Where(p => p.Category?.ToString() == value?.ToString()).ToList();

        internal virtual string Text(Java.Lang.Object category) =>
            LabelValueToStringConverter != null ? LabelValueToStringConverter.Apply(category)?.ToString() : category?.ToString();

        internal override IEnumerable<string> Labels()
        {
            var categories = Chart.CategoricalSeries.SelectMany(s => s.Model().Points).Select(p => Text(p.Category)).Distinct().ToList();
            if (LastLabelVisibility == AxisLastLabelVisibility.Hidden && categories.Count > 0)
                categories.RemoveAt(categories.Count - 1);
            return categories.Where((c, i) => i % Math.Max(1, MajorTickInterval) == 0);
        }
    }

    /// <summary>A categorical axis of dates: the categories are calendars, written with DateTimeFormat.</summary>
    public partial class DateTimeCategoricalAxis : CategoricalAxis
    {
        public Java.Text.DateFormat DateTimeFormat { get; set; }

        internal override string Text(Java.Lang.Object category) =>
            category is Java.Util.Calendar calendar && DateTimeFormat != null ? DateTimeFormat.Format(calendar.Time) : base.Text(category);
    }

    /// <summary>Ticks at round steps between the minimum and the maximum (given, else from the data).</summary>
    public partial class LinearAxis : CartesianAxis
    {
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public int DesiredTickCount { get; set; }

        internal override IEnumerable<string> Labels() => Ticks().Select(Label);

        private IEnumerable<double> Ticks()
        {
            var values = Chart.CategoricalSeries.SelectMany(s => s.Model().Points).Select(p => p.Value).ToList();
            var min = double.IsNaN(Minimum) ? (values.Count > 0 ? Math.Min(0, values.Min()) : 0) : Minimum;
            var max = double.IsNaN(Maximum) ? (values.Count > 0 ? values.Max() : 1) : Maximum;
            if (max <= min)
                max = min + 1;
            var raw = (max - min) / Math.Max(1, (DesiredTickCount > 1 ? DesiredTickCount : 8) - 1);
            var magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            var step = new[] { 1, 2, 5, 10 }.Select(n => n * magnitude).First(s => s >= raw * 0.999);
            for (var i = Math.Ceiling(min / step - 1e-9); i * step <= max + step * 1e-9; i++)
                yield return Math.Round(i * step, 10) + 0.0;
        }

        private string Label(double tick)
        {
            if (LabelValueToStringConverter != null)
                return LabelValueToStringConverter.Apply(new MajorTickModel(tick))?.ToString();
            if (LabelFormat != null)
                return Regex.Replace(LabelFormat, @"%(\.(\d+))?([fd])", m => m.Groups[3].Value == "d"
                    ? ((long)tick).ToString(CultureInfo.CurrentCulture)
                    : tick.ToString("F" + (m.Groups[2].Success ? m.Groups[2].Value : "6"), CultureInfo.CurrentCulture));
            return tick.ToString("0.##", CultureInfo.CurrentCulture);
        }
    }
}

namespace Com.Telerik.Widget.Chart.Visualization.CartesianChart.Series.Categorical
{
    /// <summary>A series of points read from its data through its category and value bindings.</summary>
    public abstract partial class CategoricalSeries : ChartSeries
    {
        public DataPointBinding CategoryBinding { get; set; }
        public DataPointBinding ValueBinding { get; set; }
        public Java.Lang.IIterable Data { get; set; }

        public ChartSeriesModel Model()
        {
            var points = new List<CategoricalDataPoint>();
            if (Data is IEnumerable<Java.Lang.Object> items && CategoryBinding != null && ValueBinding != null)
                foreach (var item in items)
                    points.Add(new CategoricalDataPoint
                    {
                        DataItem = item,
                        Category = CategoryBinding.GetValue(item),
                        Value = (double)ValueBinding.GetValue(item)
                    });
            return new ChartSeriesModel(points);
        }

        /// <summary>"kind "legend": category=value; ..."</summary>
        internal string Describe(CartesianChart.RadCartesianChartView chart)
        {
            var kind = GetType().Name.Replace("Series", "").ToLowerInvariant();
            var points = Model().Points.Select(p => chart.CategoryText(p.Category) + "=" + p.Value.ToString("0.####", CultureInfo.CurrentCulture));
            return kind + (string.IsNullOrEmpty(LegendTitle) ? "" : " \"" + LegendTitle + "\"") + ": " + string.Join("; ", points);
        }
    }

    public partial class LineSeries : CategoricalSeries
    {
        public int StrokeColor { get; set; }
        public float StrokeThickness { get; set; }
        public DataPointIndicatorRenderer DataPointIndicatorRenderer { get; set; }
    }

    public partial class SplineSeries : LineSeries
    {
    }

    public partial class BarSeries : CategoricalSeries
    {
        public BarPointRenderer DataPointRenderer { get; set; }
    }

    public abstract partial class DataPointIndicatorRenderer : Java.Lang.Object
    {
    }

    public partial class SphericalDataPointIndicatorRenderer : DataPointIndicatorRenderer
    {
        /// <summary>
        /// The series is ignored in this stub, while the library's renderer draws that series'
        /// point indicators.
        /// </summary>
        public SphericalDataPointIndicatorRenderer(LineSeries series)
        {
        }

        public float PointIndicatorStrokeWidth { get; set; }
        public int PointIndicatorStrokeColor { get; set; }
        public int PointIndicatorColor { get; set; }
    }
}

namespace Com.Telerik.Widget.Chart.Visualization.CartesianChart.Series.Pointrenderers
{
    /// <summary>Draws the bars of a bar series; nothing is drawn here.</summary>
    public partial class BarPointRenderer : Java.Lang.Object
    {
        public BarPointRenderer(BarSeries series)
        {
        }

        /// <summary>
        /// Empty in this stub, where the library's renderer draws the point's bar on the canvas.
        /// </summary>
        protected virtual void RenderPointCore(global::Android.Graphics.Canvas canvas, DataPoint point)
        {
        }
    }
}

namespace Com.Telerik.Widget.Chart.Visualization.Behaviors
{
    public abstract partial class ChartBehavior : Java.Lang.Object
    {
    }

    public enum ChartSelectionMode
    {
        None = 0,
        Single = 1
    }

    public static partial class ChartPanZoomMode
    {
        public const int None = 0;
        public const int Horizontal = 1;
        public const int Vertical = 2;
        public const int Both = 3;
    }

    /// <summary>Opens a tooltip on a point; its content comes from the content adapter.</summary>
    public partial class ChartTooltipBehavior : ChartBehavior
    {
        public ChartTooltipBehavior(Context context)
        {
            PopupPresenter = new ChartPopupPresenter { ContentAdapter = new ChartTooltipContentAdapter(context) };
        }

        public int BackgroundColor { get; set; }
        public int CategoryTextColor { get; set; }
        public int ValueTextColor { get; set; }
        public ChartPopupPresenter PopupPresenter { get; }

        public event EventHandler<TooltipContextNeededEventArgs> TooltipContextNeeded;

        public ChartTooltipContentAdapter ContentAdapter() => PopupPresenter.ContentAdapter;

        /// <summary>The tooltip asks what it is about; nothing is shown on the device.</summary>
        public void Open(DataPoint point)
        {
            TooltipContextNeeded?.Invoke(this, new TooltipContextNeededEventArgs(new TooltipContextNeeded(point)));
        }

        public partial class TooltipContextNeededEventArgs : EventArgs
        {
            public TooltipContextNeededEventArgs(TooltipContextNeeded p0)
            {
                P0 = p0;
            }

            public TooltipContextNeeded P0 { get; }
        }
    }

    public partial class ChartPopupPresenter : Java.Lang.Object
    {
        public ChartTooltipContentAdapter ContentAdapter { get; set; }
    }

    /// <summary>What a tooltip about to open is about: the point closest to the touch.</summary>
    public partial class TooltipContextNeeded : Java.Lang.Object
    {
        internal TooltipContextNeeded(DataPoint point)
        {
            DefaultContext = new ChartDataContext { ClosestDataPoint = new DataPointInfo { DataPoint = point } };
        }

        public ChartDataContext DefaultContext { get; }
    }

    public partial class ChartDataContext : Java.Lang.Object
    {
        public DataPointInfo ClosestDataPoint { get; internal set; }
    }

    public partial class DataPointInfo : Java.Lang.Object
    {
        public DataPoint DataPoint { get; internal set; }
    }

    /// <summary>Makes the view a tooltip shows; the app's adapters make their own.</summary>
    public partial class ChartTooltipContentAdapter : Java.Lang.Object
    {
        public ChartTooltipContentAdapter(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public int BackgroundColor { get; set; }
        public int CategoryTextColor { get; set; }
        public int ValueTextColor { get; set; }
        public IFunction ValueToStringConverter { get; set; }
        public IFunction CategoryToStringConverter { get; set; }

        /// <summary>
        /// Gives null in this stub, where the library's adapter builds the view the tooltip shows.
        /// </summary>
        public virtual View GetView(Java.Lang.Object[] targets) => null;
    }

    public partial class ChartSelectionBehavior : ChartBehavior
    {
        public ChartSelectionMode DataPointsSelectionMode { get; set; }
        public ChartSelectionMode SeriesSelectionMode { get; set; }

        /// <summary>The user selects points by touch, which the device does not offer.</summary>
        public event EventHandler<SelectionChangeEventArgs> SelectionChange
        {
            // Handlers are dropped in this stub, so none is ever called, unlike the library, which
            // calls them when the selection changes.
            add { }
            remove { }
        }

        public partial class SelectionChangeEventArgs : EventArgs
        {
        }
    }

    public partial class ChartPanAndZoomBehavior : ChartBehavior
    {
        public int PanMode { get; set; }
        public int ZoomMode { get; set; }
        public bool HandleDoubleTap { get; set; }
    }
}

namespace Com.Telerik.Widget.Palettes
{
    /// <summary>The fill and stroke colours per series family ("Line", "Bar", ...) and index.</summary>
    public partial class ChartPalette : Java.Lang.Object
    {
        private readonly Dictionary<string, PaletteEntry> _entries = new Dictionary<string, PaletteEntry>();

        public ChartPalette()
        {
        }

        public ChartPalette(ChartPalette source)
        {
            foreach (var entry in source._entries)
                _entries[entry.Key] = new PaletteEntry { Fill = entry.Value.Fill, Stroke = entry.Value.Stroke };
        }

        public PaletteEntry GetEntry(string family) => GetEntry(family, 0);

        public PaletteEntry GetEntry(string family, int index)
        {
            var key = family + "/" + index;
            if (!_entries.TryGetValue(key, out var entry))
                _entries[key] = entry = new PaletteEntry();
            return entry;
        }
    }

    public partial class PaletteEntry : Java.Lang.Object
    {
        public int Fill { get; set; }
        public int Stroke { get; set; }
    }
}

namespace Com.Telerik.Widget.Primitives.Legend
{
    public interface ILegendInfoProvider : global::Android.Runtime.IJavaObject
    {
        ObservableCollection LegendInfos { get; }
    }

    public partial class LegendItem : Java.Lang.Object
    {
        public string Title { get; set; }
    }

    /// <summary>Shows the titles of its provider's legend items.</summary>
    public partial class RadLegendView : View
    {
        public RadLegendView(Context context) : base(context)
        {
        }

        public ILegendInfoProvider LegendProvider { get; set; }

        protected override string Describe() =>
            string.Join(" ", LegendProvider?.LegendInfos.OfType<LegendItem>().Select(i => "\"" + i.Title + "\"") ?? Enumerable.Empty<string>());
    }
}

namespace Com.Telerik.Widget.Chart.Visualization.Text
{
    /// <summary>A series as the chart shows it on the screen dump.</summary>
    internal sealed class Series : View
    {
        private readonly string _text;

        public Series(Context context, string text) : base(context)
        {
            _text = text;
        }

        protected override string Describe() => _text;
    }

    /// <summary>An axis with its labels as the chart shows it on the screen dump.</summary>
    internal sealed class Axis : View
    {
        private readonly string _text;

        public Axis(Context context, string text) : base(context)
        {
            _text = text;
        }

        protected override string Describe() => _text;
    }
}
