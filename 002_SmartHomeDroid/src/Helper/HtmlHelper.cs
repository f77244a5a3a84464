using Android.OS;
using Android.Text;
using Java.Lang;

namespace SmartHome.Droid.Helper
{
    /// <summary>
    /// Turns an HTML snippet into styled text for a text view.
    /// </summary>
    public static class HtmlHelper
    {
        /// <summary>
        /// From API 24 (N) the options overload is needed; ModeLegacy keeps the older parsing.
        /// </summary>
        public static ICharSequence GetHtml(string html)
        {
            return Build.VERSION.SdkInt >= BuildVersionCodes.N ? Html.FromHtml(html, FromHtmlOptions.ModeLegacy) : Html.FromHtml(html);
        }
    }
}
