/*
 * Backs IDataContainer with one SharedPreferences file, opened once in the constructor.
 */
using Android.Content;
using SmartHome.Core.Abstractions;

namespace SmartHome.Droid.Implementations
{
    /// <summary>Values kept in the app's private shared preferences, which last across starts.</summary>
    public class AndroidDataContainer : IDataContainer
    {
        /// <summary>
        /// Renaming this opens a different file, so values saved under the old name are no longer
        /// found.
        /// </summary>
        private const string PreferencesName = "SmartHome.DataContainer";

        private readonly ISharedPreferences _preferences;

        public AndroidDataContainer(Context context)
        {
            _preferences = context.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
        }

        public string GetValue(string key)
        {
            return _preferences.GetString(key, null);
        }

        public void AddValue(string key, string value)
        {
            // Apply updates memory at once and writes to disk in the background; an existing key
            // is overwritten.
            _preferences.Edit().PutString(key, value).Apply();
        }
    }
}
