/*
 * Declares the contract that builds a chart model of usage history items for one device, from its
 * usage list, time interval and unit.
 */
using System.Collections.Generic;
using SmartHome.Models.Chart.Base;
using SmartHome.Models.Chart.UsageHistory;
using SmartHome.Models.Device;
using SmartHome.Models.DeviceUsage;
using SmartHome.Models.Base.Usage.Enums;

namespace SmartHome.Services.Interface
{
    public interface IChartService
    {
        /// <summary>
        /// existingChartItems defaults to null, so callers without earlier items can leave it out.
        /// </summary>
        ChartModel<UsageHistoryChartItem> GetUsageHistoryChartModel(UsageChartChangeTriggerType triggerType, Device device, DeviceUsageList usageHistory, UsageTimeInterval timeInterval, UsageUnitOfMeasure unitOfMeasure, List<UsageHistoryChartItem> existingChartItems = null);
    }
}
