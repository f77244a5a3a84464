// Stand-in for Plugin.Settings: key/value preferences behind CrossSettings.Current, kept in the
// device's shared preferences.

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Typed key/value preferences, optionally grouped in named files.
    /// </summary>
    public interface ISettings
    {
        /// <summary>
        /// Returns the value stored under the key, or defaultValue when there is none.
        /// </summary>
        T GetValueOrDefault<T>(string key, T defaultValue = default(T), string fileName = null);

        /// <summary>
        /// Stores the value under the key.
        /// </summary>
        bool AddOrUpdateValue<T>(string key, T value, string fileName = null);
    }
}

namespace Plugin.Settings
{
    using System;
    using System.Globalization;
    using Android.App;
    using Android.Content;
    using Android.Preferences;
    using Plugin.Settings.Abstractions;

    /// <summary>
    /// Gives access to the app's settings store: the device's shared preferences.
    /// </summary>
    public static class CrossSettings
    {
        public static ISettings Current { get; set; } = new PreferenceSettings();
    }

    /// <summary>
    /// Settings kept in the device's shared preferences, one preference file per file name.
    /// </summary>
    public class PreferenceSettings : ISettings
    {
        private static ISharedPreferences Preferences(string fileName) =>
            fileName == null
                ? PreferenceManager.GetDefaultSharedPreferences(Application.Context)
                : Application.Context.GetSharedPreferences(fileName, FileCreationMode.Private);

        public T GetValueOrDefault<T>(string key, T defaultValue = default(T), string fileName = null)
        {
            object stored;
            return Preferences(fileName).All.TryGetValue(key, out stored)
                ? (T)Convert.ChangeType(stored, typeof(T), CultureInfo.InvariantCulture)
                : defaultValue;
        }

        public bool AddOrUpdateValue<T>(string key, T value, string fileName = null)
        {
            var editor = Preferences(fileName).Edit();
            if (value is bool)
                editor.PutBoolean(key, (bool)(object)value);
            else
                editor.PutString(key, Convert.ToString(value, CultureInfo.InvariantCulture));
            return editor.Commit();
        }
    }
}
