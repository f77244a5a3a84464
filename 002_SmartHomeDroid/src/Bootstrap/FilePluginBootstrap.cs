/*
 * Has MvvmCross load its File plugin through a bootstrap action.
 */
using MvvmCross.Platform.Plugins;

namespace SmartHome.Droid.Bootstrap
{
    public class FilePluginBootstrap
            : MvxPluginBootstrapAction<MvvmCross.Plugins.File.PluginLoader>
    {
    }
}
