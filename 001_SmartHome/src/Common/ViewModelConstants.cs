/*
 * Holds 32 string keys, one per view model name, and each value equals its field name exactly.
 */
namespace SmartHome.Common
{
    public static class ViewModelConstants
    {
        /// <summary>
        /// The values are plain literals, so renaming a view model class does not change its key
        /// here; the key must be edited by hand. ModemSsidViewModel and ModemSsidsViewModel differ
        /// by one letter and are distinct keys. Being const, every key can appear in attribute
        /// arguments and switch labels.
        /// </summary>
        public const string
            ModemAdvicesViewModel = "ModemAdvicesViewModel",
            ModemSsidViewModel = "ModemSsidViewModel",
            ModemSsidsViewModel = "ModemSsidsViewModel",
            ModemSsidClientViewModel  = "ModemSsidClientViewModel",
            FeedbackViewModel = "FeedbackViewModel",
            AboutViewModel = "AboutViewModel",
            MoreViewModel = "MoreViewModel",
            ModemViewModel = "ModemViewModel",
            ThermostatViewModel = "ThermostatViewModel",
            SmartPlugCollectionViewModel = "SmartPlugCollectionViewModel",
            WeatherInfoViewModel = "WeatherInfoViewModel",
            TabBarViewModel = "TabBarViewModel",
            UsageViewModel = "UsageViewModel",
            UsageHistoryViewModel = "UsageHistoryViewModel",
            HomeViewModel = "HomeViewModel",
            HomeSettingsViewModel = "HomeSettingsViewModel",
            SettingsViewModel = "SettingsViewModel",
            UsageTileViewModel = "UsageTileViewModel",
            DevicesViewModel = "DevicesViewModel",
            ActivitiesViewModel = "ActivitiesViewModel",
            LoginViewModel = "LoginViewModel",
            SmartPlugViewModel = "SmartPlugViewModel",
            ActivityFeedItemViewModel = "ActivityFeedItemViewModel",
            AccountViewModel = "AccountViewModel",
            AccountInfoViewModel = "AccountInfoViewModel",
            ProductViewModel = "ProductViewModel",
            ThermostatHistoryViewModel = "ThermostatHistoryViewModel",
            LiveUsageViewModel = "LiveUsageViewModel",
            OrderConfirmationViewModel = "OrderConfirmationViewModel",
            TargetUsageItemViewModel = "TargetUsageItemViewModel",
            InternetControlViewModel = "InternetControlViewModel",
            ModemClientSelectionViewModel = "ModemClientSelectionViewModel";
    }
}
