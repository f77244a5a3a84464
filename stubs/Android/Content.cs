// Stand-in for Android.Content (contexts, intents, broadcast receivers, shared preferences),
// Android.Content.Res, Android.Content.PM and Android.Net's connectivity manager.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";

        private static readonly Dictionary<string, SharedPreferences> Preferences = new Dictionary<string, SharedPreferences>();
        private static readonly List<Service> Services = new List<Service>();

        public virtual Res.Resources Resources => Res.Resources.System;
        public virtual Context ApplicationContext => Application.Context;
        /// <summary>
        /// Always null in this stub, whereas Android gives the context's theme.
        /// </summary>
        public virtual Res.Resources.Theme Theme => null;

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case ConnectivityService:
                    return new Net.ConnectivityManager();
                case NotificationService:
                    return new NotificationManager();
                default:
                    return null;
            }
        }

        public virtual void StartActivity(Intent intent) => Device.Post(() => Device.Launch(intent));

        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));

        /// <summary>Creates the service the first time and hands it the intent.</summary>
        public virtual ComponentName StartService(Intent intent)
        {
            Device.Run(() =>
            {
                var service = Services.FirstOrDefault(s => s.GetType() == intent.Component);
                if (service == null)
                {
                    service = (Service)Activator.CreateInstance(intent.Component);
                    Services.Add(service);
                    service.OnCreate();
                }
                // The start id passed here is the number of services created so far, not a
                // per-request counter as in Android, so repeated starts of one service get the
                // same id.
                service.OnStartCommand(intent, StartCommandFlags.None, Services.Count);
            });
            return new ComponentName(intent.Component);
        }

        /// <summary>Preferences kept in memory for the life of the process, one set per name.</summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            lock (Preferences)
            {
                if (!Preferences.TryGetValue(name, out var preferences))
                    Preferences[name] = preferences = new SharedPreferences();
                return preferences;
            }
        }
    }

    public partial class ContextWrapper : Context
    {
        /// <summary>
        /// Always the application context in this stub, whereas Android's ContextWrapper returns
        /// the context it wraps.
        /// </summary>
        public Context BaseContext => Application.Context;
    }

    public enum FileCreationMode
    {
        Private = 0
    }

    public partial class ComponentName : Java.Lang.Object
    {
        public ComponentName(Type type)
        {
            ClassName = type.FullName;
        }

        public string ClassName { get; }
    }

    public partial class Intent : Java.Lang.Object
    {
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";

        private readonly Dictionary<string, string> _extras = new Dictionary<string, string>();

        public Intent(Context context, Type type)
        {
            Component = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        /// <summary>The activity, service or receiver class the intent is for.</summary>
        public Type Component { get; }
        public string Action { get; set; }

        public Intent PutExtra(string name, string value)
        {
            _extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => _extras.TryGetValue(name, out var value) ? value : null;
    }

    public abstract partial class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
    }

    public interface IDialogInterface
    {
        void Dismiss();
    }

    public interface ISharedPreferences
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        void Apply();
        bool Commit();
    }

    internal sealed class SharedPreferences : ISharedPreferences
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public IDictionary<string, object> All
        {
            get { lock (_values) return new Dictionary<string, object>(_values); }
        }

        public bool Contains(string key)
        {
            lock (_values) return _values.ContainsKey(key);
        }

        private T Get<T>(string key, T defValue)
        {
            // A stored value of another type gives the default here; Android's preferences throw a
            // ClassCastException instead.
            lock (_values) return _values.TryGetValue(key, out var value) && value is T typed ? typed : defValue;
        }

        public string GetString(string key, string defValue) => Get(key, defValue);
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);

        public ISharedPreferencesEditor Edit() => new Editor(this);

        private sealed class Editor : ISharedPreferencesEditor
        {
            private readonly SharedPreferences _preferences;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();

            public Editor(SharedPreferences preferences)
            {
                _preferences = preferences;
            }

            private ISharedPreferencesEditor Put(string key, object value)
            {
                _changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor Remove(string key) => Put(key, null);

            public void Apply() => Commit();

            /// <summary>
            /// The pending changes are not cleared once applied, unlike Android's editor, so a
            /// later Commit or Apply on the same editor writes them again.
            /// </summary>
            public bool Commit()
            {
                lock (_preferences._values)
                {
                    foreach (var change in _changes)
                    {
                        if (change.Value == null)
                            _preferences._values.Remove(change.Key);
                        else
                            _preferences._values[change.Key] = change.Value;
                    }
                }
                return true;
            }
        }
    }
}

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        internal static readonly Resources System = new Resources();

        public Util.DisplayMetrics DisplayMetrics { get; } = new Util.DisplayMetrics();

        public partial class Theme : Java.Lang.Object
        {
        }

        public partial class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }

    public partial class Configuration : Java.Lang.Object
    {
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128
    }
}

namespace Android.Net
{
    public partial class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

        public NetworkInfo ActiveNetworkInfo => Device.NetworkUp ? new NetworkInfo() : null;
    }

    public partial class NetworkInfo : Java.Lang.Object
    {
        /// <summary>
        /// Reads the device's current state on every call, whereas Android's NetworkInfo is a
        /// snapshot taken when it was fetched.
        /// </summary>
        public bool IsConnected => Device.NetworkUp;
    }
}
