/*
 * Row view holder for a controller list item whose "more" icon opens a popup menu of show events,
 * show devices and delete. Each tap inflates a new menu, sets localized titles, and runs the
 * matching command with the holder's DataContext, the bound item. The three commands are public
 * properties assigned from outside and skipped when null.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Localization;
using SmartHome.Droid.Implementations;
using System;
using System.Windows.Input;
using PopupMenu = Android.Support.V7.Widget.PopupMenu;

namespace SmartHome.Droid.ViewHolders
{
    class ControllerRecyclerViewHolder : MvxRecyclerViewHolder
    {
        public ICommand ShowDevicesCommand { get; set; }
        public ICommand ShowEventsCommand { get; set; }
        public ICommand RemoveCommand { get; set; }

        public ControllerRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context)
                : base(itemView, context)
        {

            // Layouts without the icon get no menu; the click handler is attached once per holder.
            var more = itemView.FindViewById<ImageView>(Resource.Id.more);
            if (more != null)
                more.Click += (sender1, args1) =>
                {
                    var popUpMenu = new PopupMenu(itemView.Context, more);
                    popUpMenu.Inflate(Resource.Menu.home_popup_menu);

                    var menuItem = popUpMenu.Menu.FindItem(Resource.Id.showEvents);
                    if (menuItem != null)
                        menuItem.SetTitle(TextSource.GetText("ShowEventsString"));

                    var showDevices = popUpMenu.Menu.FindItem(Resource.Id.showDevices);
                    if (showDevices != null)
                        showDevices.SetTitle(TextSource.GetText("ShowDevicesString"));

                    var delete = popUpMenu.Menu.FindItem(Resource.Id.delete);
                    if (delete != null)
                        delete.SetTitle(TextSource.GetText("DeleteString"));

                    // This handler belongs to the menu just built, so handlers do not pile up
                    // across taps. A null item is ignored.
                    popUpMenu.MenuItemClick += (sender2, args2) =>
                     {
                         if (args2 == null || args2.Item == null)
                             return;

                         if (args2.Item.ItemId == Resource.Id.delete)
                         {
                             RemoveCommand?.Execute(DataContext);
                         }

                         if (args2.Item.ItemId == Resource.Id.showEvents)
                         {
                             ShowEventsCommand?.Execute(DataContext);
                         }

                         if (args2.Item.ItemId == Resource.Id.showDevices)
                         {
                             ShowDevicesCommand?.Execute(DataContext);
                         }
                     };

                    popUpMenu.Show();
                };
        }

        /// <summary>
        /// Constructor the Xamarin runtime uses to wrap an existing Java object by its handle.
        /// </summary>
        public ControllerRecyclerViewHolder(IntPtr handle, JniHandleOwnership ownership)
                : base(handle, ownership)
        {
        }

        /// <summary>
        /// Returns a new binder with empty namespace and type names on each access, and the menu
        /// titles are looked up through it by key.
        /// </summary>
        protected IMvxLanguageBinder TextSource
        {
            get {
                return new MvxLanguageBinder(string.Empty, string.Empty);
            }
        }
    }
}
