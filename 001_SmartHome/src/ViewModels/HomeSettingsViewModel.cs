using MvvmCross.Core.ViewModels;
using MvvmCross.Localization;
using SmartHome.Helpers;
using SmartHome.Models.Settings;
using SmartHome.ViewModels.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace SmartHome.ViewModels
{
    /// <summary>
    /// Home settings view for toggling settings visibility
    /// </summary>
    public class HomeSettingsViewModel : BaseViewModel
    {
        /// <summary>
        /// Gets or sets whether the thermostat is visible
        /// </summary>
        public bool ThermostatIsVisible
        {
            // Each toggle reads and writes the stored setting directly, so the value survives
            // restarts. Every write is also tracked as an on or off event.
            get { return Settings.ThermostatVisibility; }
            set
            {
                Measurement(value, "Thermostat");
                Settings.ThermostatVisibility = value;
            }

        }

        /// <summary>
        /// Gets or sets whether the outside temperature is visible
        /// </summary>
        public bool OutSideTemperatureIsVisible
        {
            get { return Settings.OutSideTemperature; }
            set
            {
                Measurement(value, "Weather");
                Settings.OutSideTemperature = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the live usage is visible
        /// </summary>
        public bool LiveUsageIsVisible
        {
            get { return Settings.LiveUsage; }
            set
            {
                Measurement(value, "Live usage");
                Settings.LiveUsage = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the smart plugs are visible
        /// </summary>
        public bool SmartPlugsAreVisible
        {
            get { return Settings.SmartPlugsVisibility; }
            set
            {
                Measurement(value, "Smart plugs");
                Settings.SmartPlugsVisibility = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the WiFi is visible
        /// </summary>
        public bool WiFiIsVisible
        {
            get { return Settings.WiFiVisibility; }
            set
            {
                Measurement(value, "WiFi");
                Settings.WiFiVisibility = value;
            }

        }

        /// <summary>
        /// Gets or sets the datasource for the home settings cells
        /// </summary>
        /// <value>The data source.</value>
        public ObservableCollection<HomeSetting> Datasource { get; set; }

        /// <summary>
        /// Each cell is built with the setting's value at construction, and its action flips the
        /// stored setting.
        /// </summary>
        public HomeSettingsViewModel()
        {
            var lp = App.LocalizationProvider;
            Datasource = new ObservableCollection<HomeSetting>
            {
                new HomeSetting(lp.GetText(Resources.Resources.ViewModelResources, "HomeSettingsViewModel", "HomeSettingThermostat"), "icon_slimme_thermostaat", ThermostatIsVisible, () =>
                {
                    // The action flips the stored value rather than copying the cell's new value,
                    // so the cell and the setting stay in line only while each change goes through
                    // the cell.
                    ThermostatIsVisible = !ThermostatIsVisible;
                }),
                new HomeSetting(lp.GetText(Resources.Resources.ViewModelResources, "HomeSettingsViewModel", "HomeSettingWeather"), "icon_weather_setting"  , OutSideTemperatureIsVisible, () =>
                {
                    OutSideTemperatureIsVisible = !OutSideTemperatureIsVisible;
                }),
                new HomeSetting(lp.GetText(Resources.Resources.ViewModelResources, "HomeSettingsViewModel", "HomeSettingLiveUsage"), "icon_weather_setting"  , LiveUsageIsVisible, () =>
                {
                    LiveUsageIsVisible = !LiveUsageIsVisible;
                }),
                new HomeSetting(lp.GetText(Resources.Resources.ViewModelResources, "HomeSettingsViewModel", "HomeSettingSmartplugs"), "icon_smart_plugs", SmartPlugsAreVisible, () =>
                {
                    SmartPlugsAreVisible = !SmartPlugsAreVisible;
                }),
                new HomeSetting(lp.GetText(Resources.Resources.ViewModelResources, "HomeSettingsViewModel", "HomeSettingWifi"), "icon_wifi_setting"      , WiFiIsVisible, () =>
                {
                    WiFiIsVisible = !WiFiIsVisible;
                }),
            };
        }

        /// <summary>
        /// Tracks the new state, so turning the thermostat off sends "off" with the label
        /// "Thermostat".
        /// </summary>
        void Measurement(bool value, string label)
        {
            Measurements.TrackEvent(ScreenName, "widgets", value ? "on" : "off", label);
        }
    }

    /// <summary>
    /// Home setting.
    /// </summary>
    public class HomeSetting : Setting
    {
        private bool _value;

        /// <summary>
        /// Gets or sets the value of the setting; setting it executes the action.
        /// </summary>
        public bool Value
        {
            get
            {
                return _value;
            }
            // Runs the action on every set, even when the value did not change. The action also
            // runs whenever a binding writes the value back.
            set
            {
                _value = value;
                Action.Execute(null);
            }
        }

        /// <summary>
        /// Gets the action.
        /// </summary>
        /// <value>The action.</value>
        public ICommand Action { get; }

        /// <summary>
        /// Initializes a new instance of the HomeSetting class.
        /// </summary>
        /// <param name="titleKey">Text.</param>
        /// <param name="iconName">Icon.</param>
        /// <param name="initValue">Value.</param>
        /// <param name="action">Action.</param>
        public HomeSetting(string titleKey, string iconName, bool initValue, Action action) : base(titleKey, iconName, null, false)
        {
            // Sets again what the base constructor received; the base is passed null and false for
            // its other two arguments.
            TitleKey = titleKey;
            IconName = iconName;
            _value = initValue;
            Action = new MvxCommand(action);
        }
    }
}
