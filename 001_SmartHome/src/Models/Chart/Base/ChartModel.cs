/*
 * Holds the items of one chart, limited to ChartItem or a subclass, plus the names of the value
 * and category fields to bind, zoom factors for each axis, a unit, and the device or thermostat
 * the chart belongs to.
 */
using System.Collections.Generic;
using SmartHome.Models.Device;
using SmartHome.Models.Thermostat;

namespace SmartHome.Models.Chart.Base
{
    /// <summary>
    /// Utility class to manage chart data, zooms, and field bindings
    /// </summary>
    public class ChartModel<T> where T : ChartItem
    {
        public List<T> Data { get; set; }
        public string ValueBindingField { get; set; }
        public string CategoryBindingField { get; set; }
        public double ZoomX { get; set; }
        public double ZoomY { get; set; }
        public string Unit { get; set; }
        public Device.Device Device { get; set; }
        public Thermostat.Thermostat Thermostat { get; set; }
    }
}
