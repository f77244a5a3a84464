/*
 * Messenger message with no payload beyond its sender.
 */
namespace SmartHome.Messages
{
	public class AccessTokenRefreshedMessage : MvvmCross.Plugins.Messenger.MvxMessage
	{
		public AccessTokenRefreshedMessage(object sender)
			: base(sender)
		{
		}
	}
}
