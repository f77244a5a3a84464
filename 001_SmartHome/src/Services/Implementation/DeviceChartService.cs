/*
 * Turns a device's usage history into a chart model. It picks the field the value axis binds to
 * and sets the horizontal zoom from the number of readings divided by the bars visible for the
 * interval. It rebuilds the data points only when the time interval is what changed, and otherwise
 * reuses the items passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

using SmartHome.Common;
using SmartHome.Models.Base.Usage.Enums;
using SmartHome.Models.Chart.Base;
using SmartHome.Models.Chart.UsageHistory;
using SmartHome.Models.Device;
using SmartHome.Models.DeviceUsage;
using SmartHome.Services.Interface;

namespace SmartHome.Services.Implementation
{
    public class DeviceChartService: IChartService
    {
        #region Implementation of IChartService

        public ChartModel<UsageHistoryChartItem> GetUsageHistoryChartModel(UsageChartChangeTriggerType changeTrigger, Device device, DeviceUsageList usageHistory, UsageTimeInterval timeInterval, UsageUnitOfMeasure unitOfMeasure, List<UsageHistoryChartItem> existingChartItems = null)
        {
            // define bindings
            const string categoryBindingField = "Label";
            // Euro charts plot the Cost property of each item; every other unit plots Value.
            var valueBindingField = unitOfMeasure == UsageUnitOfMeasure.Euro ? "Cost" : "Value";

            // calculate number of bars visible
            var numberOfVisibleBars = GetNumberOfVisibleBars(timeInterval);
            // Divides the number of readings by the visible-bar count, a double, so the zoom can
            // be fractional. For example, 48 readings with 24 visible bars gives 2.
            var zomX = usageHistory.DeviceUsages.Count / numberOfVisibleBars;

            var usageForDeviceChartModel = new ChartModel<UsageHistoryChartItem>
            {
                CategoryBindingField = categoryBindingField,
                ValueBindingField = valueBindingField,
                Data = changeTrigger == UsageChartChangeTriggerType.TimeInterval ? new List<UsageHistoryChartItem>() : existingChartItems,
                Unit = unitOfMeasure.GetTranslatedEnumValue(),
                ZoomX = zomX,
                ZoomY = 1,
                Device = device
            };

            // An empty history gives a zoom of 0, which is replaced with 1.
            if (usageForDeviceChartModel.ZoomX == 0D) 
                usageForDeviceChartModel.ZoomX = 1;
            if (changeTrigger == UsageChartChangeTriggerType.TimeInterval) 
                usageForDeviceChartModel.Data = GetUsageHistoryChartModelData(usageHistory, timeInterval, unitOfMeasure);

            return usageForDeviceChartModel;
        }

        #region private methods

        private List<UsageHistoryChartItem> GetUsageHistoryChartModelData(DeviceUsageList usageHistory, UsageTimeInterval timeInterval, UsageUnitOfMeasure unitOfMeasure)
        {
            // In kWh mode the raw value is divided by 1000, e.g. 2500 becomes 2.5; every other
            // unit keeps the raw number.
            int kwhConversionFactor = unitOfMeasure == UsageUnitOfMeasure.kWh ? 1000 : 1;
            var usageForDevicesModel = new List<UsageHistoryChartItem>();
            if (usageHistory == null)
                return usageForDevicesModel;

            // Readings that start later than the current local time are left out, and each
            // remaining reading becomes one bar labelled for the interval.
            usageForDevicesModel = usageHistory.DeviceUsages.Where(s => DateTime.Parse(s.Attributes.StartTimestamp) <= DateTime.Now).Select(usage => new UsageHistoryChartItem
            {
                Value = (double)usage.Attributes.Value / kwhConversionFactor,
                Cost = (double)usage.Attributes.Cost,
                Unit = unitOfMeasure.GetTranslatedEnumValue(),
                Label = usage.Attributes.TimestampInInterval(timeInterval)
            }).ToList();

            return usageForDevicesModel;
        }

        private double GetNumberOfVisibleBars(UsageTimeInterval timeInterval)
        {
            // Day, Hour, Month and Quarter each have their own setting; any other interval uses
            // the general default.
            switch (timeInterval)
            {
                    case UsageTimeInterval.Day:
                    return Common.GlobalSettings.ChartTimePeriodDayDefaultVisibleBars;
                    case UsageTimeInterval.Hour:
                    return Common.GlobalSettings.ChartTimePeriodHourDefaultVisibleBars;
                    case UsageTimeInterval.Month:
                    return Common.GlobalSettings.ChartTimePeriodMonthDefaultVisibleBars;
                    case UsageTimeInterval.Quarter:
                    return Common.GlobalSettings.ChartTimePeriodQuarterDefaultVisible;
                default:
                    return Common.GlobalSettings.ChartTimeDefaultVisibleBars;
            }
        }

        #endregion

        #endregion
    }
}
