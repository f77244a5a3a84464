/*
 * String keys for usage history and thermostat history.
 */
namespace SmartHome.Common
{
    public static class MessengerConstants
    {
        public const string
            UsageHistory = "UsageHistory",
            ThermostatHistory = "ThermostatHistory";
    }
}
