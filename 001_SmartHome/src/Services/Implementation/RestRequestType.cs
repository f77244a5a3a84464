/*
 * Lists the kinds of server requests the app can make. Each IRestService method takes one of these
 * values, and BuildRestMethod turns it and optional filters into a string.
 */
using SmartHome.Common;

namespace SmartHome.Services.Implementation
{
    public enum RestRequestType
    {
        /// <summary>
        /// No member has an explicit value, so each is numbered by its position; inserting a member
        /// shifts the numbers of all members after it.
        /// </summary>
        OneDevice,
        OneDeviceMeasurements,
        OneDeviceUsage,
        ThermostatMeasurements,
        OneDeviceUsageNow,
        OneDeviceAccumulatedUsageToday,
        OneDeviceAccumulatedUsageThisWeek,
        OneDeviceAccumulatedUsageThisMonth,
        OneDeviceAccumulatedUsageThisYear,
        AllDevices,
        AllDeviceMeasurements,
        Authentication,
        Profile,
        OneDeviceAccumulatedUsage,
        MultipleDevicesUsage,
        SmartPlugState,
        ThermostatState,
        ThermostatSchedule,
        AllThermostats,
        AllModems,
        OneModem,
        ModemState,
        ModemBlackList,
        ModemBlackListClient,
        AllProducts,
        Orders,
        GoalUsage
    }
}
