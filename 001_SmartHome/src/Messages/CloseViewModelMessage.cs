/*
 * Payload-free message whose type argument, a view model type, names its target.
 */
using MvvmCross.Core.ViewModels;

namespace SmartHome.Messages
{
	public class CloseViewModelMessage<T> : MvvmCross.Plugins.Messenger.MvxMessage where T : MvxViewModel
	{
		public CloseViewModelMessage(object sender)
			: base(sender)
		{
		}
	}
}
