/*
 * Turns a thermostat usage list into a chart model. The public method asks the data helper for one
 * item per usage that has attributes and a start time no later than now. When no usage qualifies,
 * it falls back to the caller's previous items. It then derives the horizontal zoom from the item
 * count and the number of bars the interval shows at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SmartHome.Common;
using SmartHome.Models.Base.Usage.Enums;
using SmartHome.Models.Chart.Base;
using SmartHome.Models.Chart.UsageHistory;
using SmartHome.Models.DeviceUsage;
using SmartHome.Models.Thermostat;

namespace SmartHome.Services.Implementation
{
    /// <summary>
    /// Builds the thermostat history chart: one item per measurement up to now, with the set point
    /// and the measured temperature in degrees Celsius.
    /// </summary>
    public class ThermostatChartService : IThermostatChartService
    {
        private const string CelsiusUnit = "°C";

        #region Implementation of IThermostatChartService

        /// <summary>
        /// When the history has no measurements up to now, the existing items are kept, so a failed
        /// reload leaves the chart as it was.
        /// </summary>
        public ChartModel<ThermostatHistoryChartItem> GetThermostatUsageHistoryChartModel(Thermostat device, ThermostatUsageList usageHistory, UsageTimeInterval timeInterval = UsageTimeInterval.Quarter, List<ThermostatHistoryChartItem> existingChartItems = null)
        {
            var data = GetThermostatUsageHistoryChartModelData(usageHistory, timeInterval);
            if (!data.Any() && existingChartItems != null)
                data = existingChartItems;

            // ZoomX divides an int by a double, so it can be fractional: with 12 visible bars, 48
            // items give 4 and 6 items give 0.5.
            var chartModel = new ChartModel<ThermostatHistoryChartItem>
            {
                CategoryBindingField = ChartConstants.Label,
                ValueBindingField = ChartConstants.Value,
                Data = data,
                Unit = CelsiusUnit,
                ZoomX = data.Count / GetNumberOfVisibleBars(timeInterval),
                ZoomY = 1,
                Thermostat = device
            };

            // An empty data list gives 0 divided by the bar count, which is 0, so the zoom is
            // reset to 1.
            if (chartModel.ZoomX == 0D)
                chartModel.ZoomX = 1;

            return chartModel;
        }

        #endregion

        #region private methods

        private List<ThermostatHistoryChartItem> GetThermostatUsageHistoryChartModelData(ThermostatUsageList usageHistory, UsageTimeInterval timeInterval)
        {
            // A missing history or usage list yields an empty list, which lets the caller fall
            // back to its existing items.
            if (usageHistory?.ThermostatUsages == null)
                return new List<ThermostatHistoryChartItem>();

            // Usages without attributes, or whose start cannot be parsed or lies in the future,
            // are dropped. Value and Temperature both carry the actual temperature; SetPoint
            // carries the requested one.
            return usageHistory.ThermostatUsages
                .Where(usage => usage?.Attributes != null && IsStartedBeforeNow(usage.Attributes.StartTimestamp))
                .Select(usage => new ThermostatHistoryChartItem
                {
                    Label = usage.Attributes.TimestampInInterval(timeInterval),
                    Value = (double)usage.Attributes.ActualTemp,
                    Unit = CelsiusUnit,
                    SetPoint = (double)usage.Attributes.RequestedTemp,
                    Temperature = (double)usage.Attributes.ActualTemp
                }).ToList();
        }

        private static bool IsStartedBeforeNow(string startTimestamp)
        {
            DateTime start;
            // With DateTimeStyles.None, a timestamp that carries an offset is converted to local
            // time, so the comparison with DateTime.Now is made in local time.
            return DateTime.TryParse(startTimestamp, CultureInfo.InvariantCulture, DateTimeStyles.None, out start) && start <= DateTime.Now;
        }

        private double GetNumberOfVisibleBars(UsageTimeInterval timeInterval)
        {
            switch (timeInterval)
            {
                case UsageTimeInterval.Day:
                    return GlobalSettings.ChartTimePeriodDayDefaultVisibleBars;
                case UsageTimeInterval.Hour:
                    return GlobalSettings.ChartTimePeriodHourDefaultVisibleBars;
                case UsageTimeInterval.Month:
                    return GlobalSettings.ChartTimePeriodMonthDefaultVisibleBars;
                case UsageTimeInterval.Quarter:
                    return GlobalSettings.ChartTimePeriodQuarterDefaultVisible;
                // Any other interval falls back to the general default.
                default:
                    return GlobalSettings.ChartTimeDefaultVisibleBars;
            }
        }

        #endregion
    }
}
