using System.Linq;
using Android.Views;
using Android.Widget;
using SmartHome.Common;
using SmartHome.Messages;

namespace SmartHome.Droid.Helper
{
    /// <summary>
    /// Shows a service error as a bar at the top of the screen until the error is cleared.
    /// </summary>
    public static class MessageHelper
    {
        public static void OnServiceError(ServiceErrorMessage message, View root)
        {
            var content = (ViewGroup)root;
            var bar = root.FindViewById<TextView>(Resource.Id.error_bar);
            if (bar == null)
            {
                bar = new TextView(root.Context) { Id = Resource.Id.error_bar };
                content.AddView(bar);
            }
            bar.Text = ErrorMessages.EsbMessageFromCode(message.EsbExceptions.FirstOrDefault()?.Code ?? 0);
        }

        public static void OnClearError(View root)
        {
            var bar = root.FindViewById<TextView>(Resource.Id.error_bar);
            if (bar != null)
                ((ViewGroup)root).RemoveView(bar);
        }
    }
}
