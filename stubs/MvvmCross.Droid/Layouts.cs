// Stand-in for MvvmCross's bindable layouts (MvvmCross.Binding.Droid.Views) as the app's custom
// views derive from them: frame, relative and grid layouts (no layout of the app binds rows to
// them) and the adapter interfaces their constructors take.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace MvvmCross.Binding.Droid.Views
{
    public interface IMvxAdapter
    {
    }

    public interface IMvxAdapterWithChangedEvent : IMvxAdapter
    {
    }

    public partial class MvxLinearLayout
    {
        /// <summary>
        /// Here, as in every constructor of this stub that takes an adapter, the adapter is
        /// ignored, unlike MvvmCross, whose bindable layouts use it to build their bound children.
        /// </summary>
        public MvxLinearLayout(Context context, IAttributeSet attrs, IMvxAdapterWithChangedEvent adapter) : this(context, attrs)
        {
        }

        protected MvxLinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            _presenter = new MvxItemsPresenter(this, null);
        }
    }

    public partial class MvxFrameLayout : FrameLayout
    {
        public MvxFrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public MvxFrameLayout(Context context, IAttributeSet attrs, IMvxAdapterWithChangedEvent adapter) : base(context, attrs)
        {
        }

        protected MvxFrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class MvxRelativeLayout : RelativeLayout
    {
        public MvxRelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public MvxRelativeLayout(Context context, IAttributeSet attrs, IMvxAdapterWithChangedEvent adapter) : base(context, attrs)
        {
        }

        protected MvxRelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class MvxGridView : GridView
    {
        public MvxGridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public MvxGridView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs)
        {
        }
    }
}
