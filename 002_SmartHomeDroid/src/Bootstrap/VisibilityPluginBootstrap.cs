/*
 * Empty bootstrap action that has MvvmCross load the Visibility plugin through its PluginLoader.
 */
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.Visibility;

namespace SmartHome.Droid.Bootstrap
{
    public class VisibilityPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
