/*
 * Messenger message holding the connectivity state given at creation.
 */
namespace SmartHome.Messages
{
	public class ConnectivityChangedMessage : MvvmCross.Plugins.Messenger.MvxMessage
	{
		public bool IsConnected { get; set; }

		public ConnectivityChangedMessage(object sender, bool isConnected)
			: base(sender)
		{
			IsConnected = isConnected;
		}
	}
}
