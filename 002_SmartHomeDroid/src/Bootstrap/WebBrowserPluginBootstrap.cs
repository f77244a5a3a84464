/*
 * Has MvvmCross load its WebBrowser plugin through a bootstrap action.
 */
using MvvmCross.Platform.Plugins;

namespace SmartHome.Droid.Bootstrap
{
    public class WebBrowserPluginBootstrap
        : MvxPluginBootstrapAction<MvvmCross.Plugins.WebBrowser.PluginLoader>
    {
    }
}
