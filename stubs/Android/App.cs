// Stand-in for Android.App: activities with their lifecycle (driven by Device on the UI thread),
// tab activities, the application context, dialogs and notifications, services and the manifest
// attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
        public bool Enabled { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }

    public partial class Application : ContextWrapper
    {
        private static readonly Application Current = new Application();

        public static Context Context => Current;
    }

    public partial class Activity : ContextThemeWrapper
    {
        private bool _resumed;
        private string _title;

        public Activity()
        {
            Window = new Window(this);
        }

        public Intent Intent { get; set; }
        public Activity Parent { get; private set; }
        public Window Window { get; }
        public bool IsFinishing { get; private set; }
        public Application Application => (Application)Application.Context;
        public MenuInflater MenuInflater => new MenuInflater(this);
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public ActionBar ActionBar { get; } = new ActionBar();
        internal Menu Menu { get; private set; }

        public string Title
        {
            get { return _title ?? GetType().GetCustomAttribute<ActivityAttribute>()?.Label; }
            set { _title = value; }
        }

        #region Lifecycle, driven by Device

        internal void Attach(Intent intent, Activity parent)
        {
            Intent = intent;
            Parent = parent;
        }

        internal void PerformCreate()
        {
            // OnCreate always gets a null bundle here, so saved state is never restored, unlike
            // Android when it recreates an activity.
            OnCreate(null);
            Window.DecorView.DispatchAttached(true);
            OnStart();
            Menu = new Menu();
            OnCreateOptionsMenu(Menu);
            PerformResume();
        }

        internal bool IsResumed => _resumed;

        internal virtual void PerformResume()
        {
            if (_resumed || IsFinishing)
                return;
            _resumed = true;
            OnResume();
        }

        internal virtual void PerformPause()
        {
            if (!_resumed)
                return;
            _resumed = false;
            OnPause();
            OnStop();
        }

        internal void PerformDestroy()
        {
            IsFinishing = true;
            PerformPause();
            OnDestroy();
            Window.DecorView.DispatchAttached(false);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        #endregion

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnBackPressed() => Finish();

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));

        public virtual void SetContentView(View view) => Window.SetContent(view);

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public virtual void Finish()
        {
            if (Device.IsUiThread)
                Device.Finish(this);
            else
                Device.Post(() => Device.Finish(this));
        }

        public void RunOnUiThread(Action action) => Device.OnUiThread(action);

        /// <summary>Nothing is animated; the animations must exist.</summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
            Device.ReadResource("anim", "Animation", enterAnim);
            Device.ReadResource("anim", "Animation", exitAnim);
        }

        /// <summary>
        /// Always returns true, whereas Android returns whether the feature is supported.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) => true;
    }

    /// <summary>An activity that shows one child activity per tab.</summary>
    public partial class TabActivity : Activity
    {
        public TabActivity()
        {
            TabHost = new TabHost(this);
            SetContentView(TabHost);
        }

        public TabHost TabHost { get; }

        internal Activity CurrentChild => TabHost.CurrentSpec?.Child;
        internal IEnumerable<Activity> Children => TabHost.Specs.Select(s => s.Child).Where(c => c != null);

        internal override void PerformResume()
        {
            base.PerformResume();
            CurrentChild?.PerformResume();
        }

        internal override void PerformPause()
        {
            CurrentChild?.PerformPause();
            base.PerformPause();
        }

        /// <summary>Shows the tab's activity, creating it the first time.</summary>
        internal void ShowChild(TabHost.TabSpec previous, TabHost.TabSpec next)
        {
            previous?.Child?.PerformPause();
            if (next.Content == null)
                throw new InvalidOperationException("The tab " + next.Tag + " has nothing to show");
            if (next.Child == null)
            {
                // The child is built directly from the intent's component type, and this class
                // drives its lifecycle, whereas Android starts the activity through the system.
                next.Child = (Activity)Activator.CreateInstance(next.Content.Component);
                next.Child.Attach(next.Content, this);
                next.Child.PerformCreate();
            }
            else
            {
                next.Child.PerformResume();
            }
        }
    }

    public partial class ActionBar
    {
        public string Title { get; set; }
    }

    /// <summary>A dialog on the device: a title, a message and its buttons.</summary>
    public partial class Dialog : Java.Lang.Object, IDialogInterface
    {
        internal readonly List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> Buttons =
            new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();

        public Dialog(Context context)
        {
        }

        public string Title { get; set; }
        public string Message { get; set; }
        public bool Cancelable { get; set; } = true;
        public bool IsShowing => Device.Dialogs.Contains(this);

        public void SetTitle(string title) => Title = title;

        public void SetCancelable(bool flag) => Cancelable = flag;

        public virtual void Show()
        {
            if (!IsShowing)
                Device.Dialogs.Add(this);
        }

        public void Dismiss() => Device.Dialogs.Remove(this);

        public void Cancel() => Dismiss();

        /// <summary>The user presses the button with this text; the dialog closes.</summary>
        public void Press(string button)
        {
            var index = Buttons.FindIndex(b => b.Key == button);
            if (index < 0)
                throw new ArgumentException("The dialog has no button " + button);
            Dismiss();
            // Which is -1 for the first button added, -2 for the second, and so on, so it follows
            // the order of the builder calls. Android always gives -1 for the positive button and
            // -2 for the negative one, whatever the order. The dialog is dismissed before the
            // handler runs.
            Buttons[index].Value?.Invoke(this, new DialogClickEventArgs(-1 - index));
        }

        public override string ToString() =>
            string.Join(": ", new[] { Title, Message }.Where(t => !string.IsNullOrEmpty(t)))
            + string.Concat(Buttons.Select(b => " [" + b.Key + "]"));
    }

    public partial class AlertDialog : Dialog
    {
        public AlertDialog(Context context) : base(context)
        {
        }

        public void SetMessage(string message) => Message = message;

        public partial class Builder
        {
            private readonly AlertDialog _dialog;

            public Builder(Context context)
            {
                _dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title)
            {
                _dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _dialog.Message = message;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                _dialog.Cancelable = cancelable;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Add(text, handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Add(text, handler);

            private Builder Add(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _dialog.Buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler));
                return this;
            }

            /// <summary>
            /// Returns the single dialog this builder fills, so repeated Create calls give the same
            /// object, whereas Android builds a new dialog each time.
            /// </summary>
            public AlertDialog Create() => _dialog;

            public AlertDialog Show()
            {
                _dialog.Show();
                return _dialog;
            }
        }
    }

    public partial class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context)
        {
        }
    }

    public partial class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public partial class Notification : Java.Lang.Object
    {
        public string Title { get; set; }
        public string Text { get; set; }

        public override string ToString() => Title + ": " + Text;
    }

    public partial class NotificationManager : Java.Lang.Object
    {
        internal static readonly Dictionary<int, Notification> Shown = new Dictionary<int, Notification>();

        /// <summary>Posts the notification; one posted earlier under the same id is replaced.</summary>
        public void Notify(int id, Notification notification)
        {
            Device.Run(() =>
            {
                if (Shown.TryGetValue(id, out var old))
                    Device.Notifications.Remove(old);
                Shown[id] = notification;
                Device.Notifications.Add(notification);
            });
        }
    }

    public abstract partial class Service : ContextWrapper
    {
        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public virtual void OnDestroy()
        {
        }

        public abstract IBinder OnBind(Intent intent);
    }

    public enum StartCommandResult
    {
        NotSticky = 2,
        Sticky = 1
    }

    [Flags]
    public enum StartCommandFlags
    {
        None = 0
    }
}
