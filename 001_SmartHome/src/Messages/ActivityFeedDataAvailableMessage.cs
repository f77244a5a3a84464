/*
 * Messenger message carrying a newly available ActivityFeed, set by the constructor and settable
 * afterwards.
 */
using SmartHome.Models.Activity;

namespace SmartHome.Messages
{
	public class ActivityFeedDataAvailableMessage : MvvmCross.Plugins.Messenger.MvxMessage
	{
		public ActivityFeed ActivityFeed { get; set; }

		public ActivityFeedDataAvailableMessage(object sender, ActivityFeed activityFeed)
			: base(sender)
		{
			ActivityFeed = activityFeed;
		}
	}
}
