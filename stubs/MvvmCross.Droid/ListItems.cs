// Stand-in for MvvmCross's list item view (MvvmCross.Binding.Droid.Views.MvxListItemView): the row
// an MvxListView (or grid view) shows for one item, holding the item template bound to the item.
using Android.Content;
using Android.Views;
using Android.Widget;

namespace MvvmCross.Binding.Droid.Views
{
    public partial class MvxListItemView : FrameLayout
    {
        internal MvxListItemView(Context context, View content, object dataContext) : base(context)
        {
            DataContext = dataContext;
            AddView(content);
        }

        /// <summary>The item the row shows.</summary>
        public object DataContext { get; }
    }
}
