/*
 * Loads the home-screen widget preferences and reports each widget toggle as an analytics event.
 * Every listed preference shares OnPreferenceChange, which maps the preference key to a widget
 * label and sends it through IMeasurementHelper with "on" or "off".
 */
using Android.OS;
using Android.Support.V7.Preferences;

namespace SmartHome.Droid.Views
{
    public class HomePreferences : PreferenceFragmentCompat
    {
        public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
        {
            AddPreferencesFromResource(Resource.Xml.settingspreferences);

            // watch for toggles
            FindPreference("ThermostatVisibilityKey").PreferenceChange += OnPreferenceChange;
            // Each key must exist in the settings XML, because FindPreference returns null for an
            // unknown key and the subscription would then throw.
            FindPreference("OutSideTemperatureVisibilityKey").PreferenceChange += OnPreferenceChange;
            FindPreference("LiveUsageVisibilityKey").PreferenceChange += OnPreferenceChange;
            FindPreference("SmartPlugsVisibilityKey").PreferenceChange += OnPreferenceChange;
            FindPreference("WiFiVisibilityKey").PreferenceChange += OnPreferenceChange;
        }

        private void OnPreferenceChange(object sender, Preference.PreferenceChangeEventArgs e)
        {
            // A key not in the switch leaves the label empty, and the event is still tracked.
            string eventControl = string.Empty;
            switch (((Preference)sender).Key)
            {
                case "ThermostatVisibilityKey": eventControl = "Thermostat"; break;
                case "OutSideTemperatureVisibilityKey": eventControl = "Weather"; break;
                case "LiveUsageVisibilityKey": eventControl = "Live usage"; break;
                case "SmartPlugsVisibilityKey": eventControl = "Smart plugs"; break;
                case "WiFiVisibilityKey": eventControl = "WiFi"; break;
            }

            // NewValue is cast to bool, which holds for switch or checkbox preferences; the ?.
            // skips tracking when the resolve yields null.
            MvvmCross.Platform.Mvx.Resolve<IMeasurementHelper>()?.TrackEvent("HomeSettings", "widgets", ((bool)e.NewValue) ? "on" : "off", eventControl);

        }
    }
}
