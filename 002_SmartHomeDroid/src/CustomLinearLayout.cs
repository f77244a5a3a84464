/*
 * Adds a bindable BackgroundResource property to an MvvmCross linear layout, so that a drawable
 * resource id from a binding becomes the view's background.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using MvvmCross.Binding.Droid.Views;

namespace SmartHome.Droid
{
	public class CustomLinearLayout : MvxLinearLayout
	{
		public CustomLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public CustomLinearLayout(Context context, IAttributeSet attrs, IMvxAdapterWithChangedEvent adapter) : base(context, attrs, adapter)
		{
		}

		protected CustomLinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		int _backgroundDrawableId = 0;
		public int BackgroundResource
		{
			get
			{
				return _backgroundDrawableId;
			}
			set
			{
				// Equal ids are skipped, so repeated binding updates don't reload the drawable.
				// Setting 0 first does nothing, because the field already starts at 0.
				if (_backgroundDrawableId != value)
				{
					_backgroundDrawableId = value;
					SetBackgroundResource(_backgroundDrawableId);
				}
			}
		}
	}
}
