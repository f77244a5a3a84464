/*
 * Has MvvmCross load its Messenger plugin through a bootstrap action.
 */
using MvvmCross.Platform.Plugins;

namespace SmartHome.Droid.Bootstrap
{
	public class MessengerPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.Messenger.PluginLoader>
    {
	}
}
