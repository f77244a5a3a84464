/*
 * A WebView whose Text property wraps an HTML fragment in a minimal page and loads it.
 */
using Android.Content;
using Android.Util;
using Android.Webkit;

namespace SmartHome.Droid.Controls
{
    public class MvxWebView : WebView
    {
        private string _text;

        public MvxWebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Text
        {
            get { return _text; }
            set
            {
                // Null or empty values are ignored, so the last loaded page stays shown.
                if (string.IsNullOrEmpty(value)) return;

                _text = value;

                string webviewCodeToDisplayHtml = string.Format("<html><body>{0}</body></html>", _text);

                LoadDataWithBaseURL("", webviewCodeToDisplayHtml, "text/html", "utf-8", "");
            }
        }
    }
}
