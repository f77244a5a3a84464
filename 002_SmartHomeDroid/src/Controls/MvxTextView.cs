/*
 * A TextView whose HtmlText property parses the assigned markup with Android's Html.FromHtml and
 * displays the styled result.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Widget;

namespace SmartHome.Droid.Controls
{
    public class MvxTextView : TextView
    {
        private string _htmlText;

        public MvxTextView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public MvxTextView(Context context) : base(context)
        {
        }

        public MvxTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public MvxTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public MvxTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public string HtmlText
        {
            get { return _htmlText; }
            set
            {
                _htmlText = value;
                // A null value is stored but leaves the displayed text as it was.
                if (_htmlText != null)
                {
                    // From API 24 (N) the overload with flags is used in legacy mode, matching the
                    // behaviour of the single-argument call that still runs on earlier versions.
                    SetText(Build.VERSION.SdkInt >= BuildVersionCodes.N ? Html.FromHtml(_htmlText, FromHtmlOptions.ModeLegacy) : Html.FromHtml(_htmlText), BufferType.Normal);
                }
            }
        }
    }
}
