// Stand-in for Plugin.Settings: key/value preferences behind CrossSettings.Current. The default
// store is process-wide and in memory; the platform may put its own store behind Current.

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
        /// Stores the value under the key; returns true when the stored value changed.
        /// </summary>
        bool AddOrUpdateValue<T>(string key, T value, string fileName = null);
    }
}

namespace Plugin.Settings
{
    using System;
    using System.Collections.Generic;

    using Plugin.Settings.Abstractions;

    /// <summary>
    /// Gives access to the app's settings store.
    /// </summary>
    public static class CrossSettings
    {
        private static ISettings _current = new InMemorySettings();

        public static ISettings Current
        {
            get { return _current; }
            set { _current = value ?? throw new ArgumentNullException(nameof(value)); }
        }
    }

    /// <summary>
    /// Thread-safe settings kept in memory for the life of the process. Storing null removes the key.
    /// </summary>
    public class InMemorySettings : ISettings
    {
        private readonly Dictionary<string, Dictionary<string, object>> _files = new Dictionary<string, Dictionary<string, object>>();

        public T GetValueOrDefault<T>(string key, T defaultValue = default(T), string fileName = null)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            lock (_files)
            {
                Dictionary<string, object> file;
                object stored;
                if (_files.TryGetValue(fileName ?? string.Empty, out file) && file.TryGetValue(key, out stored) && stored is T)
                {
                    return (T)stored;
                }
            }

            return defaultValue;
        }

        public bool AddOrUpdateValue<T>(string key, T value, string fileName = null)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            lock (_files)
            {
                Dictionary<string, object> file;
                if (!_files.TryGetValue(fileName ?? string.Empty, out file))
                {
                    file = new Dictionary<string, object>();
                    _files.Add(fileName ?? string.Empty, file);
                }

                object stored;
                var existed = file.TryGetValue(key, out stored);
                if (value == null)
                {
                    return file.Remove(key);
                }
                if (existed && Equals(stored, value))
                {
                    return false;
                }

                file[key] = value;
                return true;
            }
        }
    }
}
