/*
 * Formats a chart value with two decimals and a unit: 3.456 with "kWh" gives "3.46 kWh".
 */
using Com.Telerik.Android.Common;

namespace SmartHome.Droid.Views
{
    class ValueToStringConverter : Java.Lang.Object, IFunction
    {
        public string Unit { get; set; }

        public ValueToStringConverter(string Unit)
        {
            this.Unit = Unit;
        }

        public Java.Lang.Object Apply(Java.Lang.Object p0)
        {
            return string.Format("{0:0.00} {1}", (double)p0, Unit);
        }
    }
}
