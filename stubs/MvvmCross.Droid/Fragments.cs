// Stand-in for MvvmCross's support fragments (MvvmCross.Droid.Support.V4): a fragment keeps its
// view model as binding context, so BindingInflate binds the layout it inflates to it.
using System;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Droid.Support.V4
{
    public interface IMvxFragmentView : IMvxBindingContextOwner
    {
        IMvxViewModel ViewModel { get; set; }
    }

    public abstract partial class MvxFragment : Android.Support.V4.App.Fragment, IMvxFragmentView
    {
        private IMvxViewModel _viewModel;

        protected MvxFragment()
        {
        }

        protected MvxFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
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
                OnViewModelSet();
            }
        }

        public virtual void OnViewModelSet()
        {
        }
    }

    public abstract partial class MvxFragment<TViewModel> : MvxFragment where TViewModel : class, IMvxViewModel
    {
        protected MvxFragment()
        {
        }

        protected MvxFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new TViewModel ViewModel
        {
            get { return (TViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }
    }
}

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    using System.Collections;
    using Android.Content;
    using Android.Util;
    using MvvmCross.Binding.Droid.Views;

    /// <summary>A recycler view with one bound row per item of its ItemsSource (local:MvxItemTemplate).</summary>
    public partial class MvxRecyclerView : Android.Support.V7.Widget.RecyclerView, IMvxItemsView
    {
        private readonly MvxItemsPresenter _presenter;

        /// <summary>
        /// Unlike MvvmCross, whose two-argument constructor creates an MvxRecyclerAdapter, this
        /// stub sets no adapter here, so a row tapped in a view built this way only raises
        /// ItemClicked and no ItemClick command runs.
        /// </summary>
        public MvxRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _presenter = new MvxItemsPresenter(this, attrs);
        }

        public IEnumerable ItemsSource
        {
            get { return _presenter.ItemsSource; }
            set { _presenter.ItemsSource = value; }
        }

        public event Action<object> ItemClicked;

        protected override bool PerformRowTap(Android.Views.View row)
        {
            ItemClicked?.Invoke(_presenter.Items[IndexOfChild(row)]);
            return true;
        }
    }
}
