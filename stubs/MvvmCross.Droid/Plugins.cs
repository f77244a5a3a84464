// Stand-in for the Android parts of the MvvmCross plugins the app bootstraps: each PluginLoader
// registers what its plugin provides on Android (native colours, the web browser of the device,
// the JSON converter); Messenger, File and DownloadCache provide nothing the app resolves.
using Android.App;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.UI;

namespace MvvmCross.Plugins.Color
{
    public partial class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded() => Mvx.RegisterSingleton<IMvxNativeColor>(new MvxAndroidColor());

        private sealed class MvxAndroidColor : IMvxNativeColor
        {
            public object ToNative(MvxColor mvxColor) => new Android.Graphics.Color(mvxColor.R, mvxColor.G, mvxColor.B, mvxColor.A);
        }
    }
}

namespace MvvmCross.Plugins.WebBrowser
{
    public partial class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded() => Mvx.RegisterSingleton<IMvxWebBrowserTask>(new MvxDeviceWebBrowserTask());

        /// <summary>Opens the page in the device's browser.</summary>
        private sealed class MvxDeviceWebBrowserTask : IMvxWebBrowserTask
        {
            public void ShowWebPage(string url) => Device.OnUiThread(() => Device.Browser.Add(url));
        }
    }
}

namespace MvvmCross.Plugins.Json
{
    public partial class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded() => Mvx.RegisterType<IMvxJsonConverter, MvxJsonConverter>();
    }
}

namespace MvvmCross.Plugins.Messenger
{
    public partial class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
        }
    }
}

namespace MvvmCross.Plugins.File
{
    public partial class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
        }
    }
}

namespace MvvmCross.Plugins.DownloadCache
{
    public partial class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
        }
    }
}
