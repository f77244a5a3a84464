/*
 * Declares building a thermostat history chart model from a device and its usage list. Callers may
 * omit the interval, which defaults to Quarter, and may pass earlier chart items, which default to
 * null.
 */
using SmartHome.Models.Chart.Base;
using SmartHome.Models.Chart.UsageHistory;
using SmartHome.Models.DeviceUsage;
using SmartHome.Models.Base.Usage.Enums;
using SmartHome.Models.Thermostat;
using System.Collections.Generic;

namespace SmartHome.Services.Implementation
{
    public interface IThermostatChartService
    {
        // TimeInterval is an preset for when we currently use ThermostatUsageList as an model.
        ChartModel<ThermostatHistoryChartItem> GetThermostatUsageHistoryChartModel(
            Thermostat device, 
            ThermostatUsageList usageHistory, 
            UsageTimeInterval timeInterval = UsageTimeInterval.Quarter,
            List<ThermostatHistoryChartItem> existingChartItems = null);
    }
}
