// Stand-in for the support library's RecyclerView (Android.Support.V7.Widget): a view group whose
// children are rows; layout managers, animators, decorations and scroll listeners are kept and do
// nothing, since nothing is painted or scrolled.
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public partial class RecyclerView : ViewGroup
    {
        /// <summary>
        /// Keeps only the layout manager it is given. The animator, cache size, scroll listeners
        /// and decorations are ignored here, so no OnScrolled or OnDrawOver call is ever made,
        /// unlike the support library's RecyclerView, which animates, caches, scrolls and draws
        /// with them.
        /// </summary>
        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public RecyclerView(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool HasFixedSize { get; set; }
        internal LayoutManager Layout { get; private set; }

        protected internal override bool HasRows => true;

        public void SetLayoutManager(LayoutManager layout) => Layout = layout;

        public void SetItemAnimator(ItemAnimator animator)
        {
        }

        public void SetItemViewCacheSize(int size)
        {
        }

        public void AddOnScrollListener(OnScrollListener listener)
        {
        }

        public void AddItemDecoration(ItemDecoration decor)
        {
        }

        public abstract partial class LayoutManager : Java.Lang.Object
        {
        }

        public partial class ItemAnimator : Java.Lang.Object
        {
        }

        public partial class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy)
            {
            }
        }

        public partial class ItemDecoration : Java.Lang.Object
        {
            public virtual void OnDrawOver(Graphics.Canvas c, RecyclerView parent, State state)
            {
            }
        }

        public partial class State : Java.Lang.Object
        {
        }
    }

    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context)
        {
        }
    }
}

namespace Android.Graphics
{
    public partial class Canvas : Java.Lang.Object
    {
    }
}
