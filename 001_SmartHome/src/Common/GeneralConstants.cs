/*
 * Holds string keys shared across the app for login, modem, insights, thermostat, smart plug,
 * home-setting and order texts, plus one layout number. Every string's value equals its field
 * name, so the key text can be read straight off the identifier.
 */
namespace SmartHome.Common
{
    public static class GeneralConstants
    {
        /// <summary>
        /// These are const, so their values are copied into each caller at compile time, and a
        /// changed value reaches callers only once they are rebuilt. Some values repeat elsewhere:
        /// Today matches TimeConstants.Today and General matches ErrorConstants.ESB.General, so
        /// each pair yields the same key text.
        /// </summary>
        public const string
            SignalStrength = "SignalStrength",
            MacAddress = "MacAddress",
            IpAddress = "IpAddress",
            ModemAdviceCategory = "ModemAdviceCategory",
            NotYetAuthenticated = "NotYetAuthenticated",
            AuthenticateFirst = "AuthenticateFirst",
            ActivateObledexInsights = "ActivateObledexInsights",
            InsightsBannerTitle = "InsightsBannerTitle",
            InsightsBannerText = "InsightsBannerText",
            Loading = "Loading",
            InvalidLogin = "InvalidLogin",
            InvalidLoginTitle = "InvalidLoginTitle",
            OldLogin = "OldLogin",
            ErrorLogin = "ErrorLogin",
            General = "General",
            DateFormat = "DateFormat",
            Unknown = "Unknown",
            UnknownDevice = "UnknownDevice",
            Password = "Password",
            PersonalInformation = "PersonalInformation",
            TokenInformation = "TokenInformation",
            BusyLogin = "BusyLogin",
            Offline = "Offline",
            Today = "Today",
            Yesterday = "Yesterday",

            ActivityFeedKey = "ActivityFeedKey",
            ActivityFeedTitleKey = "ActivityFeedTitleKey",
            ModemSsidKey = "ModemSsidKey",
            ModemSsidPageTitleKey = "ModemSsidPageTitleKey",
            Teaser = "Teaser",

            Solarpanels = "Solarpanels",
            Coffeemachine = "Coffeemachine",
            Refrigerator = "Refrigerator",
            Lamp = "Lamp",

            NeedMoreInsights = "NeedMoreInsights",

            OrderSmartmeters = "OrderSmartmeters",
            OrderProducts = "OrderProducts",
            OrderThermostat = "OrderThermostat",
            OrderSmartPlugs = "OrderSmartPlugs",
            NeedThermostatControl = "NeedThermostatControl",
            NeedSmartPlugsControl = "NeedSmartPlugsControl",
            SmartplugsBannerTitle = "SmartplugsBannerTitle",

            ThermostatOffline = "ThermostatOffline",
            FixThermostatOffline = "FixThermostatOffline",

            LoggedInAs = "LoggedInAs",
            ObledexAccount = "ObledexAccount",
            Login = "Login",

            RequestedTemperature = "RequestedTemperature",
            MeasuredTemperature = "MeasuredTemperature",

            HomeSettingThermostat = "HomeSettingThermostat",
            HomeSettingWeather = "HomeSettingWeather",
            HomeSettingLiveUsage = "HomeSettingLiveUsage",
            HomeSettingSmartplugs = "HomeSettingSmartplugs",
            HomeSettingWifi = "HomeSettingWifi";

        /// <summary>
        /// A const int can serve where C# requires a compile-time constant, such as a switch label,
        /// unlike the static fields of GlobalSettings.
        /// </summary>
        public const int
            NumberOfCellsPerRowHomeScreen = 3;
    }
}
