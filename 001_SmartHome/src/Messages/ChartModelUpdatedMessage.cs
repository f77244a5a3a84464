/*
 * Carries an updated chart model for one ChartItem type. Each type argument makes a distinct
 * message type, and IsDataReload defaults to false.
 */
using SmartHome.Models.Chart.Base;

namespace SmartHome.Messages
{
	public class ChartModelUpdatedMessage<T> : MvvmCross.Plugins.Messenger.MvxMessage where T : ChartItem
	{
		public ChartModel<T> ChartModel { get; set; }

		public bool IsDataReload { get; set; }

		public ChartModelUpdatedMessage(object sender, ChartModel<T> chartModel, bool isDataReload = false)
			: base(sender)
		{
			ChartModel = chartModel;
			IsDataReload = isDataReload;
		}
	}
}
