// Stand-in for the Android support libraries the app calls (v4 fragments' activity, v7 AppCompat
// activity, toolbar and action bar) and Android.Preferences' default shared preferences.
using System;
using Android.Content;
using Android.Util;

namespace Android.Support.V4.App
{
    public partial class FragmentActivity : Android.App.Activity
    {
    }
}

namespace Android.Support.V7.App
{
    public partial class AppCompatActivity : V4.App.FragmentActivity
    {
        /// <summary>
        /// The action bar's title is the toolbar's title; nothing else is kept.
        /// </summary>
        public ActionBar SupportActionBar { get; private set; }

        public void SetSupportActionBar(Widget.Toolbar toolbar) => SupportActionBar = new ActionBar(toolbar);
    }

    public partial class ActionBar : Java.Lang.Object
    {
        private readonly Widget.Toolbar _toolbar;

        internal ActionBar(Widget.Toolbar toolbar)
        {
            _toolbar = toolbar;
        }

        public string Title
        {
            get { return _toolbar.Title; }
            set { _toolbar.Title = value; }
        }

        /// <summary>
        /// Both settings are ignored here, while Android shows the home/up button.
        /// </summary>
        public void SetHomeButtonEnabled(bool enabled)
        {
        }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
        }
    }
}

namespace Android.Support.V7.Widget
{
    public partial class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string Title { get; set; }

        protected internal override string Describe() => string.IsNullOrEmpty(Title) ? null : "\"" + Title + "\"";
    }
}

namespace Android.Preferences
{
    public static partial class PreferenceManager
    {
        /// <summary>
        /// The file name is fixed here, while Android names it after the app's package.
        /// </summary>
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) =>
            context.GetSharedPreferences("default", FileCreationMode.Private);
    }
}
