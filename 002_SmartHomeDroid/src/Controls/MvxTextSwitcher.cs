/*
 * A TextSwitcher with a bindable plain Text property; each changed value is posted to the main
 * looper and passed to SetText, which shows it on the switcher's other child.
 */
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Widget;
using System;

namespace SmartHome.Droid.Controls
{
    public class MvxTextSwitcher : TextSwitcher
    {
        private string _text;

        public MvxTextSwitcher(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public MvxTextSwitcher(Context context) : base(context)
        {
        }

        public MvxTextSwitcher(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Text
        {
            get { return _text; }
            set
            {
                // An equal value returns early so repeated bindings do not switch children again;
                // the posted lambda reads _text when it runs, so it shows the latest value.
                if (_text == value) return;
                _text = value;

                using (var handler = new Handler(Looper.MainLooper))
                {
                    handler.Post(() =>
                    {
                        SetText(_text);
                    });
                }
            }
        }
    }
}
