/*
 * Shows live usage readings as a line chart that is built in code, added to the chartview
 * container, and can be zoomed and panned horizontally. OnCreate subscribes to the view model's
 * ItemsChanged, configures the chart once in Init, draws the current items and starts loading.
 * Each later ItemsChanged builds a new series from ViewModel.Items and swaps it in while keeping
 * zoom and pan. The tooltip point survives a rebuild through two fields: the tooltip handler
 * records the data item, OnItemsChanged finds the new point with the same Time, and a selection
 * change clears both. Resume and Pause are passed on to the view model.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content.Res;
using Android.Views;
using Com.Telerik.Android.Common;
using Com.Telerik.Widget.Chart.Engine.Axes.Common;
using Com.Telerik.Widget.Chart.Engine.DataPoints;
using Com.Telerik.Widget.Chart.Engine.Databinding;
using Com.Telerik.Widget.Chart.Visualization.Behaviors;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart.Axes;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart.Series.Categorical;
using Com.Telerik.Widget.Chart.Visualization.Common;
using Java.Text;
using Java.Util;
using MvvmCross.Platform.Core;
using SmartHome.Droid.Models.Charts;
using SmartHome.Models.Base.Energy;
using SmartHome.Models.DeviceUsage;
using SmartHome.ViewModels;

namespace SmartHome.Droid.Views
{
    [Activity(Label = "Actueel",
          ConfigurationChanges = ConfigChanges.Orientation)]
    public class LiveUsageHistoryView : BaseView<LiveUsageHistoryViewModel>
    {
        /// <summary>
        /// Created in OnCreate rather than inflated; the layout only supplies the container it is
        /// added to.
        /// </summary>
        protected RadCartesianChartView ChartView;
        /// <summary>
        /// Data item last shown in the tooltip; _currentSelectedDataPoint is the matching point in
        /// the newest series.
        /// </summary>
        private GenericObject<LiveUsageItem> _selectedDataPoint;
        private DataPoint _currentSelectedDataPoint;
        private ChartTooltipBehavior _tooltipBehavior;

        protected override int GetLayoutId()
        {
            return Resource.Layout.LiveUsageHistoryView;

        }

        protected override void OnCreate(Bundle bundle)
        {
            // Slide in from the right on opening; OnPause sets the mirror transition.
            OverridePendingTransition(Resource.Animation.side_slide_in_from_right_activity, Resource.Animation.side_slide_out_to_left_activity);

            base.OnCreate(bundle);

            ViewModel.ItemsChanged += OnItemsChanged;

            ChartView = new RadCartesianChartView(this);

            FindViewById<ViewGroup>(Resource.Id.chartview)?.AddView(ChartView);

            Init(ChartView);

            // Draws the items already present before Load runs; the event arguments are not used.
            OnItemsChanged(this, null);

            ViewModel.Load();
        }

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel.Resume();
        }

        protected override void OnPause()
        {
            ViewModel.Pause();
            base.OnPause();
            this.OverridePendingTransition(Resource.Animation.side_slide_in_from_left_activity, Resource.Animation.side_slide_out_to_right_activity);
        }

        void OnItemsChanged(object sender, EventArgs eventArgs)
        {
            var color = ResourcesCompat.GetColor(Resources, Resource.Color.zenritroPrimaryColor, Application.Theme);
            var series = new LineSeries
            {
                CategoryBinding = new PropertyNameDataPointBinding<LiveUsageItem>("Time"),
                ValueBinding = new PropertyNameDataPointBinding<LiveUsageItem>("Value"),
                Data = ChartHelper.CreateChartArray(ViewModel.Items),
                StrokeThickness = 4,
                StrokeColor = color
            };
            series.DataPointIndicatorRenderer = new SphericalDataPointIndicatorRenderer(series)
            {
                PointIndicatorStrokeWidth = 4,
                PointIndicatorStrokeColor = color,
                PointIndicatorColor = color
            };

            // Captured before the series is replaced and reapplied afterwards, so a refresh keeps
            // the user's zoomed and panned window.
            var zoom = ChartView.Zoom;
            var pan = ChartView.PanOffset;

            // Only when a tooltip item is remembered: the new points are scanned for the same
            // Time, so a reading at 12:00:05 stays selected after a refresh adds a later one; with
            // no match no tooltip reopens.
            if (_selectedDataPoint != null)
            {
                _currentSelectedDataPoint = null;
                var dataPoints = ((AbstractCollection)series.Model().DataPoints()).ToArray();
                foreach (var dataPoint in dataPoints)
                {
                    var point = dataPoint as DataPoint;
                    var value = point?.DataItem as GenericObject<LiveUsageItem>;
                    var time = value?.Item.Time;
                    if (time == _selectedDataPoint.Item.Time)
                    {
                        _currentSelectedDataPoint = point;
                        // Keeps the new series' item so the next refresh compares against it.
                        _selectedDataPoint = value;
                        break;
                    }
                }
            }

            // Chart updates are posted to the main looper instead of being applied inline.
            using (var handler = new Handler(Looper.MainLooper))
            {
                handler.Post(() =>
                {
                    ChartView.Series.Clear();
                    ((LinearAxis)ChartView.VerticalAxis).Maximum = Convert.ToDouble(ViewModel.Items.Max(i => i.Value + 100));
                    ((LinearAxis)ChartView.VerticalAxis).Minimum = Convert.ToDouble(ViewModel.Items.Min(i => i.Value - 100));
                    ChartView.Series.Add(series);
                    ChartView.Zoom = zoom;
                    ChartView.PanOffset = pan;
                });
            }
            // Reopens the tooltip on the point matched above, if there is one.
            MvxSingleton<IMvxMainThreadDispatcher>.Instance.RequestMainThreadAction(() =>
            {
                if (_currentSelectedDataPoint != null)
                {
                    _tooltipBehavior.Open(_currentSelectedDataPoint);
                }
            });
        }

        private void Init(RadCartesianChartView chartView)
        {
            chartView.SetBackgroundResource(Android.Resource.Color.White);

            chartView.Grid = new CartesianChartGrid
            {
                MajorYLinesRenderMode = LineRenderMode.All,
                MajorLinesVisibility = GridLineVisibility.Y,
                StripLinesVisibility = GridLineVisibility.Y,
            };
            var selectionBehavior = new ChartSelectionBehavior
            {
                DataPointsSelectionMode = ChartSelectionMode.Single,
                SeriesSelectionMode = ChartSelectionMode.None
            };
            // Any selection change drops the remembered item, so refreshes reopen no tooltip until
            // TooltipContextNeeded records a new one.
            selectionBehavior.SelectionChange += (sender, args) =>
            {
                _currentSelectedDataPoint = null;
                _selectedDataPoint = null;
            };
            chartView.Behaviors.Add(selectionBehavior);

            _tooltipBehavior = new ChartTooltipBehavior(this)
            {
                BackgroundColor = ResourcesCompat.GetColor(Resources, Resource.Color.zenritroPrimaryColor, Application.Theme),
                CategoryTextColor = Color.White,
                ValueTextColor = Color.White
            };
            _tooltipBehavior.ContentAdapter().ValueToStringConverter = new ValueConverter();
            _tooltipBehavior.ContentAdapter().CategoryToStringConverter = new TimeCategoryConverter();

            _tooltipBehavior.TooltipContextNeeded += (tooltipSender, tooltipArgs) =>
            {
                // P0 is the tooltip context; a closest data item that is not a
                // GenericObject<LiveUsageItem> leaves the field null.
                _selectedDataPoint = tooltipArgs.P0.DefaultContext.ClosestDataPoint.DataPoint.DataItem as GenericObject<LiveUsageItem>;
            };
            chartView.Behaviors.Add(_tooltipBehavior);

            // Pan and zoom act only along the time axis, and double taps are left unhandled.
            chartView.Behaviors.Add(new ChartPanAndZoomBehavior { PanMode = ChartPanZoomMode.Horizontal, ZoomMode = ChartPanZoomMode.Horizontal, HandleDoubleTap = false });

            // LabelFormat is a printf-style pattern: %.0f rounds to whole numbers, e.g. 1234.6 is
            // labelled 1235 followed by the unit.
            chartView.VerticalAxis = new LinearAxis
            {
                HorizontalLocation = AxisHorizontalLocation.Right,
                LabelFormat = "%.0f " + EnergyUnit.W,
                DesiredTickCount = 10
            };

            // MajorTickInterval 3 places a major tick on every third category, with labels
            // wrapping onto extra lines when they do not fit.
            chartView.HorizontalAxis = new DateTimeCategoricalAxis
            {
                DateTimeFormat = new SimpleDateFormat("HH:mm:ss"),
                LabelFitMode = AxisLabelFitMode.MultiLine,
                LastLabelVisibility = AxisLastLabelVisibility.Visible,
                MajorTickInterval = 3
            };
        }
    }

    /// <summary>
    /// Tooltip category converter: the category arrives as a java.util.Calendar and is printed as
    /// 24-hour time, e.g. 14:05:09.
    /// </summary>
    class TimeCategoryConverter : Java.Lang.Object, IFunction
    {
        public Java.Lang.Object Apply(Java.Lang.Object p0)
        {
            var date = ((Calendar)p0).Time;
            return new SimpleDateFormat("HH:mm:ss").Format(date);
        }
    }

    /// <summary>
    /// Tooltip value converter: the value is cast to int and followed by a space and EnergyUnit.W.
    /// </summary>
    class ValueConverter : Java.Lang.Object, IFunction
    {
        public Java.Lang.Object Apply(Java.Lang.Object p0)
        {
            var value = (int)p0;
            return $"{value} " + EnergyUnit.W;
        }
    }
}
