/*
 * Messenger message with no payload; its type and sender carry the meaning.
 */
namespace SmartHome.Messages
{
	public class BlackListStateChangedMessage : MvvmCross.Plugins.Messenger.MvxMessage
	{
		public BlackListStateChangedMessage(object sender)
			: base(sender)
		{
		}
	}
}
