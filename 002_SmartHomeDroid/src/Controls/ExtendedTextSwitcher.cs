/*
 * Shows one of two HTML-formatted texts and, when both are set, alternates between them on a
 * timer. Setting either property or attaching to a window runs ProcessTexts, which picks one of
 * three states: nothing to show, one fixed text, or a System.Timers.Timer whose ticks flip
 * _isExtraVisible and show the other text. Ticks arrive off the UI thread, so every text change
 * goes through SetUiText, which posts to the main looper. Detaching disposes the timer, and
 * attaching again builds a new one.
 */
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Widget;
using Java.Lang;
using SmartHome.Common;
using SmartHome.Droid.Helper;
using System;
using System.Timers;

namespace SmartHome.Droid.Controls
{
    public class ExtendedTextSwitcher : TextSwitcher
    {
        private Timer _timer;
        private string _initialText;
        private string _extraText;
        /// <summary>
        /// Tracks which text the next tick replaces; because it starts false, the first tick shows
        /// ExtraText.
        /// </summary>
        private bool _isExtraVisible = false;

        public ExtendedTextSwitcher(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ExtendedTextSwitcher(Context context) : base(context)
        {
        }

        public ExtendedTextSwitcher(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string InitialText
        {
            get { return _initialText; }
            set
            {
                _initialText = value;
                ProcessTexts();
            }
        }

        public string ExtraText
        {
            get { return _extraText; }
            set
            {
                _extraText = value;
                ProcessTexts();
            }
        }

        /// <summary>
        /// Reads the current property values on each call, so InitialText and ExtraText may be set
        /// in either order.
        /// </summary>
        private void ProcessTexts()
        {
            // Normalize the state
            var isInitialNotEmpty = !string.IsNullOrEmpty(InitialText);
            var isExtraNotEmpty = !string.IsNullOrEmpty(ExtraText);

            // State 1: texts are empty
            if (!isInitialNotEmpty && !isExtraNotEmpty)
            {
                ClearTimer();
                SetUiText(string.Empty);
                return;
            }

            // State 2. Only one of the texts is not empty
            if (!(isInitialNotEmpty && isExtraNotEmpty))
            {
                ClearTimer();
                var s = isInitialNotEmpty ? HtmlHelper.GetHtml(InitialText) : HtmlHelper.GetHtml(ExtraText);

                // CurrentView can be null e.g. during inflating
                if (CurrentView == null)
                {
                    SetUiText(s);
                    return;
                }
                // Skips posting when the current child already shows this text, so the switcher
                // does not move to its other child for no change.
                if (((TextView) CurrentView).Text.Equals(s.ToString()))
                {
                    return;
                }
                SetUiText(s);
                return;
            }


            // State 3. Both texts are not empty 
            if (_timer != null)
            {
                return;
            }
            // GlobalSettings gives seconds, so for example 4 becomes 4000 ms; the first switch
            // happens only after one full interval.
            var interval = TimeSpan.FromSeconds(GlobalSettings.ThermostatTextSwitcherInterval).TotalMilliseconds;
            _timer = new Timer(interval);
            _timer.Elapsed += TimerOnElapsed;
            _timer.Start();
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            // Starting from false, the ticks show ExtraText, then InitialText, then ExtraText
            // again, and so on.
            var s = _isExtraVisible ? HtmlHelper.GetHtml(InitialText) : HtmlHelper.GetHtml(ExtraText);
            _isExtraVisible = !_isExtraVisible;

            // CurrentView can be null e.g. during inflating
            if (CurrentView == null)
            {
                SetUiText(s);
                return;
            }

            if (((TextView) CurrentView).Text.Equals(s.ToString()))
            {
                return;
            }
            SetUiText(s);
        }

        private void SetUiText(string text)
        {
            // Timer ticks run on a thread-pool thread, so the text is set through a handler bound
            // to the main looper.
            using (var handler = new Handler(Looper.MainLooper))
            {
                handler.Post(() => SetText(text));
            }
        }

        private void SetUiText(ICharSequence text)
        {
            using (var handler = new Handler(Looper.MainLooper))
            {
                handler.Post(() => SetText(text));
            }
        }

        /// <summary>
        /// Starts again the alternation that a detach stopped, when both texts are set.
        /// </summary>
        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            ProcessTexts();
        }

        /// <summary>
        /// The timer holds this view, so it stops once the view leaves the window.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            ClearTimer();
            base.OnDetachedFromWindow();
        }

        /// <summary>
        /// Unsubscribes before stopping and disposing so later ticks no longer reach this view,
        /// then sets the field to null so ProcessTexts can create a new timer.
        /// </summary>
        private void ClearTimer()
        {
            if (_timer != null)
            {
                _timer.Elapsed -= TimerOnElapsed;
            }
            _timer?.Stop();
            _timer?.Dispose();
            _timer = null;
        }
    }
}
