/*
 * The constructor leaves TabbarItemToNavigate unset, so it holds the enum's zero value until a
 * sender assigns it.
 */
using SmartHome.Common.Enums;

namespace SmartHome.Messages
{
	public class RequestTabbarNavigationMessage : MvvmCross.Plugins.Messenger.MvxMessage
	{
		public TabbarItem TabbarItemToNavigate { get; set; }

		public RequestTabbarNavigationMessage(object sender)
			: base(sender)
		{
		}
	}
}
