/*
 * Shows a thermostat's history on a Telerik cartesian chart as two spline series, one for the set
 * point and one for the measured temperature, with a legend drawn over the chart. OnCreate builds
 * the chart hidden. OnResume subscribes to chart-model messages on the main thread and OnPause
 * unsubscribes, so only messages that arrive while the screen is active are drawn. Each accepted
 * message runs StyleChart on a first load, then InitChart to rebuild the series and axes, then
 * SetChartBehaviour to install the tooltip, selection and pan/zoom behaviours. The y-axis range
 * comes from MinYValue and MaxYValue, which InitChart recomputes from the data on every call.
 */
using System;
using Android.App;
using Android.OS;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart.Axes;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart.Series.Categorical;
using Com.Telerik.Widget.Palettes;
using Android.Graphics;
using Com.Telerik.Widget.Chart.Visualization.Behaviors;
using Android.Support.V4.Content.Res;
using SmartHome.Droid.Models.Charts;
using Android.Views;
using Android.Widget;
using SmartHome.Messages;
using SmartHome.Models.Chart.Base;
using SmartHome.Models.Chart.UsageHistory;
using SmartHome.ViewModels;
using MvvmCross.Plugins.Messenger;
using Com.Telerik.Widget.Primitives.Legend;
using Com.Telerik.Widget.Chart.Engine.Axes.Common;
using Java.Lang;
using SmartHome.Droid.Views;
using SmartHome.Common;
using Com.Telerik.Widget.Chart.Engine.Axes;
using Com.Telerik.Android.Common;
using Android.Runtime;

namespace SmartHome.Droid
{
    [Activity(Label = "Thermostat Usage")]
    public class ThermostatUsageHistoryView : BaseView<ThermostatUsageHistoryViewModel>
    {
        /// <summary>
        /// Created once in OnCreate and reused for every message; series, axes and behaviours are
        /// swapped on this view rather than building a new one.
        /// </summary>
        protected RadCartesianChartView ChartView;
        /// <summary>
        /// Latest model taken from a message; InitChart and SetChartBehaviour read its data,
        /// binding fields, unit and zoom from here.
        /// </summary>
        protected ChartModel<ThermostatHistoryChartItem> ChartModel;
        protected MvxSubscriptionToken ChartModelMessageToken;
        /// <summary>
        /// Set while a message is being applied, so a message delivered during that work is ignored
        /// instead of rebuilding the chart halfway through.
        /// </summary>
        private bool ChartReloading;
        /// <summary>
        /// Lowest and highest value across both series; InitChart starts them at 30 and 0, so
        /// MinYValue never exceeds 30 and MaxYValue is never below 0.
        /// </summary>
        private double MinYValue;
        private double MaxYValue;

        /// <summary>
        /// Selects between the two series when picking colours: SET_TEMPERATURE is the set point
        /// and ACTUAL_TEMPERATURE the measured value.
        /// </summary>
        enum SplineType
        {
            SET_TEMPERATURE,
            ACTUAL_TEMPERATURE
        }

        protected override void OnViewModelSet()
        {
            Title = ViewModel.Thermostat.Attributes.Name;
        }

        protected override int GetLayoutId()
        {
            return  Resource.Layout.fragment_view_chart;
        }

        protected override void OnCreate(Bundle bundle)
        {
            // Entry animation; OnPause sets the matching exit pair.
            OverridePendingTransition(Resource.Animation.activity_slide_in_bottom, Resource.Animation.activity_slide_out_top);
            base.OnCreate(bundle);

            // Starts invisible so an empty chart is not shown; InitChart makes it visible once
            // data has been bound.
            ChartView = new RadCartesianChartView(this) { Visibility = ViewStates.Invisible };

            ViewGroup chartContainer = (ViewGroup) FindViewById(Resource.Id.frameLayoutChartView);

            // The legend takes its entries, the series' LegendTitle values, from the chart view.
            var legend = new RadLegendView(this);
            legend.LegendProvider = ChartView;
            // Copies the container's layout parameters and adds pixel margins, wider on the left,
            // so the legend sits inset from the frame's edges.
            var marginLayoutParams = new FrameLayout.LayoutParams(chartContainer.LayoutParameters);
            marginLayoutParams.SetMargins(75, 10, 10, 10);
            legend.LayoutParameters = marginLayoutParams;
            legend.SetBackgroundColor(Color.Transparent);

            // Chart and legend share one FrameLayout, and the legend is added second, so it is
            // drawn on top of the chart.
            var frame = new FrameLayout(this);
            frame.AddView(ChartView);
            frame.AddView(legend);
            
            chartContainer.AddView(frame);
        }

        protected override void OnResume()
        {
            // every time the page is visible, subscribe to ChartModelUpdated-messages
            ChartModelMessageToken = ViewMessenger.SubscribeOnMainThread<ChartModelUpdatedMessage<ThermostatHistoryChartItem>>(OnChartModelAvailable);
            base.OnResume();
        }

        protected override void OnPause()
        {
            // This pairs with the subscribe in OnResume, so each resume holds a single live token.
            ViewMessenger.Unsubscribe<ChartModelUpdatedMessage<ThermostatHistoryChartItem>>(ChartModelMessageToken);
            base.OnPause();
            OverridePendingTransition(Resource.Animation.activity_slide_out_bottom, Resource.Animation.activity_slide_in_top);
        }

        /// <summary>
        /// Converts ChartModel.Data into two Java lists of ThermostatUsageHistoryResult, one per
        /// series, tracks the y range, and then replaces the series and axes. It returns without
        /// changes when there is no model or no data.
        /// </summary>
        private void InitChart(bool isDataReload)
        {
            if (ChartModel?.Data == null)
            {
                return;
            }
            var setPointData = new Java.Util.ArrayList();
            var actualTemperatureData = new Java.Util.ArrayList();
            // These are starting values. With readings 18.5 and 21.0, MinYValue ends at 18.5 and
            // MaxYValue at 21.0.
            MaxYValue = 0;
            MinYValue = 30;

            foreach (var item in ChartModel.Data)
            {
                setPointData.Add(new ThermostatUsageHistoryResult
                {
                    Label = item.Label,
                    Value = item.SetPoint,
                    Name = "Gewenst"
                });
                actualTemperatureData.Add(new ThermostatUsageHistoryResult
                {
                    Label = item.Label,
                    Value = item.Temperature,
                    Name = "Gemeten"
                });

                if (item.SetPoint > MaxYValue)
                {
                    MaxYValue = item.SetPoint;
                }
                if (item.SetPoint < MinYValue)
                {
                    MinYValue = item.SetPoint;
                }
                if (item.Temperature > MaxYValue)
                {
                    MaxYValue = item.Temperature;
                }
                if (item.Temperature < MinYValue)
                {
                    MinYValue = item.Temperature;
                }
            }

            // On a reload every existing series is removed before the new pair is added; on a
            // first load nothing is removed.
            while (isDataReload && ChartView.Series.Size() >= 1)
            {
                ChartView.Series.Remove(0);
            }

            // Both series use the same category and value binding fields, because both lists hold
            // the same item type with Label and Value.
            var setPointSpline = new SplineSeries()
            {
                CategoryBinding = new ThermostatUsageHistoryDataBinding(ChartModel.CategoryBindingField),
                ValueBinding = new ThermostatUsageHistoryDataBinding(ChartModel.ValueBindingField),
                Data = setPointData
            };

            var actualTemperatureSpline = new SplineSeries()
            {
                CategoryBinding = new ThermostatUsageHistoryDataBinding(ChartModel.CategoryBindingField),
                ValueBinding = new ThermostatUsageHistoryDataBinding(ChartModel.ValueBindingField),
                Data = actualTemperatureData
            };

            // The set-point series is added first, so it is series 0 and matches palette entry 0
            // coloured in StyleChart.
            setPointSpline.DataPointIndicatorRenderer = BuildIndicatorRenderer(setPointSpline, SplineType.SET_TEMPERATURE);
            setPointSpline.StrokeColor = GetSplineColor(SplineType.SET_TEMPERATURE);
            setPointSpline.LegendTitle = App.LocalizationProvider.GetText("", "ThermostatHistoryViewModel", "RequestedTemperature");
            ChartView.Series.Add(setPointSpline);


            actualTemperatureSpline.DataPointIndicatorRenderer = BuildIndicatorRenderer(actualTemperatureSpline, SplineType.ACTUAL_TEMPERATURE);
            actualTemperatureSpline.StrokeColor = GetSplineColor(SplineType.ACTUAL_TEMPERATURE);
            actualTemperatureSpline.LegendTitle = App.LocalizationProvider.GetText("", "ThermostatHistoryViewModel", "MeasuredTemperature");
            ChartView.Series.Add(actualTemperatureSpline);

            // Categories are the item labels; long labels wrap onto several lines and the last
            // label is hidden.
            var horizonalAxis = new CategoricalAxis { LabelFitMode = AxisLabelFitMode.MultiLine, LastLabelVisibility = AxisLastLabelVisibility.Hidden };

            ChartView.HorizontalAxis = horizonalAxis;

            // Pads the range by 13% each way, so MinYValue 18 and MaxYValue 22 give an axis from
            // 15.66 to 24.86. Labels sit on the right and are formatted with the model's unit.
            var verticalAxis = new LinearAxis
            {
                HorizontalLocation = AxisHorizontalLocation.Right,
                LabelLayoutMode = AxisLabelLayoutMode.Outer,
                LabelValueToStringConverter = new ThermostatUsageHistoryYAxisValueConverter(ChartModel.Unit),
                Minimum = MinYValue * 0.87,
                Maximum = MaxYValue * 1.13
            };

            ChartView.VerticalAxis = verticalAxis;
            // Applies the model's zoom. The pan offset is posted to the message queue so it is set
            // after the current work, once the view has a width, and it shifts the visible window
            // by the zoomed width toward the last categories.
            ChartView.SetZoom(ChartModel.ZoomX, ChartModel.ZoomY);
            new Handler().Post(() =>
            {
                ChartView.SetPanOffset(-ChartView.ZoomWidth * ChartView.Width, 0);
            });

            // Visibility changes only after the first successful bind; later calls leave it as it
            // is.
            if (ChartView.Visibility == ViewStates.Invisible)
            {
                ChartView.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Draws each data point as a spherical marker, filled and stroked with the series colour.
        /// </summary>
        private DataPointIndicatorRenderer BuildIndicatorRenderer(SplineSeries series, SplineType type)
        {
            var color = GetSplineColor(type);
            var renderer = new SphericalDataPointIndicatorRenderer(series);
            renderer.PointIndicatorStrokeWidth = 12;
            renderer.PointIndicatorStrokeColor = color;
            renderer.PointIndicatorColor = color;
            return renderer;
        }

        /// <summary>
        /// Reads the darker resource colour for each series; any type other than ACTUAL_TEMPERATURE
        /// gets the set-point colour.
        /// </summary>
        private Android.Graphics.Color GetSplineColor(SplineType type)
        {
            if (type == SplineType.ACTUAL_TEMPERATURE)
            {
                return new Android.Graphics.Color(GetResColor(Resource.Color.actual_temp_darker));
            }
            return new Android.Graphics.Color(GetResColor(Resource.Color.set_temp_darker));
        }

        /// <summary>
        /// The tooltip behaviour is always rebuilt so it uses the current model's unit. On a reload
        /// with at least one behaviour present, slot 0 (where the tooltip was added first) is
        /// replaced, and selection and pan/zoom stay; otherwise all three are added.
        /// </summary>
        private void SetChartBehaviour(bool isReload)
        {
            var tooltipConverter = new ThermostatValueToStringConverter(ChartModel.Unit);
            var chartTooltipBehavior = new ChartTooltipBehavior(this)
            {
                BackgroundColor = GetResColor(Resource.Color.splineBehind),
                CategoryTextColor = Color.White,
                ValueTextColor = Color.White
            };
            chartTooltipBehavior.ContentAdapter().CategoryToStringConverter = new CategoryConverter();
            chartTooltipBehavior.ContentAdapter().ValueToStringConverter = tooltipConverter;
            if (isReload && ChartView.Behaviors.Size() >= 1)
            {
                ChartView.Behaviors.Set(0, chartTooltipBehavior);
            }
            else
            {
                ChartView.Behaviors.Add(chartTooltipBehavior);
                ChartView.Behaviors.Add(new ChartSelectionBehavior
                {
                    DataPointsSelectionMode = ChartSelectionMode.Single,
                    SeriesSelectionMode = ChartSelectionMode.Single
                });
                // Pans and zooms only along the category axis, and double taps are not handled by
                // this behaviour.
                ChartView.Behaviors.Add(new ChartPanAndZoomBehavior
                {
                    PanMode = ChartPanZoomMode.Horizontal,
                    ZoomMode = ChartPanZoomMode.Horizontal,
                    HandleDoubleTap = false
                });
            }
        }

        /// <summary>
        /// Runs only on a first load. It sets a white background, grid and strip lines along the
        /// y-axis, and a palette whose first two Line entries get the series colours.
        /// </summary>
        private void StyleChart()
        {
            ChartView.SetBackgroundResource(Android.Resource.Color.White);

            var grid = new CartesianChartGrid()
            {
                MajorYLinesRenderMode = LineRenderMode.All,
                MajorLinesVisibility = GridLineVisibility.Y,
                StripLinesVisibility = GridLineVisibility.Y,
            };
            ChartView.Grid = grid;

            // Works on a copy of the chart's palette and assigns it back, so the entry changes
            // take effect on the chart.
            var palette = new ChartPalette(ChartView.Palette);

            var setPointEntry = palette.GetEntry("Line");
            setPointEntry.Fill = GetSplineColor(SplineType.SET_TEMPERATURE);
            setPointEntry.Stroke = setPointEntry.Fill;

            var actualTemperatureEntry = palette.GetEntry("Line", 1);
            actualTemperatureEntry.Fill = GetSplineColor(SplineType.ACTUAL_TEMPERATURE);
            actualTemperatureEntry.Stroke = actualTemperatureEntry.Fill;

            ChartView.Palette = palette;
        }

        /// <summary>
        /// Reads a colour resource without a theme.
        /// </summary>
        private int GetResColor(int resID)
        {
            return ResourcesCompat.GetColor(Resources, resID, null);
        }

        private void OnChartModelAvailable(ChartModelUpdatedMessage<ThermostatHistoryChartItem> message)
        {
            // Only messages whose sender text is "UsageHistory" are handled, and only when no
            // other message is being applied.
            if (message.Sender.ToString() == "UsageHistory" && !ChartReloading)
            {
                ChartReloading = true;
                try
                {
                    ChartModel = message.ChartModel;
                    var isReload = message.IsDataReload;
                    // Styling happens once, on a first load; reloads keep the existing grid and
                    // palette and rebuild only the data and the tooltip.
                    if (!isReload)
                    {
                        StyleChart();
                    }
                    InitChart(isReload);
                    SetChartBehaviour(isReload);
                    ActionBar.Title = ViewModel.Thermostat.Attributes.Name;
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    // Cleared in finally so that one failed message does not block every later
                    // one.
                    ChartReloading = false;
                }
            }
        }
    }

    /// <summary>
    /// Formats y-axis labels as the tick value with one decimal followed by the unit, so 21.46 with
    /// unit °C becomes "21.5 °C".
    /// </summary>
    public class ThermostatUsageHistoryYAxisValueConverter : Java.Lang.Object, IFunction
    {
        private string LabelSuffix { get; set; }

        public ThermostatUsageHistoryYAxisValueConverter(string labelSuffix)
        {
            LabelSuffix = labelSuffix;
        }

        public Java.Lang.Object Apply(Java.Lang.Object argument)
        {
            // The argument arrives as a Java object and is cast to the library's major tick model
            // to read its numeric value.
            var tick = argument.JavaCast<MajorTickModel>().Value();
            return $"{tick:0.0} {LabelSuffix}";
        }
    }
}
