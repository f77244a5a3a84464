/*
 * Tooltip formatters for the thermostat chart: ThermostatValueToStringConverter writes a value
 * with one decimal and the unit, and CategoryConverter returns the category's string form.
 */
using Android.Runtime;
using Java.Lang;
using Com.Telerik.Android.Common;

namespace SmartHome.Droid
{
    internal class ThermostatValueToStringConverter : Object, IFunction
    {
        public string Unit { get; set; }

        public ThermostatValueToStringConverter(string Unit)
        {
            this.Unit = Unit;
        }

        public Object Apply(Object p0)
        {
            var value = (double)p0;
            return $"{value:0.0} {Unit}";
        }
    }

    internal class CategoryConverter : Object, IFunction
    {
        public Object Apply(Object p0)
        {
            return p0.ToString();
        }
    }
}
