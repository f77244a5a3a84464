/*
 * Payload-free messenger message; its type and sender are all it carries.
 */
namespace SmartHome.Messages
{
	public class ClearErrorMessage : MvvmCross.Plugins.Messenger.MvxMessage
	{
		public ClearErrorMessage(object sender)
			: base(sender)
		{
		}
	}
}
