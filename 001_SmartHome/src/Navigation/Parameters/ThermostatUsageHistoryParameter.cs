namespace SmartHome.Navigation.Parameters
{
    public class ThermostatUsageHistoryParameter
    {
        public string SerializedThermostat { get; set; }
    }
}
