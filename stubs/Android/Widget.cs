// Stand-in for Android.Widget: the widgets keep their properties and raise their events; tab
// hosts switch the tab activity's child; toasts appear on the device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class TextView : View
    {
        private string _text;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr)
        {
        }

        public TextView(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<Text.TextChangedEventArgs> TextChanged;
        public event EventHandler<Text.AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public string Hint { get; set; }
        public GravityFlags Gravity { get; set; }
        public Text.Method.IMovementMethod MovementMethod { get; set; }
        /// <summary>Set by android:inputType="textPassword"; the screen dump masks the text.</summary>
        public bool IsPassword { get; set; }

        public virtual string Text
        {
            get { return _text ?? string.Empty; }
            set
            {
                // Equal text raises no events in this stub, while Android's setText notifies its
                // text watchers on every call.
                if (Text == (value ?? string.Empty))
                    return;
                _text = value;
                TextChanged?.Invoke(this, new Text.TextChangedEventArgs(value));
                AfterTextChanged?.Invoke(this, new Text.AfterTextChangedEventArgs());
            }
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            // A plain string without spans is returned, and the setter keeps only ToString(), so
            // styled text loses its formatting, unlike on Android.
            get { return new Java.Lang.String(Text); }
            set { Text = value?.ToString(); }
        }

        public void SetText(Java.Lang.ICharSequence text, BufferType type) => TextFormatted = text;

        public void SetText(string text, BufferType type) => Text = text;

        /// <summary>
        /// Text colour and size are ignored in this stub; on Android they change how the text is
        /// drawn.
        /// </summary>
        public void SetTextColor(Graphics.Color color)
        {
        }

        public void SetTextSize(ComplexUnitType unit, float size)
        {
        }

        /// <summary>The keyboard's action key (Done, Enter) on this text view.</summary>
        public bool OnEditorAction(Android.Views.InputMethods.ImeAction action)
        {
            var args = new EditorActionEventArgs(action, null);
            EditorAction?.Invoke(this, args);
            return args.Handled;
        }

        protected internal override string Describe()
        {
            var shown = IsPassword ? new string('*', Text.Length) : Text;
            return shown.Length > 0 ? "\"" + shown + "\"" : string.IsNullOrEmpty(Hint) ? null : "(" + Hint + ")";
        }

        public enum BufferType
        {
            Normal = 0
        }

        public partial class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(Android.Views.InputMethods.ImeAction actionId, KeyEvent keyEvent)
            {
                ActionId = actionId;
                Event = keyEvent;
            }

            public bool Handled { get; set; }
            public Android.Views.InputMethods.ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    /// <summary>Shows one child at a time; a text switcher makes its text views with its factory.</summary>
    public partial class ViewAnimator : FrameLayout
    {
        public ViewAnimator(Context context) : base(context)
        {
        }

        public ViewAnimator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ViewAnimator(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Always the first child here; on Android, CurrentView is the child at the displayed
        /// index.
        /// </summary>
        public View CurrentView => GetChildAt(0);

        /// <summary>
        /// The animation is loaded only to check that it exists and is then dropped; Android plays
        /// it when the shown child changes.
        /// </summary>
        public void SetInAnimation(Context context, int resourceId) => Views.Animations.AnimationUtils.LoadAnimation(context, resourceId);

        public void SetOutAnimation(Context context, int resourceId) => Views.Animations.AnimationUtils.LoadAnimation(context, resourceId);
    }

    public partial class ViewSwitcher : ViewAnimator
    {
        public ViewSwitcher(Context context) : base(context)
        {
        }

        public ViewSwitcher(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ViewSwitcher(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Here one view is made and any existing children are replaced; Android's setFactory calls
        /// MakeView twice, so the switcher has two views to swap.
        /// </summary>
        public void SetFactory(IViewFactory factory)
        {
            RemoveAllViews();
            AddView(factory.MakeView());
        }

        public interface IViewFactory
        {
            View MakeView();
        }
    }

    public partial class TextSwitcher : ViewSwitcher
    {
        public TextSwitcher(Context context) : base(context)
        {
        }

        public TextSwitcher(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextSwitcher(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Sets the current view's text in place; Android's TextSwitcher puts the text on the next
        /// view and then shows that view.
        /// </summary>
        public void SetText(string text)
        {
            if (CurrentView is TextView view)
                view.Text = text;
        }

        public void SetText(Java.Lang.ICharSequence text) => SetText(text?.ToString());
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public partial class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
    }

    public partial class CompoundButton : Button
    {
        private bool _checked;

        public CompoundButton(Context context) : base(context)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        /// <summary>A tap toggles the box, then runs the click handlers.</summary>
        public override bool PerformClick()
        {
            // Returns true whenever the button is enabled, even when no click handler ran; on
            // Android the result is whether a click listener ran.
            if (!Enabled)
                return false;
            Checked = !Checked;
            base.PerformClick();
            return true;
        }

        protected internal override string Describe() => (Checked ? "[x] " : "[ ] ") + base.Describe();

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public partial class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public partial class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }

        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public partial class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public LinearLayout(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Orientation Orientation { get; set; }
    }

    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FrameLayout(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RelativeLayout(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>A view whose children are its rows; a tap on a row raises ItemClick.</summary>
    public partial class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context)
        {
        }

        public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        protected internal override bool HasRows => true;

        protected internal override bool PerformRowTap(View row) => PerformItemClick(row, IndexOfChild(row));

        public virtual bool PerformItemClick(View view, int position)
        {
            if (ItemClick == null)
                return false;
            // The position is also passed as the id; Android takes the id from the adapter.
            ItemClick(this, new ItemClickEventArgs(this, view, position, position));
            return true;
        }

        public partial class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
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

    public partial class AbsListView : AdapterView
    {
        public AbsListView(Context context) : base(context)
        {
        }

        public AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public partial class ListView : AbsListView
    {
        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public partial class GridView : AbsListView
    {
        public GridView(Context context) : base(context)
        {
        }

        public GridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>The tabs of a TabActivity; each tab shows the activity its content intent names.</summary>
    public partial class TabHost : FrameLayout
    {
        private readonly List<TabSpec> _specs = new List<TabSpec>();
        private readonly TabActivity _activity;

        public TabHost(Context context) : base(context)
        {
            _activity = context as TabActivity;
        }

        public event EventHandler<TabChangeEventArgs> TabChanged;

        internal IReadOnlyList<TabSpec> Specs => _specs;
        internal TabSpec CurrentSpec { get; private set; }

        public int CurrentTab
        {
            get { return _specs.IndexOf(CurrentSpec); }
            // An index out of range throws here, from the list; Android ignores such an index.
            set { Select(_specs[value]); }
        }

        public TabSpec NewTabSpec(string tag) => new TabSpec(tag);

        /// <summary>Adds the tab; the first tab added is shown.</summary>
        public void AddTab(TabSpec spec)
        {
            _specs.Add(spec);
            if (CurrentSpec == null)
                Select(spec);
        }

        /// <summary>
        /// An unknown tag throws InvalidOperationException here; Android does nothing for a tag
        /// that has no tab.
        /// </summary>
        public void SetCurrentTabByTag(string tag) => Select(_specs.First(s => s.Tag == tag));

        private void Select(TabSpec spec)
        {
            if (spec == CurrentSpec)
                return;
            var previous = CurrentSpec;
            CurrentSpec = spec;
            _activity.ShowChild(previous, spec);
            TabChanged?.Invoke(this, new TabChangeEventArgs(spec.Tag));
        }

        public partial class TabSpec : Java.Lang.Object
        {
            internal TabSpec(string tag)
            {
                Tag = tag;
            }

            public string Tag { get; }
            internal string Label { get; private set; }
            internal Intent Content { get; private set; }
            internal Activity Child { get; set; }

            public TabSpec SetIndicator(string label)
            {
                Label = label;
                return this;
            }

            public TabSpec SetContent(Intent intent)
            {
                Content = intent;
                return this;
            }
        }

        public partial class TabChangeEventArgs : EventArgs
        {
            public TabChangeEventArgs(string tabId)
            {
                TabId = tabId;
            }

            public string TabId { get; }
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public partial class Toast : Java.Lang.Object
    {
        private readonly string _text;

        private Toast(string text)
        {
            _text = text;
        }

        /// <summary>
        /// Context and duration are ignored: Show only adds the text to Device.Toasts through
        /// Device.Run, while Android shows the toast on screen for the chosen time.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Device.Run(() => Device.Toasts.Add(_text));
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        None = 1,
        Done = 6
    }
}

namespace Android.Views
{
    public partial class KeyEvent : Java.Lang.Object
    {
        public KeyEventActions Action { get; set; }
        public Keycode KeyCode { get; set; }
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1
    }

    public enum Keycode
    {
        Enter = 66
    }
}

namespace Android.Text
{
    public partial class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }

    public partial class AfterTextChangedEventArgs : EventArgs
    {
    }
}
