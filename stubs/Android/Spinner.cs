// Stand-in for Android.Widget's spinner (AbsSpinner, Spinner): a choice among its rows, shown as
// its selected row's text with the rows listed below it, as when it is open. As on a device, a
// change of the selected row (by the user's tap, by SetSelection or the first one after the rows
// are given) is reported through ItemSelected a moment later, when the spinner is laid out.
using System;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class AdapterView
    {
        public partial class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public partial class AbsSpinner : AdapterView
    {
        public AbsSpinner(Context context) : base(context)
        {
        }

        public AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public partial class Spinner : AbsSpinner
    {
        public const int InvalidPosition = -1;
        private int _reported = InvalidPosition;
        private bool _layoutPending;

        public Spinner(Context context) : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int SelectedItemPosition { get; private set; } = InvalidPosition;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public void SetSelection(int position)
        {
            SelectedItemPosition = position >= 0 && position < ChildCount ? position : InvalidPosition;
            RequestLayout();
        }

        /// <summary>The selection is reported at the next layout, if it changed since the last report.</summary>
        public void RequestLayout()
        {
            if (_layoutPending)
                return;
            _layoutPending = true;
            Device.Post(() =>
            {
                _layoutPending = false;
                if (SelectedItemPosition == _reported)
                    return;
                _reported = SelectedItemPosition;
                if (_reported != InvalidPosition)
                    ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(_reported), _reported, _reported));
            });
        }

        /// <summary>A tap on a row chooses it.</summary>
        protected internal override bool PerformRowTap(View row)
        {
            SetSelection(IndexOfChild(row));
            return true;
        }

        protected internal override string Describe() => (GetChildAt(SelectedItemPosition) as TextView)?.Describe();
    }
}
