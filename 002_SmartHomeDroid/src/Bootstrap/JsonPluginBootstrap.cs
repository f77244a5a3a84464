/*
 * Empty bootstrap action that has MvvmCross load the Json plugin through its PluginLoader.
 */
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.Json;

namespace SmartHome.Droid.Bootstrap
{
    public class JsonPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
