/*
 * Payload-free messenger message that signals a successful login by its type alone.
 */
namespace SmartHome.Messages
{
	public class SuccesfulLoginMessage : MvvmCross.Plugins.Messenger.MvxMessage
	{
		public SuccesfulLoginMessage(object sender)
			: base(sender)
		{ }
	}
}
