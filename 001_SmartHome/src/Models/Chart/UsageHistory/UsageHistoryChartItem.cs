/*
 * Chart point for usage history that adds a cost to the inherited label, value and unit.
 */
using SmartHome.Models.Chart.Base;

namespace SmartHome.Models.Chart.UsageHistory
{
    public class UsageHistoryChartItem : ChartItem
    {
        #region Constructors
        #endregion

        #region Properties

        public double Cost { get; set; }
        #endregion
    }
}
