using Java.Lang;

namespace SmartHome.Droid.Models.Charts
{
    /// <summary>
    /// Reads "Label", "Value" or "Name" from a ThermostatUsageHistoryResult, chosen by name.
    /// </summary>
    public class ThermostatUsageHistoryDataBinding : Com.Telerik.Widget.Chart.Engine.Databinding.DataPointBinding
    {
        private readonly string _propertyName;

        public ThermostatUsageHistoryDataBinding(string propertyName)
        {
            _propertyName = propertyName;
        }

        public override Object GetValue(Object p0)
        {
            var result = (ThermostatUsageHistoryResult)p0;
            switch (_propertyName)
            {
                case "Label":
                    return result.Label;
                case "Value":
                    return result.Value;
                case "Name":
                    return result.Name;
                default:
                    // Like UsageResultDataBinding: an unknown name plots zero.
                    return 0.0;
            }
        }
    }
}
