/*
 * Message listing view model types. The constructor copies the params array into a new list, so
 * passing no types gives an empty list.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;

namespace SmartHome.Messages
{
	public class CloseViewModelsMessage : MvvmCross.Plugins.Messenger.MvxMessage
	{
		public List<Type> ViewModelTypes { get; set; }

		public CloseViewModelsMessage(object sender, params Type[] viewModelTypes)
			: base(sender)
		{
			ViewModelTypes = new List<Type>();
			foreach (var type in viewModelTypes)
			{
				ViewModelTypes.Add(type);
			}
		}
	}
}
