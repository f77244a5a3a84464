/*
 * Holds the string values used for the generic screen name, the authentication service and event
 * categories, actions and labels. It also holds label texts for the thermostat, weather, live
 * usage, smart plug and WiFi items, plus two tag-manager container identifiers.
 */
namespace SmartHome.Common
{
	public static class MeasurementConstants
	{
		public const string ScreenNameGeneric = "Generic";

		public const string AuthenticationService = "AuthenticationService";

		public const string EventCategoryFilter = "filter";
		public const string EventCategoryThermostat = "thermostaat";
		public const string EventCategoryPlugs = "plugs";
		public const string EventCategoryLink = "outgoing link";
		public const string EventCategoryTip = "tip van sjaak";
		public const string EventCategoryButtons = "buttons";
		public const string EventCategoryWidgets = "widgets";
		public const string EventCategoryLogin = "login";
		public const string EventCategoryErrors = "errors";
		public const string EventActionThermostatUp = "up";
		public const string EventActionThermostatDown = "down";
		public const string EventActionClick = "click";
		public const string EventActionValidateSession = "validate-session";
		public const string EventActionLogin = "login";
		public const string EventActionLogout = "logout";
		/// <summary>
		/// The plug and widget on/off labels use the same strings, so a label value alone cannot
		/// tell a plug switch from a widget switch.
		/// </summary>
		public const string EventLabelPlugSwitchOn = "on";
		public const string EventLabelPlugSwitchOff = "off";
		public const string EventLabelWidgetSwitchOn = "on";
		public const string EventLabelWidgetSwitchOff = "off";
		public const string EventServiceError = "service";

		public const string ThermostatLabel = "Thermostat";
		public const string OutSideTemperatureLabel = "Weather";
		public const string LiveUsageLabel = "Live usage";
		public const string SmartPlugsLabel = "Smart plugs";
		public const string WiFiLabel = "WiFi";

		/// <summary>
		/// Unlike the consts above, these are mutable static fields, so code can replace them at
		/// run time. Callers read the current value instead of a copy compiled into their own code.
		/// </summary>
		public static string IOSTagManagerContainer = "GTM-XXXXXX";
		public static string AndroidTagmanagerContainer = "GTM-YYYYYY";
	}
}
