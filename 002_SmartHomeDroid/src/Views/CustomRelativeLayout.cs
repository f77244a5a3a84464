/*
 * Relative layout counterpart of CustomFrameLayout. Its bindable BackgroundResource applies a
 * drawable resource id as the background, and its three constructors forward to the bindable base
 * layout unchanged.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using MvvmCross.Binding.Droid.Views;
using System;

namespace SmartHome.Droid.Views
{
    class CustomRelativeLayout : MvxRelativeLayout
    {
        public CustomRelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CustomRelativeLayout(Context context, IAttributeSet attrs, IMvxAdapterWithChangedEvent adapter) : base(context, attrs, adapter) { }
        protected CustomRelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        private int _backgroundDrawableId;
        public int BackgroundResource
        {
            get { return _backgroundDrawableId; }
            set
            {
                // The background is set only when the id differs from the stored one. Repeated
                // bindings of one id cost nothing, and an initial 0 is never applied since the
                // field already holds 0.
                if (_backgroundDrawableId != value)
                {
                    _backgroundDrawableId = value;
                    SetBackgroundResource(_backgroundDrawableId);
                }
            }
        }
    }
}
