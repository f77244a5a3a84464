// Stand-in for the support library's view pager (Android.Support.V4.View.ViewPager, PagerAdapter,
// Android.Support.V4.App.FragmentStatePagerAdapter) and for the PagerSlidingTabStrip library
// (com.refractored): the pager shows one page at a time, a fragment page is created the first time
// it is shown and then kept; the tab strip shows one tab per page and a tap on a tab turns the page.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.View
{
    /// <summary>Gives a pager its pages and their titles.</summary>
    public partial class PagerAdapter : Java.Lang.Object
    {
        public virtual int Count => 0;

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        /// <summary>Puts the page into the container and returns what stands for it.</summary>
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object item)
        {
        }

        /// <summary>Stand-in only: the view a page shows.</summary>
        internal virtual Android.Views.View PageView(Java.Lang.Object item) => item as Android.Views.View;
    }

    /// <summary>Shows the current page of its adapter; pages shown before stay, hidden.</summary>
    public partial class ViewPager : ViewGroup
    {
        private readonly Dictionary<int, Java.Lang.Object> _pages = new Dictionary<int, Java.Lang.Object>();
        private PagerAdapter _adapter;
        private int _current;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>Stand-in only: raised when another page becomes the current one.</summary>
        internal event Action<int> PageSelected;

        public PagerAdapter Adapter
        {
            get { return _adapter; }
            set
            {
                foreach (var page in _pages)
                    _adapter.DestroyItem(this, page.Key, page.Value);
                _pages.Clear();
                RemoveAllViews();
                _adapter = value;
                _current = Clamp(_current);
                ShowCurrent();
            }
        }

        public int CurrentItem
        {
            get { return _current; }
            set { SetCurrentItem(value, true); }
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            item = Clamp(item);
            if (item == _current)
                return;
            _current = item;
            ShowCurrent();
            PageSelected?.Invoke(item);
        }

        private int Clamp(int item) => Math.Max(0, Math.Min(item, (_adapter?.Count ?? 0) - 1));

        private void ShowCurrent()
        {
            if (_adapter == null || _adapter.Count == 0)
                return;
            if (!_pages.ContainsKey(_current))
                _pages[_current] = _adapter.InstantiateItem(this, _current);
            var shown = _adapter.PageView(_pages[_current]);
            foreach (var child in Children)
                child.Visibility = child == shown ? ViewStates.Visible : ViewStates.Gone;
        }

        public interface IOnPageChangeListener
        {
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageScrollStateChanged(int state);
            void OnPageSelected(int position);
        }
    }
}

namespace Android.Support.V4.App
{
    /// <summary>A pager adapter whose pages are fragments of the manager's activity.</summary>
    public abstract partial class FragmentStatePagerAdapter : PagerAdapter
    {
        private readonly FragmentManager _manager;

        protected FragmentStatePagerAdapter(FragmentManager fm)
        {
            _manager = fm;
        }

        public abstract Fragment GetItem(int position);

        /// <summary>Creates the page's fragment and its view inside the pager.</summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            _manager.Fragments.Add(fragment);
            fragment.Attach(_manager.Activity, container);
            if (_manager.Activity.IsResumed)
                fragment.OnResume();
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object item)
        {
            var fragment = (Fragment)item;
            fragment.Detach();
            _manager.Fragments.Remove(fragment);
        }

        internal override Android.Views.View PageView(Java.Lang.Object item) => ((Fragment)item).View;
    }

    public partial class FragmentManager
    {
        internal FragmentActivity Activity => _activity;
    }
}

namespace com.refractored
{
    /// <summary>One tab per page of the pager it is given; the current tab is marked with *.</summary>
    public partial class PagerSlidingTabStrip : ViewGroup
    {
        private ViewPager _pager;

        public PagerSlidingTabStrip(Context context) : base(context)
        {
        }

        public PagerSlidingTabStrip(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>Told when the user turns to another page.</summary>
        public ViewPager.IOnPageChangeListener OnPageChangeListener { get; set; }

        public void SetViewPager(ViewPager pager)
        {
            if (_pager != null)
                _pager.PageSelected -= OnPageSelected;
            _pager = pager;
            _pager.PageSelected += OnPageSelected;
            NotifyDataSetChanged();
        }

        public void NotifyDataSetChanged()
        {
            RemoveAllViews();
            var adapter = _pager?.Adapter;
            for (var i = 0; i < (adapter?.Count ?? 0); i++)
            {
                var position = i;
                var tab = new Tab(Context) { Text = adapter.GetPageTitleFormatted(i)?.ToString() };
                tab.Click += (s, e) => _pager.CurrentItem = position;
                AddView(tab);
            }
        }

        private void OnPageSelected(int position) => OnPageChangeListener?.OnPageSelected(position);

        protected internal override string Describe() =>
            string.Join(" ", Children.OfType<Tab>().Select((t, i) => (i == _pager.CurrentItem ? "[*" : "[") + t.Text + "]"));

        /// <summary>A tab: found and tapped by its title; the strip shows it in its own line.</summary>
        private sealed class Tab : TextView
        {
            public Tab(Context context) : base(context)
            {
            }

            protected internal override string Describe() => null;
        }
    }
}
