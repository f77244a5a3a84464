/*
 * A RecyclerView that MvvmCross binds to. The constructors used for layout inflation create a
 * ControllerRecyclerAdapter for it. Its Adapter setter replaces the adapter and carries over the
 * items, template selector, click handlers and the three commands. RemoveController, ShowDevices
 * and ShowEvents forward to the current adapter's commands, so bindings on the view reach the
 * adapter.
 */
using System;
using System.Windows.Input;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using MvvmCross.Droid.Support.V7.RecyclerView;
using SmartHome.Droid.Adapters;

namespace SmartHome.Droid.Controls
{
    class ControllersRecyclerView : MvxRecyclerView
    {
        /// <summary>
        /// The runtime uses this to wrap an existing Java object, and it passes straight to the
        /// base without creating a ControllerRecyclerAdapter.
        /// </summary>
        public ControllersRecyclerView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {
        }

        public ControllersRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs, 0, new ControllerRecyclerAdapter())
        {
        }

        public ControllersRecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle, new ControllerRecyclerAdapter())
        {
        }

        public ControllersRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter) : base(context, attrs, defStyle, adapter)
        {
        }

        public new ControllerRecyclerAdapter Adapter
        {
            // Yields null when no adapter is set or the adapter is another type, so the command
            // properties below need a ControllerRecyclerAdapter in place first.
            get { return GetAdapter() as ControllerRecyclerAdapter; }
            set
            {
                var adapter = Adapter;
                // Assigning the adapter already shown does nothing, so its items are not cleared
                // by the step at the end.
                if (ReferenceEquals(adapter, value))
                    return;

                // The items, template, clicks and commands are copied to the new adapter.
                if (value != null && adapter != null)
                {
                    value.ItemsSource = adapter.ItemsSource;
                    value.ItemTemplateSelector = adapter.ItemTemplateSelector;
                    value.ItemClick = adapter.ItemClick;
                    value.ItemLongClick = adapter.ItemLongClick;
                    value.RemoveControllerCommand = adapter.RemoveControllerCommand;
                    value.ShowDevicesCommand = adapter.ShowDevicesCommand;
                    value.ShowEventsCommand = adapter.ShowEventsCommand;
                    // SwapAdapter with false keeps the existing item views rather than recycling
                    // them all, as SetAdapter would.
                    SwapAdapter(value, false);
                }
                else
                {
                    // When either side is null there is nothing to copy, so the new adapter, or
                    // null, is simply installed.
                    SetAdapter(value);
                }

                // The replaced adapter drops its items once it is no longer shown.
                if (adapter != null)
                    adapter.ItemsSource = null;
            }
        }

        public ICommand RemoveController
        {
            get { return Adapter.RemoveControllerCommand; }
            set { Adapter.RemoveControllerCommand = value; }
        }

        public ICommand ShowDevices
        {
            get { return Adapter.ShowDevicesCommand; }
            set { Adapter.ShowDevicesCommand = value; }
        }

        public ICommand ShowEvents
        {
            get { return Adapter.ShowEventsCommand; }
            set { Adapter.ShowEventsCommand = value; }
        }
    }

}
