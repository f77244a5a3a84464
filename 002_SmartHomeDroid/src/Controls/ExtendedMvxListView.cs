using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Droid.Views;

namespace SmartHome.Droid.Controls
{
    /// <summary>
    /// A bound list view that also raises an item-click event for the screen's own code, such as
    /// expanding a row. The event follows the bound ItemClick command, so a handler sees the row's
    /// view model as the command left it.
    /// </summary>
    public class ExtendedMvxListView : MvxListView
    {
        public ExtendedMvxListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Raised after the bound command for the tapped row; the row is an MvxListItemView.
        /// </summary>
        public new event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public override bool PerformItemClick(View view, int position)
        {
            base.PerformItemClick(view, position);
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(this, view, position, position));
            return true;
        }
    }
}
