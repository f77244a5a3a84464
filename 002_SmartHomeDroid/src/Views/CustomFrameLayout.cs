/*
 * A bindable frame layout with a BackgroundResource property that applies a drawable resource id
 * as the view background, so a binding can set it. All three constructors pass straight to the
 * base layout. The IntPtr and JniHandleOwnership one is the form the runtime uses when it wraps an
 * existing Java instance.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using MvvmCross.Binding.Droid.Views;

namespace SmartHome.Droid.Views
{
    public class CustomFrameLayout : MvxFrameLayout
    {
        public CustomFrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CustomFrameLayout(Context context, IAttributeSet attrs, IMvxAdapterWithChangedEvent adapter) : base(context, attrs, adapter) { }
        protected CustomFrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        private int _backgroundDrawableId;
        public int BackgroundResource
        {
            get { return _backgroundDrawableId; }
            set
            {
                // Only a changed id is applied, so binding the same value again does not reload
                // the drawable. Because the field starts at 0, a first assignment of 0 is ignored.
                if (_backgroundDrawableId != value)
                {
                    _backgroundDrawableId = value;
                    SetBackgroundResource(_backgroundDrawableId);
                }
            }
        }
    }
}
