// Stand-in for Telerik's RadListView (Com.Telerik.Widget.List): a list whose rows its adapter
// makes and binds, grouped by the adapter's group descriptors (a header row per group); a tap
// on an item row goes to the list's selection behaviour, which tells its listeners.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Telerik.Android.Common;

namespace Com.Telerik.Widget.List
{
    public partial class RadListView : ViewGroup
    {
        private readonly List<ListViewBehavior> _behaviors = new List<ListViewBehavior>();
        private readonly List<object> _rowItems = new List<object>();
        private ListViewAdapter _adapter;

        public RadListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetAdapter(ListViewAdapter adapter)
        {
            _adapter = adapter;
            adapter.List = this;
            Rebuild();
        }

        public void AddBehavior(ListViewBehavior behavior)
        {
            behavior.List = this;
            _behaviors.Add(behavior);
        }

        /// <summary>A header row for each group, followed by its item rows.</summary>
        internal void Rebuild()
        {
            // Every row gets a new holder and view on each rebuild. The real list adapter is a
            // RecyclerView adapter, which creates holders only for the rows in view and reuses
            // them.
            RemoveAllViews();
            _rowItems.Clear();
            foreach (var row in _adapter.Rows())
            {
                ListViewHolder holder;
                if (row.IsGroup)
                {
                    holder = _adapter.OnCreateGroupViewHolder(this, 0);
                    _adapter.OnBindGroupViewHolder(holder, row.Value);
                }
                else
                {
                    holder = _adapter.OnCreateItemViewHolder(this, 0);
                    _adapter.OnBindItemViewHolder(holder, row.Value);
                }
                AddView(holder.ItemView);
                _rowItems.Add(row.IsGroup ? null : row.Value);
            }
        }

        internal IList Items => _adapter.Items;

        protected override bool HasRows => true;

        /// <summary>A tap on an item row selects it (header rows take no taps).</summary>
        protected override bool PerformRowTap(View row)
        {
            var item = _rowItems[IndexOfChild(row)];
            if (item == null)
                return false;
            foreach (var selection in _behaviors.OfType<SelectionBehavior>())
                selection.Touch(item);
            return true;
        }
    }

    public abstract partial class ListViewAdapter : Java.Lang.Object
    {
        internal RadListView List { get; set; }
        internal abstract IList Items { get; }
        internal abstract IEnumerable<(bool IsGroup, Java.Lang.Object Value)> Rows();

        public abstract ListViewHolder OnCreateItemViewHolder(ViewGroup parent, int viewType);
        public abstract void OnBindItemViewHolder(ListViewHolder holder, Java.Lang.Object entity);

        public virtual ListViewHolder OnCreateGroupViewHolder(ViewGroup parent, int viewType) => null;

        public virtual void OnBindGroupViewHolder(ListViewHolder holder, Java.Lang.Object groupKey)
        {
        }
    }

    /// <summary>An adapter over a list of items, grouped by the keys its group descriptors give.</summary>
    public abstract partial class ListViewDataSourceAdapter : ListViewAdapter
    {
        private readonly IList _items;
        private readonly List<IFunction> _groupDescriptors = new List<IFunction>();

        protected ListViewDataSourceAdapter(IList items)
        {
            _items = items;
        }

        internal override IList Items => _items;

        public void AddGroupDescriptor(IFunction descriptor)
        {
            _groupDescriptors.Add(descriptor);
            if (List != null)
                List.Rebuild();
        }

        /// <summary>The pull-to-refresh indicator stops; nothing is shown for it.</summary>
        public void NotifyRefreshFinished()
        {
        }

        internal override IEnumerable<(bool IsGroup, Java.Lang.Object Value)> Rows()
        {
            var items = _items.Cast<Java.Lang.Object>().ToList();
            var descriptor = _groupDescriptors.FirstOrDefault();
            if (descriptor == null)
                return items.Select(i => (false, i));
            return items.GroupBy(i => descriptor.Apply(i)?.ToString())
                .SelectMany(g => new[] { (true, (Java.Lang.Object)g.Key) }.Concat(g.Select(i => (false, i))));
        }
    }

    public partial class ListViewHolder : Java.Lang.Object
    {
        public ListViewHolder(View itemView)
        {
            ItemView = itemView;
        }

        public View ItemView { get; }
    }

    public partial class ListViewTextHolder : ListViewHolder
    {
        public ListViewTextHolder(View itemView, int textViewResource) : base(itemView)
        {
            TextView = itemView.FindViewById<TextView>(textViewResource);
        }

        public TextView TextView { get; }
    }

    public abstract partial class ListViewBehavior : Java.Lang.Object
    {
        internal RadListView List { get; set; }
    }

    /// <summary>Selects items on touch; in single mode a new selection replaces the old one.</summary>
    public partial class SelectionBehavior : ListViewBehavior
    {
        private readonly List<ISelectionChangedListener> _listeners = new List<ISelectionChangedListener>();
        private readonly List<object> _selected = new List<object>();
        private SelectionMode _mode = SelectionMode.Single;
        private SelectionOnTouch _onTouch = SelectionOnTouch.Always;

        public void SetSelectionMode(SelectionMode mode) => _mode = mode;

        public void SetSelectionOnTouch(SelectionOnTouch onTouch) => _onTouch = onTouch;

        public void AddListener(ISelectionChangedListener listener) => _listeners.Add(listener);

        public IList SelectedItems() => _selected.ToList();

        /// <summary>Clears the selection.</summary>
        public void EndSelection()
        {
            foreach (var item in _selected.ToList())
                Change(item, false);
            _listeners.ForEach(l => l.OnSelectionEnded());
        }

        internal void Touch(object item)
        {
            if (_mode == SelectionMode.None || _onTouch == SelectionOnTouch.Never)
                return;
            if (_selected.Contains(item))
            {
                Change(item, false);
                if (_selected.Count == 0)
                    _listeners.ForEach(l => l.OnSelectionEnded());
                return;
            }
            if (_selected.Count == 0)
                _listeners.ForEach(l => l.OnSelectionStarted());
            if (_mode == SelectionMode.Single)
                foreach (var old in _selected.ToList())
                    Change(old, false);
            Change(item, true);
        }

        private void Change(object item, bool selected)
        {
            if (selected)
                _selected.Add(item);
            else
                _selected.Remove(item);
            var position = List.Items.IndexOf(item);
            _listeners.ForEach(l => l.OnItemIsSelectedChanged(position, selected));
        }

        public enum SelectionMode
        {
            None = 0,
            Single = 1,
            Multiple = 2
        }

        public enum SelectionOnTouch
        {
            Never = 0,
            Always = 1,
            Auto = 2
        }

        public interface ISelectionChangedListener : global::Android.Runtime.IJavaObject
        {
            void OnItemIsSelectedChanged(int position, bool newValue);
            void OnSelectionEnded();
            void OnSelectionStarted();
        }
    }

    /// <summary>Pull to refresh; the device has no pull gesture, so its listeners are only kept.</summary>
    public partial class SwipeRefreshBehavior : ListViewBehavior
    {
        private readonly List<ISwipeRefreshListener> _listeners = new List<ISwipeRefreshListener>();

        public void AddListener(ISwipeRefreshListener listener) => _listeners.Add(listener);

        public interface ISwipeRefreshListener : global::Android.Runtime.IJavaObject
        {
            void OnRefreshRequested();
        }
    }
}
