// Stand-in for the MvvmCross for Android parts that only the other app's classes in the Android
// project use: the fragment presentation attributes of MvvmCross 4 (MvvmCross.Droid.Shared.Attributes)
// and 5 (MvvmCross.Droid.Views.Attributes), the support dialog fragment with a view model, the
// recycler view's adapter, view holder and template selector (MvvmCross.Droid.Support.V7.RecyclerView)
// and the task-based binding context. The attributes only record where a fragment would be shown:
// nothing here presents them.
using System;
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace MvvmCross.Droid.Shared.Attributes
{
    /// <summary>The fragment is shown in a container of the view of the given view model.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class MvxFragmentAttribute : Attribute
    {
        public MvxFragmentAttribute(Type parentActivityViewModelType, int fragmentContentId, bool addToBackStack = false)
        {
            ParentActivityViewModelType = parentActivityViewModelType;
            FragmentContentId = fragmentContentId;
            AddToBackStack = addToBackStack;
        }

        public Type ParentActivityViewModelType { get; }
        public int FragmentContentId { get; }
        public bool AddToBackStack { get; }
    }
}

namespace MvvmCross.Droid.Views.Attributes
{
    /// <summary>The fragment is shown in a container of the activity hosting the given view model.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class MvxFragmentPresentationAttribute : Attribute
    {
        public MvxFragmentPresentationAttribute(Type activityHostViewModelType, int fragmentContentId, bool addToBackStack = false)
        {
            ActivityHostViewModelType = activityHostViewModelType;
            FragmentContentId = fragmentContentId;
            AddToBackStack = addToBackStack;
        }

        public Type ActivityHostViewModelType { get; }
        public int FragmentContentId { get; }
        public bool AddToBackStack { get; }
    }

    /// <summary>The fragment is shown as a dialog.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public partial class MvxDialogFragmentPresentationAttribute : Attribute
    {
    }
}

namespace MvvmCross.Droid.Support.V4
{
    /// <summary>A dialog fragment that keeps its view model as binding context, like MvxFragment.</summary>
    public abstract partial class MvxDialogFragment : Android.Support.V4.App.DialogFragment, IMvxFragmentView
    {
        private IMvxViewModel _viewModel;

        protected MvxDialogFragment()
        {
        }

        protected MvxDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public IMvxBindingContext BindingContext { get; set; } = new MvxBindingContext();

        public IMvxViewModel ViewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
                BindingContext.DataContext = value;
            }
        }
    }

    public abstract partial class MvxDialogFragment<TViewModel> : MvxDialogFragment where TViewModel : class, IMvxViewModel
    {
        protected MvxDialogFragment()
        {
        }

        protected MvxDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }
}

namespace MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates
{
    /// <summary>Picks a row layout per item: the item's view type, then the layout of that type.</summary>
    public interface IMvxTemplateSelector
    {
        int GetItemViewType(object forItemObject);
        int GetItemLayoutId(int fromViewType);
    }
}

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    public interface IMvxRecyclerAdapter
    {
        IEnumerable ItemsSource { get; set; }
        IMvxTemplateSelector ItemTemplateSelector { get; set; }
        ICommand ItemClick { get; set; }
        ICommand ItemLongClick { get; set; }
    }

    /// <summary>
    /// The items, row selector and row commands of a recycler view. Once set on a recycler view,
    /// its items are the ones the view shows and a tapped row runs its ItemClick.
    /// </summary>
    public partial class MvxRecyclerAdapter : Java.Lang.Object, IMvxRecyclerAdapter
    {
        private IEnumerable _itemsSource;

        internal MvxRecyclerView Owner { get; set; }

        public IEnumerable ItemsSource
        {
            get { return Owner != null ? Owner.ItemsSource : _itemsSource; }
            set
            {
                _itemsSource = value;
                if (Owner != null)
                    Owner.ItemsSource = value;
            }
        }

        public IMvxTemplateSelector ItemTemplateSelector { get; set; }
        public ICommand ItemClick { get; set; }
        public ICommand ItemLongClick { get; set; }
    }

    public partial class MvxRecyclerView
    {
        private IMvxRecyclerAdapter _adapter;

        public MvxRecyclerView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            _presenter = new MvxItemsPresenter(this, null);
        }

        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter) : base(context, attrs, defStyle)
        {
            _presenter = new MvxItemsPresenter(this, attrs);
            ItemClicked += item =>
            {
                var command = _adapter?.ItemClick;
                if (command != null && command.CanExecute(item))
                    command.Execute(item);
            };
            SetAdapter(adapter);
        }

        public IMvxRecyclerAdapter Adapter
        {
            get { return _adapter; }
            set { SetAdapter(value); }
        }

        public IMvxRecyclerAdapter GetAdapter() => _adapter;

        /// <summary>Shows the adapter's items in place of the ones shown before.</summary>
        public void SetAdapter(IMvxRecyclerAdapter adapter)
        {
            if (_adapter is MvxRecyclerAdapter old)
                old.Owner = null;
            var items = adapter?.ItemsSource;
            _adapter = adapter;
            if (adapter is MvxRecyclerAdapter owned)
                owned.Owner = this;
            ItemsSource = items;
        }

        /// <summary>The rows are built anew either way: nothing is recycled here.</summary>
        public void SwapAdapter(IMvxRecyclerAdapter adapter, bool removeAndRecycleExistingViews) => SetAdapter(adapter);
    }

    /// <summary>One row's view and the binding context it is bound to.</summary>
    public partial class MvxRecyclerViewHolder : Java.Lang.Object, IMvxBindingContextOwner
    {
        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context)
        {
            ItemView = itemView;
            BindingContext = context;
        }

        public MvxRecyclerViewHolder(IntPtr handle, Android.Runtime.JniHandleOwnership ownership)
        {
        }

        public View ItemView { get; }
        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get { return BindingContext?.DataContext; }
            set { BindingContext.DataContext = value; }
        }
    }
}

namespace MvvmCross.Binding.BindingContext
{
    public partial class MvxTaskBasedBindingContext : MvxBindingContext, IDisposable
    {
        /// <summary>Nothing is held that needs releasing.</summary>
        public void Dispose()
        {
        }
    }
}
