/*
 * Shows the view model's activity feed in a Telerik RadListView that groups rows under headers,
 * opens a row when it is tapped and reloads on a pull-down gesture. OnViewModelSet wraps each feed
 * item view model in a FeedItem, and OnCreateView hands that list to FeedItemDataSourceAdapter, so
 * the view model must be set before the view is created. A tap reaches SelectionListener, which
 * runs the item's OpenCommand and clears the selection. A swipe reaches SwipeListener, which calls
 * the adapter's RefreshList, and that runs the host activity's RefreshCommand through the
 * HostActivity set in OnCreateView.
 */
using Android.Views;
using Android.OS;
using MvvmCross.Droid.Support.V4;
using Android.Runtime;
using MvvmCross.Binding.Droid.BindingContext;
using SmartHome.Droid.Controls;
using Android.Widget;
using Com.Telerik.Widget.List;
using Java.Lang;
using System.Collections.Generic;
using System.Collections;

namespace SmartHome.Droid.Views
{
	[Register("smarthome.droid.views.ActivityFeedFragment")]
	public class ActivityFeedFragment: MvxFragment<global::SmartHome.ViewModels.ActivityFeedViewModel>
	{
        private RadListView _feedlistView;

		public ActivitiesView HostActivity { get; set; }

		/// <summary>
		/// Java-object wrappers around the view model's feed items; this list is the adapter's data
		/// source.
		/// </summary>
		private List<FeedItem> _feedItems;

		public override void OnViewModelSet()
		{
			base.OnViewModelSet();
			// The list is rebuilt from whatever ViewModel.FeedItems holds at this moment; it is
			// not bound, so later changes to that collection are not copied into it.
			_feedItems = new List<FeedItem>();
			foreach(var viewModel in ViewModel.FeedItems)
			{
				_feedItems.Add(new FeedItem
				{
					ViewModel = viewModel
				});
			}

		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
            // Cached because RefreshList reaches the host activity's view model through this
            // property; the hosting activity must be an ActivitiesView or this cast throws.
            HostActivity = (ActivitiesView)this.Activity;
            // Inflated with no parent, so the layout's root layout parameters are not resolved
            // against the container.
            var view = this.BindingInflate(Resource.Layout.activityfeed, null);
						
            _feedlistView = view.FindViewById<RadListView>(Resource.Id.FeedItemsListView);

            var dataSource = new FeedItemDataSourceAdapter(_feedItems,this);            
            // Each item's group key comes from FeedItemGroupDescriptor, so rows with equal keys
            // share one header row.
            dataSource.AddGroupDescriptor(new FeedItemGroupDescriptor());
            _feedlistView.SetAdapter(dataSource);



            var selectionBehavior = new SelectionBehavior();
            // Single mode with selection on every touch makes a plain tap select exactly one row,
            // which is the case SelectionListener acts on.
            selectionBehavior.SetSelectionMode(SelectionBehavior.SelectionMode.Single);
            selectionBehavior.SetSelectionOnTouch(SelectionBehavior.SelectionOnTouch.Always);
            var selectionListener = new SelectionListener(selectionBehavior);
            selectionBehavior.AddListener(selectionListener);
            _feedlistView.AddBehavior(selectionBehavior);


            var swipeRefreshBehavior = new SwipeRefreshBehavior();
            // The listener holds the adapter so a pull-to-refresh can end the refresh indicator
            // and trigger a reload.
            swipeRefreshBehavior.AddListener(new SwipeListener(dataSource));
            _feedlistView.AddBehavior(swipeRefreshBehavior); 

			return view;
		}

		
	}


    /// <summary>
    /// Adapter for the feed list that makes and fills item rows from FeedItem objects and header
    /// rows from group keys.
    /// </summary>
    public class FeedItemDataSourceAdapter : ListViewDataSourceAdapter
    {
        /// <summary>
        /// Fragment whose HostActivity gives RefreshList its refresh command; it is null until the
        /// fragment's OnCreateView runs.
        /// </summary>
        private ActivityFeedFragment _owner;


        public FeedItemDataSourceAdapter(IList items, ActivityFeedFragment owner) : base(items) {
            _owner = owner;
        }
        public override ListViewHolder OnCreateItemViewHolder(ViewGroup parent, int viewType)
        {
            // Inflated against the parent but not attached, so the row keeps its layout parameters
            // and the list attaches it itself.
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.feeditem, parent, false);
            return new FeedItemViewHolder(view);
        }

        public override void OnBindItemViewHolder(ListViewHolder holder, Object entity)
        {
            // The casts hold because OnCreateItemViewHolder only returns FeedItemViewHolder and
            // the data source only holds FeedItem objects.
            FeedItemViewHolder itemHolder = (FeedItemViewHolder)holder;
            FeedItem item = (FeedItem)entity;
                        
            itemHolder.Time.Text = item.ViewModel.ActivityFeedItem.FormattedTime;
            itemHolder.Title.Text = item.ViewModel.ActivityFeedItem.Title;
        }

        public override ListViewHolder OnCreateGroupViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.feedgroup, parent, false);

            // Header rows use a plain text holder bound to the feedHeader view.
            return new ListViewTextHolder(view, Resource.Id.feedHeader);
        }

        public override void OnBindGroupViewHolder(ListViewHolder holder, Object groupKey)
        { 
            var groupHolder = (ListViewTextHolder)holder;
            // The header text is the key from FeedItemGroupDescriptor.Apply turned into a string.
            groupHolder.TextView.Text = groupKey.ToString();            
        }

        public void RefreshList()
        {
            // Ends the swipe indicator at once and then starts the reload; the list contents are
            // not replaced here.
            NotifyRefreshFinished();
            _owner.HostActivity.ViewModel.RefreshCommand.Execute(null);
        }
    }

    /// <summary>
    /// Row holder that looks up the time and title text views once, so binding a row only sets
    /// their text.
    /// </summary>
    public class FeedItemViewHolder : ListViewHolder
    {
        public TextView Time { get; set; }
        public TextView Title { get; set; }

        public FeedItemViewHolder(View itemView) :
            base(itemView)
        {
            Time = (TextView)itemView.FindViewById(Resource.Id.feedTimeLabel);
            Title = (TextView)itemView.FindViewById(Resource.Id.feedTitle);
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object so the view model can be stored in the Java-backed list
    /// adapter.
    /// </summary>
    public class FeedItem : Object
    {
        public global::SmartHome.ViewModels.ActivityFeedItemViewModel ViewModel { get; set; }        
    }

    /// <summary>
    /// Group key function: it returns the item's PublishedDatetimeGroup, so two items with the same
    /// value fall under one header.
    /// </summary>
    public class FeedItemGroupDescriptor : Object, Com.Telerik.Android.Common.IFunction
    {
            public Object Apply(Object item)
            {
                return ((FeedItem)item).ViewModel.ActivityFeedItem.PublishedDatetimeGroup;
            }
    }

    /// <summary>
    /// Action mode callback that inflates the context menu and ends the list selection when the
    /// action mode closes.
    /// </summary>
    public class SelectionCallback : Object, global::Android.Views.ActionMode.ICallback
    {
        private SelectionBehavior selectionBehavior;

        public SelectionCallback(SelectionBehavior behavior)
        {
            this.selectionBehavior = behavior;
        }

        public bool OnCreateActionMode(global::Android.Views.ActionMode mode, global::Android.Views.IMenu menu)
        {
            mode.MenuInflater.Inflate(Resource.Menu.context_menu, menu);
            return true;
        }

        public bool OnPrepareActionMode(global::Android.Views.ActionMode mode, global::Android.Views.IMenu menu)
        {
            // Returning false tells Android the menu was not changed.
            return false;
        }

        public bool OnActionItemClicked(global::Android.Views.ActionMode mode, global::Android.Views.IMenuItem item)
        {    
            // Returning false means no menu item click is handled here.
            return false;
        }


        public void OnDestroyActionMode(global::Android.Views.ActionMode mode)
        {
            this.selectionBehavior.EndSelection();
        }
    }

    /// <summary>
    /// Listener attached to the feed list's selection behavior; it turns a single selection into
    /// opening that feed item.
    /// </summary>
    public class SelectionListener : Object, SelectionBehavior.ISelectionChangedListener
    {
        private global::Android.Views.ActionMode actionMode;
        private global::Android.Views.ActionMode.ICallback callback;
        private global::Android.App.Activity activity;
        private SelectionBehavior selectionBehavior;

        public SelectionListener(SelectionBehavior selectionBehavior)
        {
            callback = new SelectionCallback(selectionBehavior);
            this.selectionBehavior = selectionBehavior;
        }

        /// <summary>
        /// Opens an item only when exactly one row is selected, then clears the selection so the
        /// next tap on the same row opens it again; deselecting back to none does nothing.
        /// </summary>
        public void OnItemIsSelectedChanged(int position, bool newValue)
        {
            var selectedItems = this.selectionBehavior.SelectedItems();

            if (selectedItems.Count == 1)
            {
                ((FeedItem)selectedItems[0]).ViewModel.OpenCommand.Execute();
                this.selectionBehavior.EndSelection();
            }
        }

        /// <summary>
        /// Nothing to do when selection starts or ends; only the change callback acts.
        /// </summary>
        public void OnSelectionEnded()
        {
        }

        public void OnSelectionStarted()
        {
        }
    }

    public class SwipeListener : Object, SwipeRefreshBehavior.ISwipeRefreshListener
    {
        private FeedItemDataSourceAdapter _feedAdapter;

        public SwipeListener(FeedItemDataSourceAdapter adapter)
        {
            _feedAdapter = adapter;
        }

        /// <summary>
        /// Called by the swipe behavior when the user pulls down; it hands off to the adapter's
        /// RefreshList.
        /// </summary>
        public void OnRefreshRequested()
        {
            _feedAdapter.RefreshList();
        }
    }
}
