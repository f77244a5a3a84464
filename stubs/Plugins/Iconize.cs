// Stand-in for Plugin.Iconize: icons looked up by key in the icon modules registered with
// Iconize.With.

namespace Plugin.Iconize
{
    using System.Collections.Generic;

    /// <summary>
    /// One font icon: its key (such as "wi-cloud") and its character in the icon font.
    /// </summary>
    public interface IIcon
    {
        string Key { get; }

        char Character { get; }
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
