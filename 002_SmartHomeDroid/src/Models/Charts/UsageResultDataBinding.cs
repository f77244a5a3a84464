/*
 * Lets the chart read one UsageResult property, chosen by name at construction. GetValue casts
 * each data item to UsageResult and returns its Label, Value or Cost.
 */
using Android.Views;
using Android.Widget;
using Java.Lang;
using String = System.String;

namespace SmartHome.Droid.Models.Charts
{
    public class UsageResultDataBinding : Com.Telerik.Widget.Chart.Engine.Databinding.DataPointBinding
    {
        string propertyName;

        public UsageResultDataBinding(string propertyName)
        {
            this.propertyName = propertyName;
        }

        public override Object GetValue(Object p0)
        {

            // Names are compared exactly and are case-sensitive. Any other name falls through to
            // 0.0 rather than failing.
            if (propertyName == "Label")
            {
                // The cast throws if the series data holds anything other than UsageResult items.
                return ((UsageResult)p0).Label;
            }
            else if (propertyName == "Value")
            {
                return ((UsageResult)p0).Value;
            }
            else if(propertyName == "Cost")
            {
                return ((UsageResult)p0).Cost;
            }

            return 0.0;
        }
    }
}
