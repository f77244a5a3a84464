/*
 * A button that reports its press state to a bound command. It listens to its own touches and
 * executes ButtonAction with true on press and with false on release or cancel. It turns blue
 * while held and gray otherwise.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Core.ViewModels;

namespace SmartHome.Droid.Controls
{
    public class TouchButton : Button, View.IOnTouchListener
    {
        public TouchButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public TouchButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        private void Initialize()
        {
            SetOnTouchListener(this);
        }

        private IMvxCommand<bool> buttonAction;
        public IMvxCommand<bool> ButtonAction
        {
            get { return buttonAction; }
            set { buttonAction = value; }
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Without a command the touch is still consumed, but no colour change or command call
            // happens.
            if (buttonAction == null)
                return true;

            switch (e.Action)
            {
                case MotionEventActions.Down:
                    SetBackgroundColor(Color.Blue);
                    buttonAction.Execute(true);
                    break;
                case MotionEventActions.Up:
                    SetBackgroundColor(Color.Gray);
                    buttonAction.Execute(false);
                    break;
                // Cancel, for example when a parent takes over the gesture, must also send false,
                // or the command would be left at the pressed state.
                case MotionEventActions.Cancel:
                    SetBackgroundColor(Color.Gray);
                    buttonAction.Execute(false);
                    break;
            }
            // Returning true on Down is what lets the view go on receiving the Up or Cancel that
            // ends the press.
            return true;
        }
    }
}
