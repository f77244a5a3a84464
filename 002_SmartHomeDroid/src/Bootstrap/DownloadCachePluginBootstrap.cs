/*
 * Has MvvmCross load its DownloadCache plugin through a bootstrap action.
 */
using MvvmCross.Platform.Plugins;

namespace SmartHome.Droid.Bootstrap
{
    public class DownloadCachePluginBootstrap
            : MvxPluginBootstrapAction<MvvmCross.Plugins.DownloadCache.PluginLoader>
    {
    }
}
