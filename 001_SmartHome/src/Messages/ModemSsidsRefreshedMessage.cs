/*
 * Carries a refreshed ModemSsidsList together with the SSID string that the sender gives as the
 * trigger of the refresh.
 */
using SmartHome.Models.Modem;

namespace SmartHome.Messages
{
	public class ModemSsidsRefreshedMessage : MvvmCross.Plugins.Messenger.MvxMessage
	{
		public ModemSsidsList ModemSsidsList { get; set; }

		public string TriggeredBySsid { get; set; }

		public ModemSsidsRefreshedMessage(object sender, ModemSsidsList modemSsidsList, string triggeredBySsid)
			: base(sender)
		{
			ModemSsidsList = modemSsidsList;
			TriggeredBySsid = triggeredBySsid;
		}
	}
}
