/*
 * Payload-free messenger message that signals a successful logout by its type alone.
 */
namespace SmartHome.Messages
{
	public class SuccesfulLogoutMessage : MvvmCross.Plugins.Messenger.MvxMessage
	{
		public SuccesfulLogoutMessage(object sender)
			: base(sender)
		{ }
	}
}
