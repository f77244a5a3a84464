// Stand-in for the Android and support-library members that only the other app's classes in the
// Android project call (fragments, dialogs, recycler views, controls and the linker file): camera
// surfaces, touch events, the recycler view's grid layout managers, the popup menu (shown as a
// dialog whose buttons are its items), dialog and list-scroll listeners, the web view (its page
// shows as text), and the check, seek, radio and rating widgets. Nothing is painted or scrolled:
// a layout manager lays nothing out and a surface is never created.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed partial class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Android.App
{
    public enum Result
    {
        Ok = -1,
        Canceled = 0
    }
}

namespace Android.Content
{
    public interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }
}

namespace Android.Graphics
{
    public enum Format
    {
        Rgba8888 = 1,
        Rgbx8888 = 2,
        Rgb888 = 3,
        Rgb565 = 4,
        Rgba5551 = 6,
        Rgba4444 = 7,
        Rgb332 = 11
    }

    public partial struct Color
    {
        public static Color Blue => new Color(0, 0, 255);
        public static Color Gray => new Color(136, 136, 136);
    }
}

namespace Android.Views
{
    public enum SurfaceType
    {
        PushBuffers = 3
    }

    public interface ISurfaceHolderCallback
    {
        void SurfaceCreated(ISurfaceHolder holder);
        void SurfaceChanged(ISurfaceHolder holder, Graphics.Format format, int width, int height);
        void SurfaceDestroyed(ISurfaceHolder holder);
    }

    public interface ISurfaceHolder
    {
        void AddCallback(ISurfaceHolderCallback callback);
        void SetType(SurfaceType type);
        void SetKeepScreenOn(bool screenOn);
    }

    /// <summary>A view to draw video on; as nothing is painted, its surface is never created.</summary>
    public partial class SurfaceView : View
    {
        public SurfaceView(Context context) : base(context)
        {
        }

        public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ISurfaceHolder Holder { get; } = new SurfaceHolder();

        private sealed class SurfaceHolder : ISurfaceHolder
        {
            private readonly List<ISurfaceHolderCallback> _callbacks = new List<ISurfaceHolderCallback>();

            public void AddCallback(ISurfaceHolderCallback callback) => _callbacks.Add(callback);

            public void SetType(SurfaceType type)
            {
            }

            /// <summary>
            /// Does nothing here; Android keeps the screen on while the surface is shown.
            /// </summary>
            public void SetKeepScreenOn(bool screenOn)
            {
            }
        }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Cancel = 3
    }

    public partial class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action)
        {
            Action = action;
        }

        public MotionEventActions Action { get; }
    }

    public partial class View
    {
        /// <summary>
        /// Android's View keeps its touch listener private; this stub exposes it.
        /// </summary>
        public IOnTouchListener TouchListener { get; private set; }

        public void SetOnTouchListener(IOnTouchListener listener) => TouchListener = listener;

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }
    }
}

namespace Android.Support.V4.App
{
    public partial class Fragment
    {
        /// <summary>
        /// With no activity this falls back to the application's resources, whereas Android throws
        /// an IllegalStateException for a fragment not attached to a context.
        /// </summary>
        public Android.Content.Res.Resources Resources => (Activity ?? Application.Context).Resources;
    }
}

namespace Android.Support.V7.Widget
{
    public partial class RecyclerView
    {
        public const int NoPosition = -1;

        public abstract partial class LayoutManager
        {
            /// <summary>The items laid out; nothing is laid out here, as the rows show without layout.</summary>
            public int ItemCount => 0;
        }
    }

    public partial class LinearLayoutManager
    {
        /// <summary>
        /// Always NoPosition here, whereas Android gives the adapter position of the last visible
        /// item.
        /// </summary>
        public int FindLastVisibleItemPosition() => RecyclerView.NoPosition;
    }

    public partial class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context)
        {
            SpanCount = spanCount;
        }

        public int SpanCount { get; }
    }

    public partial class StaggeredGridLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public StaggeredGridLayoutManager(int spanCount, int orientation)
        {
            SpanCount = spanCount;
            Orientation = orientation;
        }

        public int SpanCount { get; }
        public int Orientation { get; }

        /// <summary>The last visible position of each span: none, as nothing is laid out.</summary>
        public int[] FindLastVisibleItemPositions(int[] into) => Enumerable.Repeat(RecyclerView.NoPosition, SpanCount).ToArray();
    }

    /// <summary>A menu popped up at a view: shown as a dialog whose buttons are the menu's items.</summary>
    public partial class PopupMenu : Java.Lang.Object
    {
        private readonly Context _context;
        private readonly Menu _menu = new Menu();

        public PopupMenu(Context context, View anchor)
        {
            _context = context;
        }

        public IMenu Menu => _menu;

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public void Inflate(int menuRes) => new MenuInflater(_context).Inflate(menuRes, _menu);

        public void Show()
        {
            var dialog = new Dialog(_context);
            foreach (var item in _menu.Items)
                dialog.Buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(item.Title,
                    (s, e) => MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(item))));
            dialog.Show();
        }

        public partial class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(IMenuItem item)
            {
                Item = item;
            }

            public IMenuItem Item { get; }
        }
    }
}

namespace Android.Webkit
{
    /// <summary>A web view: the screen shows the text of the page it was given.</summary>
    public partial class WebView : ViewGroup
    {
        private string _data;

        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Only the page text is kept; the base URL, MIME type, encoding and history URL are
        /// ignored.
        /// </summary>
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) => _data = data;

        protected internal override string Describe() =>
            _data == null ? null : "\"" + WebUtility.HtmlDecode(Regex.Replace(_data, "<[^>]*>", "")) + "\"";
    }
}

namespace Android.Widget
{
    public enum ScrollState
    {
        Idle = 0,
        TouchScroll = 1,
        Fling = 2
    }

    public partial class AbsListView
    {
        public interface IOnScrollListener
        {
            void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
            void OnScrollStateChanged(AbsListView view, ScrollState scrollState);
        }
    }

    public partial class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context)
        {
        }

        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public partial class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>Radio buttons of which one is checked.</summary>
    public partial class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context)
        {
        }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>Checks the radio button with this id and unchecks the others.</summary>
        public void Check(int id)
        {
            foreach (var button in Children.OfType<RadioButton>())
                button.Checked = button.Id == id;
            // Raised on every call here, even for the id already checked; Android's RadioGroup
            // returns early in that case.
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId)
            {
                CheckedId = checkedId;
            }

            public int CheckedId { get; }
        }
    }

    public partial class SeekBar : ProgressBar
    {
        private int _progress;

        public SeekBar(Context context) : base(context)
        {
        }

        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public int Progress
        {
            get { return _progress; }
            set
            {
                // Stored and reported without clamping to the bar's range, and the event is raised
                // even when the value is unchanged; Android clamps to 0..max and stays silent when
                // nothing changes.
                _progress = value;
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(value));
            }
        }

        public partial class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(int progress)
            {
                Progress = progress;
            }

            public int Progress { get; }
        }
    }

    public partial class RatingBar : View
    {
        private float _rating;

        public RatingBar(Context context) : base(context)
        {
        }

        public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

        public float Rating
        {
            get { return _rating; }
            set
            {
                _rating = value;
                RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(value));
            }
        }

        public partial class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(float rating)
            {
                Rating = rating;
            }

            public float Rating { get; }
        }
    }
}
