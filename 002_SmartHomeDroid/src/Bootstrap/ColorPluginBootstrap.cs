/*
 * Has MvvmCross load its Color plugin through a bootstrap action.
 */
using MvvmCross.Platform.Plugins;

namespace SmartHome.Droid.Bootstrap
{
    public class ColorPluginBootstrap
            : MvxPluginBootstrapAction<MvvmCross.Plugins.Color.PluginLoader>
    {
    }
}
