/*
 * One chart point: a text label, a numeric value and a unit kept as text.
 */
namespace SmartHome.Models.Chart.Base
{
    public class ChartItem
    {
        #region Constructors
        #endregion

        #region Properties

        public string Label { get; set; }

        public double Value { get; set; }

        public string Unit { get; set; }

        #endregion
    }
}
