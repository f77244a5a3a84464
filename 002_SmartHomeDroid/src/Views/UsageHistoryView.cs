/*
 * Shows a device's usage history as a scrollable bar chart. The chart view is created hidden in
 * OnCreate, and while the activity is resumed it listens for chart model messages. Each accepted
 * message replaces the model, styles the grid on a first load, and rebuilds the series and axes.
 * It then sets zoom and pan and installs the tooltip, selection and pan-zoom behaviours. A flag
 * drops messages that arrive while a rebuild runs, and on a reload the first series and first
 * behaviour are replaced rather than added again.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Com.Telerik.Android.Common;
using Com.Telerik.Android.Common.Math;
using Com.Telerik.Widget.Chart.Engine.Databinding;
using Com.Telerik.Widget.Chart.Engine.DataPoints;
using Com.Telerik.Widget.Chart.Visualization.Behaviors;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart.Axes;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart.Series.Categorical;
using Com.Telerik.Widget.Chart.Visualization.CartesianChart.Series.Pointrenderers;
using Java.Util;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Views;
using SmartHome.ViewModels;
using MvvmCross.Plugins.Messenger;
using SmartHome.Messages;
using SmartHome.Models.Chart.UsageHistory;
using SmartHome.Droid.Models.Charts;
using SmartHome.Models.Chart.Base;
using System;
using Android.Graphics;
using Android.Support.V4.Content.Res;

namespace SmartHome.Droid.Views
{
    [Activity]
    public class UsageHistoryView : BaseView<UsageHistoryViewModel>
    {
        /// <summary>
        /// Created in OnCreate and added to the chartLayout container; every chart method assumes
        /// it exists.
        /// </summary>
        protected RadCartesianChartView ChartView;
        /// <summary>
        /// Latest model taken from a message. It is null until the first message arrives, and
        /// InitChart does nothing while it is null.
        /// </summary>
        protected ChartModel<UsageHistoryChartItem> ChartModel;
        /// <summary>
        /// Kept from OnResume to OnPause so that the same subscription can be removed.
        /// </summary>
        protected MvxSubscriptionToken ChartModelMessageToken;

        /// <summary>
        /// Set while a message is being handled, so a second message arriving in that window is
        /// ignored.
        /// </summary>
        bool ChartReloading;

        protected override int GetLayoutId()
        {
            return Resource.Layout.view_usage_history;
        }

        protected override void OnViewModelSet()
        {
            // ViewModel.Device must be non-null here. Each handled chart message later overwrites
            // the action bar title with the device attribute name.
            Title = ViewModel.Device.DisplayName;
        }

        protected override void OnCreate(Bundle bundle)
        {
            // The new screen slides in from the left while the previous one holds still.
            OverridePendingTransition(Resource.Animation.slide_in_left, Resource.Animation.hold);
            base.OnCreate(bundle);

            ChartView = new RadCartesianChartView(this);
            // Stays invisible until InitChart has built a chart from real data.
            ChartView.Visibility = ViewStates.Invisible;
            FindViewById<ViewGroup>(Resource.Id.chartLayout).AddView(ChartView);
        }

        protected override void OnResume()
        {
            // Subscribing on resume and unsubscribing on pause means messages sent while paused
            // are not delivered. Handlers run on the main thread, so they can touch views.
            ChartModelMessageToken = ViewMessenger.SubscribeOnMainThread<ChartModelUpdatedMessage<UsageHistoryChartItem>>(OnChartModelAvailable);
            base.OnResume();
        }

        protected override void OnPause()
	    {
            ViewMessenger.Unsubscribe<ChartModelUpdatedMessage<UsageHistoryChartItem>>(ChartModelMessageToken);
            base.OnPause();
            // Runs after base.OnPause so the slide-out to the right plays when this screen goes
            // away.
            OverridePendingTransition(Resource.Animation.hold, Resource.Animation.slide_out_right);
	    }

        private void InitChart(bool isDataReload)
        {
            // With no model or no data, the chart is left as it was and stays hidden if it was
            // never built.
            if (ChartModel?.Data == null)
                return;

            // Each model item is copied into a UsageResult, because the series data must be a Java
            // list of Java objects that UsageResultDataBinding can cast.
            ArrayList chartData = new ArrayList();

            foreach (var dataPoint in ChartModel.Data)
            {
                chartData.Add(new UsageResult
                {
                    Label = dataPoint.Label,
                    Value = dataPoint.Value,
                    Cost = dataPoint.Cost,
                });
            }
            
            // On a reload only the series at index 0 is removed before the new one is added; on a
            // first load nothing is removed.
            if (isDataReload && ChartView.Series.Size() >= 1)
            {
                ChartView.Series.Remove(0);
            }
            // Binding field names come from the model, for example "Label" and "Value". A name
            // outside Label, Value and Cost makes the binding return 0.0 for every point.
            BarSeries serie = new BarSeries
            {
                CategoryBinding = new UsageResultDataBinding(ChartModel.CategoryBindingField),
                ValueBinding = new UsageResultDataBinding(ChartModel.ValueBindingField),
                Data = chartData
            };

            serie.DataPointRenderer = BuildRenderer(serie);
            ChartView.Series.Add(serie);

            // New axes replace the previous ones on every call, and the last category label is
            // kept visible.
            CategoricalAxis horizontalAxis = new CategoricalAxis
            {
                LastLabelVisibility = Com.Telerik.Widget.Chart.Engine.Axes.Common.AxisLastLabelVisibility.Visible
            };

            ChartView.HorizontalAxis = horizontalAxis;

            // Value labels sit on the right side, outside the plot, with the model's unit
            // appended: 200 with "kWh" reads "200 kWh".
            LinearAxis verticalAxis = new LinearAxis
            {
                HorizontalLocation = Com.Telerik.Widget.Chart.Engine.Axes.Common.AxisHorizontalLocation.Right,
                LabelLayoutMode = Com.Telerik.Widget.Chart.Engine.Axes.AxisLabelLayoutMode.Outer,
                LabelValueToStringConverter = new UsageHistoryYAxisValueConverter(ChartModel.Unit),
            };
            
            ChartView.VerticalAxis = verticalAxis;

            ChartView.SetZoom(ChartModel.ZoomX, ChartModel.ZoomY);
            // Posted to this thread's looper so it runs after the current pass, when ZoomWidth and
            // Width are set. For example, ZoomWidth 4 and Width 1000 give a pan offset of -4000.
            new Handler().Post(() =>
            {
                ChartView.SetPanOffset(-ChartView.ZoomWidth * ChartView.Width, 0d);
            });

            // The first successful build is what reveals the chart.
            if (ChartView.Visibility == ViewStates.Invisible)
                ChartView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Builds a new tooltip behaviour on every call. On a reload it swaps the tooltip into slot
        /// 0; otherwise it adds the tooltip, selection and pan-zoom behaviours in that order.
        /// </summary>
        void SetChartBehaviour(bool isReload)
        {
            var behavior = new ChartTooltipBehavior(this);
            behavior.BackgroundColor = GetResColor(Resource.Color.yellowchart);
            behavior.CategoryTextColor = Android.Graphics.Color.White;
            behavior.ValueTextColor = Android.Graphics.Color.White;

            // Reads the horizontal axis that InitChart just installed, so InitChart must run
            // first.
            var adapter = new CustomTooltipAdapter(this, ChartView.HorizontalAxis as CategoricalAxis);
            // Tooltip values show two decimals and the unit, so 3.4 becomes "3.40 kWh".
            adapter.ValueToStringConverter = new ValueToStringConverter(ChartModel.Unit);
            behavior.PopupPresenter.ContentAdapter = adapter;

            // Replacing index 0 works because the first load adds the tooltip before the selection
            // and pan-zoom behaviours.
            if (isReload && ChartView.Behaviors.Size() >= 1)
            {
                ChartView.Behaviors.Set(0, behavior);
            }
            else
            {
                ChartView.Behaviors.Add(behavior);

                // Single point selection sets IsSelected on one bar, which CustomBarRenderer then
                // draws in the selected colours.
                ChartView.Behaviors.Add(new ChartSelectionBehavior
                {
                    DataPointsSelectionMode = ChartSelectionMode.Single,
                    SeriesSelectionMode = ChartSelectionMode.None,
                });

                // Pan and zoom apply only along the category axis, and double tap is not handled.
                ChartView.Behaviors.Add(new ChartPanAndZoomBehavior
                {
                    PanMode = ChartPanZoomMode.Horizontal,
                    ZoomMode = ChartPanZoomMode.Horizontal,
                    HandleDoubleTap = false
                });
            }
        }

        /// <summary>
        /// Used only on a first load: a white background with grid lines drawn at every major value
        /// tick and no strips.
        /// </summary>
        void StyleChart()
        {
            ChartView.SetBackgroundResource(Android.Resource.Color.White);
            CartesianChartGrid grid = new CartesianChartGrid
            {
                MajorYLinesRenderMode = LineRenderMode.All,
                MajorLinesVisibility = GridLineVisibility.Y,
                StripLinesVisibility = GridLineVisibility.None
            };
            ChartView.Grid = grid;
        }

        /// <summary>
        /// Normal bars get a light-to-dark green gradient and selected bars a yellow one, each read
        /// from colour resources.
        /// </summary>
        CustomBarRenderer BuildRenderer(BarSeries barSeries)
        {
            var renderer = new CustomBarRenderer(barSeries);
            var topColor = ChartModel.Device.IsProducer ? new Android.Graphics.Color(GetResColor(Resource.Color.greenchart_light)) : new Android.Graphics.Color(GetResColor(Resource.Color.greenchart_light));
            var bottomColor = ChartModel.Device.IsProducer ? new Android.Graphics.Color(GetResColor(Resource.Color.greenchart)) : new Android.Graphics.Color(GetResColor(Resource.Color.greenchart));
            var selectedTopColor = ChartModel.Device.IsProducer ? new Android.Graphics.Color(GetResColor(Resource.Color.yellowchart_light)) : new Android.Graphics.Color(GetResColor(Resource.Color.yellowchart_light));
            var selectedBottomColor = ChartModel.Device.IsProducer ? new Android.Graphics.Color(GetResColor(Resource.Color.yellowchart)) : new Android.Graphics.Color(GetResColor(Resource.Color.yellowchart));

            renderer.TopColor = topColor;
            renderer.BottomColor = bottomColor;
            renderer.SelectedTopColor = selectedTopColor;
            renderer.SelectedBottomColor = selectedBottomColor;

            return renderer;
        }

        private int GetResColor(int resID)
        {
            // ResourcesCompat resolves the colour on every API level, and a null theme means no
            // theme attributes are applied.
            return ResourcesCompat.GetColor(Resources, resID, null);
        }

        private void OnChartModelAvailable(ChartModelUpdatedMessage<UsageHistoryChartItem> message)
        {
            // Only messages whose sender's string form is "UsageHistory" are handled, and none
            // while a rebuild is running.
            if(message.Sender.ToString() == "UsageHistory" & !ChartReloading)
            {
                ChartReloading = true;
                try
                {
                    ChartModel = message.ChartModel;
                    var isDataReload = message.IsDataReload;

                    // Styling happens once, on a first load; reloads keep the existing grid and
                    // background.
                    if (!isDataReload)
                        StyleChart();

                    // InitChart has to run before SetChartBehaviour, because the tooltip adapter
                    // reads the axis that InitChart sets.
                    InitChart(isDataReload);
                    SetChartBehaviour(isDataReload);
                    ActionBar.Title = ChartModel.Device.Attributes.Name;
                }
                catch (System.Exception)
                { }
                finally
                {
                    // Cleared in finally, so a rebuild that throws does not block later messages.
                    ChartReloading = false;
                }
            }
        }
    }
}
