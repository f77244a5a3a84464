// Stand-in only, no Android counterpart: the device that runs the app. One UI thread runs the
// activities' lifecycle and every view change; the host drives the device through this class
// (screen as text, taps, typing, back, tabs, menus, network) and reads what it showed (dialogs,
// toasts, notifications, pages opened in the browser, errors).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public static partial class Device
    {
        private static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
        private static Thread _uiThread;
        private static int _busy;
        private static int _requests;
        private static bool _networkUp = true;

        internal static readonly List<Activity> Stack = new List<Activity>();

        public static Assembly App { get; private set; }

        public static List<string> Errors { get; } = new List<string>();
        public static List<string> Toasts { get; } = new List<string>();
        public static List<string> Browser { get; } = new List<string>();
        public static List<Dialog> Dialogs { get; } = new List<Dialog>();
        public static List<Notification> Notifications { get; } = new List<Notification>();

        /// <summary>Raised on the UI thread when the network goes up or down.</summary>
        public static event EventHandler NetworkChanged;

        public static bool IsUiThread => Thread.CurrentThread == _uiThread;

        public static Activity Top => Run(() => Stack.LastOrDefault());

        /// <summary>The activities on the stack with the tab activities' children.</summary>
        public static List<Activity> Activities => Run(() => Stack.Concat(Stack.OfType<TabActivity>().SelectMany(t => t.Children)).ToList());

        public static bool NetworkUp
        {
            get { return _networkUp; }
            set
            {
                if (_networkUp == value)
                    return;
                _networkUp = value;
                OnUiThread(() =>
                {
                    NetworkChanged?.Invoke(null, EventArgs.Empty);
                    Broadcast(new Intent(Net.ConnectivityManager.ConnectivityAction));
                });
            }
        }

        /// <summary>
        /// Starts the UI thread and launches the app's MainLauncher activity, on a device set to
        /// the given locale.
        /// </summary>
        public static void Start(Assembly app, string locale = "nl-NL")
        {
            App = app;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(locale);
            _uiThread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            _uiThread.Start();
            var launcher = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Post(() => Launch(new Intent(Application.Context, launcher)));
        }

        private static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new UiSynchronizationContext());
            foreach (var action in Queue.GetConsumingEnumerable())
            {
                Interlocked.Increment(ref _busy);
                // An exception from a posted action is stored in Errors and the loop takes the
                // next action, unlike Android, where an uncaught exception on the main thread ends
                // the app.
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    lock (Errors)
                        Errors.Add(e.GetBaseException().GetType().Name + ": " + e.GetBaseException().Message);
                }
                finally
                {
                    Interlocked.Decrement(ref _busy);
                }
            }
        }

        public static void Post(Action action) => Queue.Add(action);

        /// <summary>Runs at once on the UI thread, or when the device is not started; else posts.</summary>
        public static void OnUiThread(Action action)
        {
            if (IsUiThread || _uiThread == null)
                action();
            else
                Post(action);
        }

        public static void Run(Action action) => Run<object>(() => { action(); return null; });

        /// <summary>Runs on the UI thread and waits; an exception reaches the caller.</summary>
        public static T Run<T>(Func<T> function)
        {
            if (IsUiThread || _uiThread == null)
                return function();
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { result = function(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                throw new InvalidOperationException(error.GetBaseException().Message, error);
            return result;
        }

        private static readonly PropertyInfo PendingWorkItems = typeof(ThreadPool).GetProperty("PendingWorkItemCount");

        /// <summary>Work the app queued to run in the background and that has not started yet.</summary>
        private static long PendingBackgroundWork() => (long?)PendingWorkItems?.GetValue(null) ?? 0;

        internal static void RequestStarted() => Interlocked.Increment(ref _requests);

        internal static void RequestEnded() => Interlocked.Decrement(ref _requests);

        /// <summary>
        /// Waits until the UI thread has had nothing to do, no request was in flight and no
        /// background work was waiting to start for the quiet time, at most max.
        /// </summary>
        public static void WaitIdle(TimeSpan quiet, TimeSpan max)
        {
            var end = DateTime.Now + max;
            var quietSince = DateTime.Now;
            while (DateTime.Now < end)
            {
                Thread.Sleep(20);
                if (Queue.Count > 0 || _busy > 0 || _requests > 0 || PendingBackgroundWork() > 0)
                    quietSince = DateTime.Now;
                else if (DateTime.Now - quietSince >= quiet)
                    return;
            }
        }

        #region Activities

        internal static void Launch(Intent intent)
        {
            var previous = Stack.LastOrDefault();
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Attach(intent, null);
            previous?.PerformPause();
            Stack.Add(activity);
            activity.PerformCreate();
            if (previous != null && previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true && !previous.IsFinishing)
                Remove(previous);
        }

        internal static void Finish(Activity activity)
        {
            // Finishing an activity that has a parent does nothing in this stub, unlike Android,
            // where a child's finish goes to its parent's FinishFromChild, which by default
            // finishes the parent too.
            if (activity.Parent != null || !Stack.Contains(activity))
                return;
            var wasTop = Stack.Last() == activity;
            Remove(activity);
            if (wasTop)
                Stack.LastOrDefault()?.PerformResume();
        }

        private static void Remove(Activity activity)
        {
            Stack.Remove(activity);
            activity.PerformDestroy();
        }

        #endregion

        #region Broadcasts

        /// <summary>Delivers the intent to the receivers the app declared for its action.</summary>
        public static void Broadcast(Intent intent)
        {
            foreach (var type in (App?.GetTypes() ?? System.Type.EmptyTypes).Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract
                         && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action))))
                ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(Application.Context, intent);
        }

        /// <summary>The device has started: the boot broadcast.</summary>
        public static void Boot() => Run(() => Broadcast(new Intent(Intent.ActionBootCompleted)));

        #endregion

        #region Resources

        private static Type ResourceClass(string kind)
        {
            var resource = App.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
            return resource.GetNestedType(kind);
        }

        /// <summary>The name of a resource id of the app's Resource class, e.g. ("Id", 2131427474) gives "toolbar".</summary>
        public static string ResourceName(string kind, int id) =>
            ResourceClass(kind)?.GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id)?.Name;

        public static int? ResourceId(string kind, string name) =>
            (int?)ResourceClass(kind)?.GetField(name)?.GetRawConstantValue();

        /// <summary>A text attribute of a resource file: literal, or "@string/name" from the app's Resources/values/strings.xml.</summary>
        internal static string Text(string value) =>
            value == null || !value.StartsWith("@string/") ? value
            : ValueResource("string", value.Substring(8)) ?? throw new Content.Res.Resources.NotFoundException("Resource " + value.Substring(1) + " not found");

        /// <summary>The text of the &lt;kind name="…"&gt; entry in the app's Resources/values/&lt;kind&gt;s.xml, or null.</summary>
        internal static string ValueResource(string kind, string name)
        {
            using (var stream = App.GetManifestResourceStream("Resources/values/" + kind + "s.xml"))
                return stream == null ? null : XDocument.Load(stream).Root.Elements(kind).FirstOrDefault(e => (string)e.Attribute("name") == name)?.Value;
        }

        /// <summary>The text of a resource file, e.g. ("layout", "Layout", id) reads Resources/layout/&lt;name&gt;.axml.</summary>
        internal static string ReadResource(string folder, string kind, int id)
        {
            var name = "Resources/" + folder + "/" + ResourceName(kind, id) + ".";
            var file = App.GetManifestResourceNames().FirstOrDefault(n => n.StartsWith(name));
            if (file != null)
            {
                using (var stream = App.GetManifestResourceStream(file))
                    return new StreamReader(stream).ReadToEnd();
            }
            throw new Content.Res.Resources.NotFoundException(string.Format("Resource {0}/{1} (0x{2:x8}) not found", folder, ResourceName(kind, id), id));
        }

        #endregion

        #region The host's actions

        /// <summary>
        /// Back goes straight to the top activity even while a dialog is open, unlike Android,
        /// where a shown dialog takes the back press first and a cancelable one is closed by it.
        /// </summary>
        public static void Back() => Run(() => Stack.LastOrDefault()?.OnBackPressed());

        /// <summary>A shown view with this id name, or else with this exact text.</summary>
        public static View Find(string idOrText)
        {
            return Run(() =>
            {
                var id = ResourceId("Id", idOrText);
                var views = Shown(Screen(Stack.LastOrDefault())).ToList();
                return views.FirstOrDefault(v => id.HasValue && v.Id == id.Value)
                       ?? views.FirstOrDefault(v => (v as TextView)?.Text == idOrText)
                       ?? throw new ArgumentException("Nothing on the screen is called " + idOrText);
            });
        }

        public static void Tap(string idOrText)
        {
            var view = Find(idOrText);
            Run(() =>
            {
                if (view.Parent?.PerformRowTap(view) == true || view.PerformClick() || !view.Enabled)
                    return;
                // A view that takes no click passes the tap on to the nearest view around it that
                // does: the list row it is in, or a layout with a click handler (a tile).
                for (var outer = view.Parent; outer != null; outer = outer.Parent)
                    if (outer.Parent?.PerformRowTap(outer) == true || outer.PerformClick())
                        return;
            });
        }

        public static void Type(string idOrText, string text)
        {
            var view = Find(idOrText) as TextView ?? throw new ArgumentException(idOrText + " takes no text");
            Run(() => view.Text = text);
        }

        public static void Menu(string idName)
        {
            Run(() =>
            {
                var activity = Screen(Stack.Last());
                var item = activity.Menu.Items.FirstOrDefault(i => ResourceName("Id", i.ItemId) == idName || i.Title == idName)
                           ?? throw new ArgumentException("No menu item " + idName);
                activity.OnOptionsItemSelected(item);
            });
        }

        public static void Tab(string tag) => Run(() => (Stack.LastOrDefault() as TabActivity)?.TabHost.SetCurrentTabByTag(tag));

        /// <summary>Presses a button of the dialog on top.</summary>
        public static void Answer(string button) => Run(() => (Dialogs.LastOrDefault() ?? throw new InvalidOperationException("No dialog is open")).Press(button));

        #endregion

        #region The screen as text

        private static Activity Screen(Activity activity) => (activity as TabActivity)?.CurrentChild ?? activity;

        private static IEnumerable<View> Shown(Activity activity)
        {
            return activity == null ? Enumerable.Empty<View>() : Visible(activity.Window.DecorView);
        }

        private static IEnumerable<View> Visible(View view)
        {
            if (view.Visibility != ViewStates.Visible)
                yield break;
            yield return view;
            if (view is ViewGroup group)
                foreach (var child in group.Children.SelectMany(Visible))
                    yield return child;
        }

        /// <summary>The screen as text; each error is shown once.</summary>
        public static string Screen()
        {
            return Run(() =>
            {
                var text = new StringBuilder();
                var top = Stack.LastOrDefault();
                if (top is TabActivity tabs)
                {
                    text.AppendLine("== " + Describe(top));
                    text.AppendLine("tabs: " + string.Join(" ", tabs.TabHost.Specs.Select(s => s == tabs.TabHost.CurrentSpec ? "[*" + s.Label + "]" : "[" + s.Label + "]")));
                }
                var shown = Screen(top);
                if (shown != null)
                {
                    text.AppendLine("== " + Describe(shown));
                    Write(text, shown.Window.DecorView, 0);
                }
                foreach (var dialog in Dialogs)
                    text.AppendLine("dialog: " + dialog);
                foreach (var toast in Toasts.Skip(Math.Max(0, Toasts.Count - 3)))
                    text.AppendLine("toast: " + toast);
                foreach (var notification in Notifications)
                    text.AppendLine("notification: " + notification);
                foreach (var page in Browser)
                    text.AppendLine("browser: " + page);
                lock (Errors)
                {
                    foreach (var error in Errors)
                        text.AppendLine("error: " + error);
                    Errors.Clear();
                }
                return text.ToString();
            });
        }

        private static string Describe(Activity activity) =>
            activity.GetType().Name + (string.IsNullOrEmpty(activity.Title) ? "" : " \"" + activity.Title + "\"");

        private static void Write(StringBuilder text, View view, int depth)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            var id = view.Id == View.NoId ? null : ResourceName("Id", view.Id);
            var content = view.Describe();
            var row = view.Parent?.HasRows == true ? "[" + view.Parent.IndexOfChild(view) + "] " : "";
            if (id != null || !string.IsNullOrEmpty(content) || row.Length > 0)
            {
                text.Append(' ', depth * 2).Append(row).Append(view.GetType().Name);
                if (id != null)
                    text.Append(" #").Append(id);
                if (!string.IsNullOrEmpty(content))
                    text.Append(' ').Append(content);
                if (!view.Enabled)
                    text.Append(" (disabled)");
                text.AppendLine();
                depth++;
            }
            if (view is ViewGroup group)
                foreach (var child in group.Children)
                    Write(text, child, depth);
        }

        #endregion

        private sealed class UiSynchronizationContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Device.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => Run(() => d(state));

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
