/*
 * A RecyclerView whose constructors for layout inflation create a PopupMenuRecyclerAdapter. Its
 * CommandList property forwards to that adapter, so a binding on the view reaches it. Replacing
 * Adapter carries over the items, template selector, item click and long-click handlers and the
 * CommandList, installs the new adapter, and then clears the old adapter's items.
 */
using System;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using MvvmCross.Droid.Support.V7.RecyclerView;
using SmartHome.Core.Models;
using SmartHome.Droid.Adapters;

namespace SmartHome.Droid.Controls
{
    class PopupMenuRecyclerView : MvxRecyclerView
    {
        public PopupMenuRecyclerView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {
        }

        public PopupMenuRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs, 0, new PopupMenuRecyclerAdapter())
        {
        }

        public PopupMenuRecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle, new PopupMenuRecyclerAdapter())
        {
        }

        public PopupMenuRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter) : base(context, attrs, defStyle, adapter)
        {
        }

        public new PopupMenuRecyclerAdapter Adapter
        {
            // Yields null when no adapter is set or the adapter is another type, so CommandList
            // needs a PopupMenuRecyclerAdapter in place first.
            get { return GetAdapter() as PopupMenuRecyclerAdapter; }
            set
            {
                var popupAdapter = Adapter;
                // Assigning the adapter already shown does nothing, so its items are not cleared
                // below.
                if (ReferenceEquals(popupAdapter, value))
                    return;

                // There is something to copy only when both adapters are present; otherwise
                // SetAdapter installs the new one or removes the adapter.
                if (value != null && popupAdapter != null)
                {
                    value.ItemsSource = popupAdapter.ItemsSource;
                    value.ItemTemplateSelector = popupAdapter.ItemTemplateSelector;
                    value.ItemClick = popupAdapter.ItemClick;
                    value.ItemLongClick = popupAdapter.ItemLongClick;
                    value.CommandList = popupAdapter.CommandList;
                    // The false argument keeps the existing item views instead of recycling them
                    // all.
                    SwapAdapter(value, false);
                }
                else
                {
                    SetAdapter(value);
                }

                // The replaced adapter gives up its items once it is no longer shown.
                if (popupAdapter != null)
                    popupAdapter.ItemsSource = null;
            }
        }

        public CommandListModel CommandList
        {
            get { return Adapter.CommandList; }
            set { Adapter.CommandList = value; }
        }
    }
}
