/*
 * Messenger message carrying service errors as a list of EsbException; the sender-only constructor
 * starts with an empty list.
 */
using System.Collections.Generic;
using SmartHome.Common;
using SmartHome.Models.Base;
using SmartHome.Models.Error;

namespace SmartHome.Messages
{
	public class ServiceErrorMessage : MvvmCross.Plugins.Messenger.MvxMessage
	{
		public IList<EsbException> EsbExceptions { get; set; }

		public ServiceErrorMessage(object sender)
			: base(sender)
		{
			EsbExceptions = new List<EsbException>();
		}

		public ServiceErrorMessage(object sender, IEnumerable<ErrorData> errors)
			: base(sender)
		{
			// Convert foreign type to local type to prevent dependency
			EsbExceptions = new List<EsbException>();
			// Each ErrorData becomes one EsbException built from its code, title and detail, in
			// input order.
			foreach (var error in errors)
			{
				EsbExceptions.Add(new EsbException(error.Code, error.Title, error.Detail));
			}
		}
	}
}
