// Stand-in for the MvvmCross plugins the app calls: Json (over Newtonsoft.Json), Color (the
// colour value converters), WebBrowser (the task the platform implements) and Localization
// (text provider and language binder); MvvmCross.Core.Localization is only imported.
using System;
using System.Globalization;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace MvvmCross.Plugins.Json
{
    public class MvxJsonConverter : IMvxJsonConverter
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            Converters = { new StringEnumConverter() }
        };

        public T DeserializeObject<T>(string inputText)
        {
            return JsonConvert.DeserializeObject<T>(inputText, Settings);
        }

        public string SerializeObject(object toSerialise)
        {
            return JsonConvert.SerializeObject(toSerialise, Formatting.None, Settings);
        }
    }
}

namespace MvvmCross.Plugins.Color
{
    /// <summary>Returns the platform's colour when a native converter is registered, else the MvxColor.</summary>
    public abstract class MvxColorValueConverter : MvxValueConverter
    {
        protected abstract MvxColor Convert(object value, object parameter, CultureInfo culture);

        public sealed override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = Convert(value, parameter, culture);
            return Mvx.CanResolve<IMvxNativeColor>() ? Mvx.Resolve<IMvxNativeColor>().ToNative(color) : color;
        }
    }

    public abstract class MvxColorValueConverter<T> : MvxColorValueConverter
    {
        protected sealed override MvxColor Convert(object value, object parameter, CultureInfo culture)
        {
            return Convert((T)value, parameter, culture);
        }

        protected abstract MvxColor Convert(T value, object parameter, CultureInfo culture);
    }
}

namespace MvvmCross.Plugins.WebBrowser
{
    public interface IMvxWebBrowserTask
    {
        void ShowWebPage(string url);
    }
}

namespace MvvmCross.Localization
{
    public interface IMvxTextProvider
    {
        string GetText(string namespaceKey, string typeKey, string name);
        string GetText(string namespaceKey, string typeKey, string name, params object[] formatArgs);
    }

    public interface IMvxLanguageBinder
    {
        string GetText(string entryKey);
    }

    public class MvxLanguageBinder : IMvxLanguageBinder
    {
        private readonly string _namespaceName;
        private readonly string _typeName;

        public MvxLanguageBinder(string namespaceName = null, string typeName = null)
        {
            _namespaceName = namespaceName;
            _typeName = typeName;
        }

        public string GetText(string entryKey)
        {
            return Mvx.Resolve<IMvxTextProvider>().GetText(_namespaceName, _typeName, entryKey);
        }
    }
}

namespace MvvmCross.Core.Localization
{
    /// <summary>Placeholder: the app imports this namespace without using anything from it.</summary>
    public static class NamespacePlaceholder
    {
    }
}
