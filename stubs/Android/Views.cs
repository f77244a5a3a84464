// Stand-in for Android.Views (views, view groups, the window, layout and menu inflation),
// Android.Util's attribute set and the framework's own resource ids (Android.Resource).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Util;

namespace Android
{
    public static partial class Resource
    {
        public static partial class Id
        {
            public const int Content = 16908290;
            public const int Home = 16908332;
        }
    }
}

namespace Android.Util
{
    /// <summary>The XML attributes a view was inflated with.</summary>
    public interface IAttributeSet
    {
        string GetAttributeValue(string namespaceUri, string name);
    }

    internal sealed class XmlAttributeSet : IAttributeSet
    {
        private readonly List<XAttribute> _attributes;

        public XmlAttributeSet(XElement element)
        {
            _attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
        }

        public string GetAttributeValue(string namespaceUri, string name) =>
            _attributes.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;
    }

    public partial class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// Fixed at 1080 in this stub, unlike Android, where the width comes from the device's
        /// display.
        /// </summary>
        public int WidthPixels { get; } = 1080;
    }
}

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum WindowFeatures
    {
        ActionBar = 8,
        NoTitle = 1
    }

    [Flags]
    public enum GravityFlags
    {
        Center = 17
    }

    public partial class ContextThemeWrapper : ContextWrapper
    {
    }

    /// <summary>The activity's window: its decor view is the content frame (Android.Resource.Id.Content).</summary>
    public partial class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            // Here the decor view is itself the content frame that carries the Content id; on
            // Android the decor view is the window's top view, and the content frame sits inside
            // it.
            DecorView = new Widget.FrameLayout(context) { Id = Resource.Id.Content };
        }

        public View DecorView { get; }

        internal void SetContent(View view)
        {
            var frame = (ViewGroup)DecorView;
            frame.RemoveAllViews();
            frame.AddView(view);
        }
    }

    public partial class View : Java.Lang.Object
    {
        public const int NoId = -1;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
            Attributes = attrs;
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        /// <summary>
        /// Both arguments are ignored in this stub, so Context and Attributes stay null; in
        /// Xamarin.Android this constructor wraps the given Java object.
        /// </summary>
        public View(IntPtr javaReference, Runtime.JniHandleOwnership transfer)
        {
        }

        public Context Context { get; }
        /// <summary>The attributes of the layout element the view was inflated from, or null.</summary>
        public IAttributeSet Attributes { get; }
        public int Id { get; set; } = NoId;
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public float Alpha { get; set; } = 1;
        public Java.Lang.Object Tag { get; set; }
        public string ContentDescription { get; set; }
        public ViewGroup Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public int ScrollY { get; set; }

        public event EventHandler Click;

        /// <summary>True when a click handler ran.</summary>
        public virtual bool PerformClick()
        {
            if (!Enabled || Click == null)
                return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        public View FindViewById(int id) => Find(id);

        public T FindViewById<T>(int id) where T : View => Find(id) as T;

        internal virtual View Find(int id) => Id == id ? this : null;

        /// <summary>
        /// Does nothing in this stub, as do SetBackgroundColor, SetPadding, Invalidate and
        /// StartAnimation below, unlike Android, which changes the background or padding, redraws
        /// the view or runs the animation.
        /// </summary>
        public void SetBackgroundResource(int resid)
        {
        }

        public void SetBackgroundColor(Graphics.Color color)
        {
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public void Invalidate()
        {
        }

        public void StartAnimation(Animations.Animation animation)
        {
        }

        /// <summary>The view has come into a created activity's window.</summary>
        protected virtual void OnAttachedToWindow()
        {
        }

        /// <summary>The view has left it: removed from its parent, or its activity destroyed.</summary>
        protected virtual void OnDetachedFromWindow()
        {
        }

        internal bool Attached { get; private set; }

        /// <summary>Tells the view and the views in it that they came into or left a window.</summary>
        internal void DispatchAttached(bool attached)
        {
            if (Attached == attached)
                return;
            Attached = attached;
            foreach (var child in (this as ViewGroup)?.Children.ToList() ?? new List<View>())
                child.DispatchAttached(attached);
            if (attached)
                OnAttachedToWindow();
            else
                OnDetachedFromWindow();
        }

        /// <summary>What the screen dump shows of the view besides its type and id.</summary>
        internal protected virtual string Describe() => null;
    }

    public partial class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public ViewGroup(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal IReadOnlyList<View> Children => _children;
        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public int IndexOfChild(View child) => _children.IndexOf(child);

        public virtual void AddView(View child)
        {
            // Here a child that already has a parent is taken from that parent first; Android
            // instead throws IllegalStateException when the child already has a parent.
            child.Parent?.RemoveView(child);
            _children.Add(child);
            child.Parent = this;
            child.LayoutParameters = child.LayoutParameters ?? GenerateDefaultLayoutParams();
            if (Attached)
                child.DispatchAttached(true);
        }

        public virtual void RemoveView(View child)
        {
            if (_children.Remove(child))
            {
                child.Parent = null;
                child.DispatchAttached(false);
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children.ToList())
                RemoveView(child);
        }

        internal override View Find(int id) => base.Find(id) ?? _children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);

        /// <summary>Stand-in only: true when the children are the rows of a list (the dump numbers them).</summary>
        protected internal virtual bool HasRows => false;

        /// <summary>Stand-in only: a tap on one of the rows; false when the group has no rows.</summary>
        protected internal virtual bool PerformRowTap(View row) => false;

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height)
            {
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    /// <summary>Builds views from the app's layout files (Resources/layout/&lt;name&gt;.axml).</summary>
    public partial class LayoutInflater : Java.Lang.Object
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private readonly Context _context;

        private LayoutInflater(Context context)
        {
            _context = context;
        }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Create(XDocument.Parse(Device.ReadResource("layout", "Layout", resource)).Root);
            if (attachToRoot && root != null)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        private View Create(XElement element)
        {
            // Only the included layout is inflated; the include tag's own attributes, which
            // Android carries over to the included root view, are ignored here.
            if (element.Name.LocalName == "include")
                return Inflate(ResourceReference(element.Attribute("layout")?.Value, "Layout"), null, false);
            var type = ViewType(element.Name.LocalName);
            var attributes = new XmlAttributeSet(element);
            var view = (View)(type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) }) != null
                ? Activator.CreateInstance(type, _context, attributes)
                : Activator.CreateInstance(type, _context));
            Apply(view, element);
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Create(child));
            return view;
        }

        /// <summary>
        /// Only id, visibility, enabled, text, hint, inputType, checked and orientation are read
        /// here; Android applies every attribute that the view supports.
        /// </summary>
        private static void Apply(View view, XElement element)
        {
            string Attribute(string name) => element.Attribute(AndroidNs + name)?.Value;
            if (Attribute("id") != null)
                view.Id = ResourceReference(Attribute("id"), "Id");
            if (Attribute("visibility") != null)
                view.Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), Attribute("visibility"), true);
            if (Attribute("enabled") != null)
                view.Enabled = bool.Parse(Attribute("enabled"));
            if (view is Widget.TextView text)
            {
                text.Text = Attribute("text") ?? text.Text;
                text.Hint = Attribute("hint") ?? text.Hint;
                text.IsPassword = Attribute("inputType")?.Contains("Password") == true;
            }
            if (view is Widget.CompoundButton check && Attribute("checked") != null)
                check.Checked = bool.Parse(Attribute("checked"));
            if (view is Widget.LinearLayout linear && Attribute("orientation") == "vertical")
                linear.Orientation = Widget.Orientation.Vertical;
        }

        /// <summary>"@+id/name", "@id/name" or "@layout/name" → the app's resource constant.</summary>
        internal static int ResourceReference(string reference, string kind)
        {
            var name = reference.Substring(reference.IndexOf('/') + 1);
            return Device.ResourceId(kind, name) ?? throw new Content.Res.Resources.NotFoundException("No resource " + reference);
        }

        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

        private static Type ViewType(string name)
        {
            lock (Types)
            {
                if (Types.TryGetValue(name, out var known))
                    return known;
                var candidates = name.Contains('.')
                    ? new[] { name.StartsWith("Mvx.") ? "MvvmCross.Binding.Droid.Views." + name.Substring(4) : name }
                    : new[] { "Android.Widget." + name, "Android.Views." + name, "Android.Webkit." + name };
                var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => candidates.Any(c => string.Equals(t.FullName, c, StringComparison.OrdinalIgnoreCase)))
                    ?? throw new InflateException("Unknown view " + name);
                return Types[name] = type;
            }
        }
    }

    public partial class InflateException : Exception
    {
        public InflateException(string message) : base(message)
        {
        }
    }

    public interface IMenu
    {
        IMenuItem FindItem(int id);
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string Title { get; }
        IMenuItem SetTitle(string title);
    }

    internal sealed class Menu : IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();

        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
    }

    internal sealed class MenuItem : IMenuItem
    {
        public int ItemId { get; set; }
        public string Title { get; set; }

        public IMenuItem SetTitle(string title)
        {
            Title = title;
            return this;
        }
    }

    /// <summary>Reads the items of a menu file (Resources/menu/&lt;name&gt;.xml).</summary>
    public partial class MenuInflater : Java.Lang.Object
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        public MenuInflater(Context context)
        {
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            // Only each item's id and title are read, and items nested in submenus are added flat
            // to the same menu; the menu must be this stub's Menu, or the cast throws. Android
            // also reads icons and the other item attributes, and it builds submenus.
            foreach (var item in XDocument.Parse(Device.ReadResource("menu", "Menu", menuRes)).Descendants("item"))
                ((Menu)menu).Items.Add(new MenuItem
                {
                    ItemId = LayoutInflater.ResourceReference(item.Attribute(AndroidNs + "id").Value, "Id"),
                    Title = Device.Text(item.Attribute(AndroidNs + "title")?.Value)
                });
        }
    }
}

namespace Android.Views.Animations
{
    public partial class Animation : Java.Lang.Object
    {
    }

    public static partial class AnimationUtils
    {
        /// <summary>Nothing is animated; the animation must exist.</summary>
        public static Animation LoadAnimation(Context context, int id)
        {
            Device.ReadResource("anim", "Animation", id);
            return new Animation();
        }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2
    }
}
