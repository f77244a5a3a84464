/*
 * Clears two stored preferences, checks the defaults the settings give in their absence, then sets
 * both and reads them back; the time interval is stored under its key as the enum's name.
 */
using SmartHome.Helpers;
using SmartHome.Models.Base.Usage.Enums;
using Xunit;

namespace SmartHome.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ChartSelection_DefaultsAndSurvivesAsEnumName()
        {
            // Removing the keys from Android's default shared preferences makes the defaults show
            // even after an earlier run stored values.
            Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).Edit()
                .Remove("ChartSelectedTimeIntervalEnumKey").Remove("WiFiVisibilityKey").Commit();
            Assert.Equal(UsageTimeInterval.Day, Settings.ChartSelectedTimeInterval);
            Assert.True(Settings.WiFiVisibility);

            Settings.ChartSelectedTimeInterval = UsageTimeInterval.Month;
            Settings.WiFiVisibility = false;

            Assert.Equal(UsageTimeInterval.Month, Settings.ChartSelectedTimeInterval);
            Assert.Equal("Month", Plugin.Settings.CrossSettings.Current.GetValueOrDefault("ChartSelectedTimeIntervalEnumKey", ""));
            Assert.False(Settings.WiFiVisibility);
        }
    }
}
