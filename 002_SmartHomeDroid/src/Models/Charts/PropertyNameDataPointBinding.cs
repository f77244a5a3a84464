using System;
using Com.Telerik.Widget.Chart.Engine.Databinding;

namespace SmartHome.Droid.Models.Charts
{
    /// <summary>
    /// Reads the named property of the item a GenericObject&lt;T&gt; wraps: a DateTime becomes a
    /// Calendar (for a date-time axis), a number a double, anything else its text.
    /// </summary>
    public class PropertyNameDataPointBinding<T> : DataPointBinding
    {
        private readonly string _propertyName;

        public PropertyNameDataPointBinding(string propertyName)
        {
            _propertyName = propertyName;
        }

        public override Java.Lang.Object GetValue(Java.Lang.Object p0)
        {
            var value = typeof(T).GetProperty(_propertyName)?.GetValue(((GenericObject<T>)p0).Item);
            switch (value)
            {
                case null:
                    return null;
                case DateTime time:
                    return Java.Util.Calendar.At(time);
                case string text:
                    return text;
                case IConvertible number:
                    return Convert.ToDouble(number);
                default:
                    return value.ToString();
            }
        }
    }
}
