/*
 * Settable payload for a busy-state change, a visual-progress flag and a message.
 */
using System;

namespace SmartHome.Events
{
	public class BusyChangedEventArgs : EventArgs
	{
		public bool IsBusy { get; set; }
		public bool ShowVisualProgress { get; set; }
		public string BusyMessage { get; set; }
	}
}
