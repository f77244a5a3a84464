/*
 * Messenger message carrying loaded modem advice. It keeps the caller's list instance, so later
 * changes to that list show through.
 */
using System.Collections.Generic;
using SmartHome.Models.Modem;

namespace SmartHome.Messages
{
	public class ModemAdvicesLoadedMessage : MvvmCross.Plugins.Messenger.MvxMessage
	{
		public List<ModemAdvice> ModemAdviceList { get; set; }

		public ModemAdvicesLoadedMessage(object sender, List<ModemAdvice> modemAdviceList)
			: base(sender)
		{
			ModemAdviceList = modemAdviceList;
		}
	}
}
