/*
 * Keeps the app's relative REST paths and maps each RestRequestType to one of them through
 * GetRestRequestConstant. Every path begins with a slash and holds no host. Paths containing {0}
 * or {1} are composite-format templates, so the caller must fill in the device, thermostat, modem
 * or client identifiers before use.
 */
using SmartHome.Services.Implementation;

namespace SmartHome.Common
{
	public static class RestConstants
	{
		public const string RestProfile = "/users/profiles";
		/// <summary>
		/// Single-placeholder template: formatting "/devices/{0}" with "abc" yields "/devices/abc";
		/// if the template is left unformatted, the braces stay in the path.
		/// </summary>
		public const string RestOneDevice = "/devices/{0}";
		public const string RestOneDeviceMeasurements = "/devices/{0}/measurements";
		public const string RestOneDeviceUsage = "/devices/{0}/usage";
		public const string RestThermostatMeasurement = "/thermostats/{0}/measurements";
		public const string RestTwoDevicesUsage = "/usage";
		public const string RestOneDeviceUsageNow = "/devices/{0}/usage/now";
		/// <summary>
		/// The four accumulated-usage paths differ only in their last segment (today, this-week,
		/// this-month or this-year) under the same device usage path.
		/// </summary>
		public const string RestOneDeviceAccumulatedUsageToday = "/devices/{0}/usage/today";
		public const string RestOneDeviceAccumulatedUsageThisWeek = "/devices/{0}/usage/this-week";
		public const string RestOneDeviceAccumulatedUsageThisMonth = "/devices/{0}/usage/this-month";
		public const string RestOneDeviceAccumulatedUsageThisYear = "/devices/{0}/usage/this-year";
		public const string RestAllDevices = "/devices";
		public const string RestAllDevicesMeasurements = "/devices/measurements";
		public const string RestSmartPlugState = "/devices/{0}/state";
		public const string RestThermostatState = "/thermostats/{0}/state";
		public const string RestThermostatSchedule = "/thermostats/{0}/schedules";
		public const string RestAllThermostats = "/thermostats";

		// Modem
		public const string RestAllModems = "/modems";
		public const string RestOneModem = "/modems/{0}";
		public const string RestModemState = "/modems/{0}/state";
		public const string RestModemBlackList = "/modems/{0}/blacklist";
		/// <summary>
		/// Takes two placeholders: string.Format(RestModemBlackListClient, "m1", "c2") gives
		/// "/modems/m1/blacklist/c2", while passing only one argument throws FormatException.
		/// </summary>
		public const string RestModemBlackListClient = "/modems/{0}/blacklist/{1}";

		public const string RestAllProducts = "/products";
		public const string RestOrders = "/orders";

		// Goals
		public const string RestGoalUsage = "/goalusage";

		/// <summary>
		/// Each path constant declared above is reached by exactly one case here, with
		/// MultipleDevicesUsage mapping to the "/usage" path. An enum value that has no case falls
		/// through the switch and returns an empty string rather than throwing.
		/// </summary>
		public static string GetRestRequestConstant(RestRequestType requestType)
		{
			// Starts empty so that unmatched request types come back as string.Empty instead of
			// null.
			var result = string.Empty;
			switch (requestType)
			{
				case RestRequestType.Profile:
					result = RestProfile;
					break;
				case RestRequestType.OneDevice:
					result = RestOneDevice;
					break;
				case RestRequestType.OneDeviceUsage:
					result = RestOneDeviceUsage;
					break;
				case RestRequestType.ThermostatMeasurements:
					result = RestThermostatMeasurement;
					break;
				case RestRequestType.MultipleDevicesUsage:
					result = RestTwoDevicesUsage;
					break;
				case RestRequestType.OneDeviceMeasurements:
					result = RestOneDeviceMeasurements;
					break;
				case RestRequestType.AllDevices:
					result = RestAllDevices;
					break;
				case RestRequestType.AllDeviceMeasurements:
					result = RestAllDevicesMeasurements;
					break;
				case RestRequestType.OneDeviceUsageNow:
					result = RestOneDeviceUsageNow;
					break;
				case RestRequestType.OneDeviceAccumulatedUsageToday:
					result = RestOneDeviceAccumulatedUsageToday;
					break;
				case RestRequestType.OneDeviceAccumulatedUsageThisWeek:
					result = RestOneDeviceAccumulatedUsageThisWeek;
					break;
				case RestRequestType.OneDeviceAccumulatedUsageThisMonth:
					result = RestOneDeviceAccumulatedUsageThisMonth;
					break;
				case RestRequestType.OneDeviceAccumulatedUsageThisYear:
					result = RestOneDeviceAccumulatedUsageThisYear;
					break;
				case RestRequestType.AllThermostats:
					result = RestAllThermostats;
					break;
				case RestRequestType.SmartPlugState:
					result = RestSmartPlugState;
					break;
				case RestRequestType.ThermostatState:
					result = RestThermostatState;
					break;
				case RestRequestType.ThermostatSchedule:
					result = RestThermostatSchedule;
					break;
				case RestRequestType.AllModems:
					result = RestAllModems;
					break;
				case RestRequestType.OneModem:
					result = RestOneModem;
					break;
				case RestRequestType.ModemState:
					result = RestModemState;
					break;
				case RestRequestType.ModemBlackList:
					result = RestModemBlackList;
					break;
				case RestRequestType.ModemBlackListClient:
					result = RestModemBlackListClient;
					break;
				case RestRequestType.AllProducts:
					result = RestAllProducts;
					break;
				case RestRequestType.Orders:
					result = RestOrders;
					break;
				case RestRequestType.GoalUsage:
					result = RestGoalUsage;
					break;
			}
			return result;
		}
	}
}
