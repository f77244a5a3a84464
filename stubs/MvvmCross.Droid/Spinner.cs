// Stand-in for MvvmCross's bound spinner (MvvmCross.Binding.Droid.Views.MvxSpinner): one row per
// item of its ItemsSource (the item's text), SelectedItem chooses the row, and each selection the
// spinner reports runs the HandleItemSelected command with the chosen item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace MvvmCross.Binding.Droid.Views
{
    public partial class MvxSpinner : Spinner, IMvxItemsView
    {
        private List<object> _items = new List<object>();
        private IEnumerable _itemsSource;
        private object _selectedItem;

        public MvxSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            ItemSelected += OnItemSelected;
        }

        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set
            {
                _itemsSource = value;
                _items = value?.Cast<object>().ToList() ?? new List<object>();
                // Android's AdapterView throws on RemoveAllViews and AddView. This stub adds the
                // rows as child views, while MvxSpinner fills them through an adapter.
                RemoveAllViews();
                foreach (var item in _items)
                    AddView(new TextView(Context) { Text = item?.ToString() });
                SetSelection(Math.Max(0, _items.IndexOf(_selectedItem)));
            }
        }

        public object SelectedItem
        {
            get { return SelectedItemPosition < 0 ? null : _items[SelectedItemPosition]; }
            set
            {
                _selectedItem = value;
                var position = _items.IndexOf(value);
                if (position >= 0)
                    SetSelection(position);
            }
        }

        public ICommand HandleItemSelected { get; set; }

        event Action<object> IMvxItemsView.ItemClicked
        {
            add { }
            remove { }
        }

        private void OnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var item = _items[e.Position];
            if (HandleItemSelected != null && item != null && HandleItemSelected.CanExecute(item))
                HandleItemSelected.Execute(item);
        }
    }
}
