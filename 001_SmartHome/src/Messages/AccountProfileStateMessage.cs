/*
 * Messenger message reporting whether a REST response and the insight and internet profiles were
 * valid.
 */
namespace SmartHome.Messages
{
	public class AccountProfileStateMessage : MvvmCross.Plugins.Messenger.MvxMessage
	{
		public bool IsValidRestResponse { get; set; }

		public bool IsInsightProfileValid { get; set; }

		public bool IsInternetProfileValid { get; set; }

		/// <summary>
		/// The sender-only form sets all three flags to true, so only a failure needs the
		/// four-argument constructor.
		/// </summary>
		public AccountProfileStateMessage(object sender)
			: base(sender)
		{
			IsValidRestResponse = true;
			IsInsightProfileValid = true;
			IsInternetProfileValid = true;
		}

		public AccountProfileStateMessage(object sender, bool isValidRestResponse, bool isInsightProfileValid, bool isInternetProfileValid)
			: base(sender)
		{
			IsValidRestResponse = isValidRestResponse;
			IsInsightProfileValid = isInsightProfileValid;
			IsInternetProfileValid = isInternetProfileValid;
		}
	}
}
