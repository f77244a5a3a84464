/*
 * Messenger message carrying a loaded ModemSsidsList, set by the constructor and settable
 * afterwards.
 */
using SmartHome.Models.Modem;

namespace SmartHome.Messages
{
	public class ModemSsidsLoadedMessage : MvvmCross.Plugins.Messenger.MvxMessage
	{
		public ModemSsidsList ModemSsidsList { get; set; }

		public ModemSsidsLoadedMessage(object sender, ModemSsidsList modemSsidsList)
			: base(sender)
		{
			ModemSsidsList = modemSsidsList;
		}
	}
}
