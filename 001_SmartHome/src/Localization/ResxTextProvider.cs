using System.Globalization;
using System.Resources;
using MvvmCross.Localization;

namespace SmartHome.Localization
{
    /// <summary>
    /// Text provider that reads the key "typeKey.name" from a resx ResourceManager, in the
    /// culture named by the resx's General.Culture entry. The namespace key is ignored, because
    /// callers ask for the same keys under different namespaces. A missing key gives null.
    /// </summary>
    public class ResxTextProvider : IMvxTextProvider
    {
        private readonly ResourceManager _resourceManager;
        private CultureInfo _culture;

        public ResxTextProvider(ResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
        }

        private CultureInfo Culture
        {
            get
            {
                if (_culture == null)
                {
                    var name = _resourceManager.GetString("General.Culture", CultureInfo.InvariantCulture);
                    _culture = string.IsNullOrEmpty(name) ? CultureInfo.InvariantCulture : new CultureInfo(name);
                }

                return _culture;
            }
        }

        public string GetText(string namespaceKey, string typeKey, string name)
        {
            return _resourceManager.GetString(typeKey + "." + name, Culture);
        }

        /// <summary>
        /// The text used as a format string for formatArgs; a missing key stays null.
        /// </summary>
        public string GetText(string namespaceKey, string typeKey, string name, params object[] formatArgs)
        {
            var text = GetText(namespaceKey, typeKey, name);
            return text == null ? null : string.Format(text, formatArgs);
        }
    }
}
