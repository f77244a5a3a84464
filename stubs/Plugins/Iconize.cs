// Stand-in for Plugin.Iconize: icons looked up by key in the icon modules registered with
// Iconize.With, and for its weather-icons module (the keys only, no font).

namespace Plugin.Iconize
{
    using System.Collections.Generic;

    /// <summary>
    /// One font icon, by its key (such as "wi-cloud").
    /// </summary>
    public interface IIcon
    {
        string Key { get; }
    }

    /// <summary>
    /// A set of icons from one icon font.
    /// </summary>
    public interface IIconModule
    {
        IEnumerable<IIcon> Icons { get; }
    }

    public static class Iconize
    {
        private static readonly List<IIconModule> Modules = new List<IIconModule>();

        /// <summary>
        /// Registers a module; modules are searched in registration order.
        /// </summary>
        public static void With(IIconModule module)
        {
            if (module == null)
            {
                return;
            }

            lock (Modules)
            {
                Modules.Add(module);
            }
        }

        /// <summary>
        /// Returns the first registered icon with the key, or null for a null, empty or unknown key.
        /// </summary>
        public static IIcon FindIconForKey(string iconKey)
        {
            if (string.IsNullOrEmpty(iconKey))
            {
                return null;
            }

            lock (Modules)
            {
                foreach (var module in Modules)
                {
                    foreach (var icon in module.Icons ?? new IIcon[0])
                    {
                        if (icon != null && icon.Key == iconKey)
                        {
                            return icon;
                        }
                    }
                }
            }

            return null;
        }
    }
}

namespace Plugin.Iconize.Fonts
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The Weather Icons font: the keys the app's weather tile maps the weather codes to.
    /// </summary>
    public class WeatherIconsModule : IIconModule
    {
        private static readonly string[] Keys =
        {
            "wi-cloud", "wi-cloudy", "wi-cloudy-gusts", "wi-cloudy-windy", "wi-day-cloudy", "wi-day-sunny",
            "wi-day-sunny-overcast", "wi-fog", "wi-hail", "wi-lightning", "wi-night-clear", "wi-night-cloudy",
            "wi-rain-mix", "wi-showers", "wi-snow", "wi-sprinkle", "wi-storm-showers", "wi-thermometer",
            "wi-thunderstorm", "wi-tornado",
        };

        public IEnumerable<IIcon> Icons => Keys.Select(key => (IIcon)new Icon(key));

        private class Icon : IIcon
        {
            public Icon(string key)
            {
                Key = key;
            }

            public string Key { get; }
        }
    }
}
