/*
 * Chart point for thermostat history that adds a set point and the measured temperature.
 */
using SmartHome.Models.Chart.Base;

namespace SmartHome.Models.Chart.UsageHistory
{
    public class ThermostatHistoryChartItem : ChartItem
    {
        #region Constructors
        #endregion

        #region Properties

        public double SetPoint { get; set; }
        public double Temperature { get; set; }
        #endregion
    }
}
