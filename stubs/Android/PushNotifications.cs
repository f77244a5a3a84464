// Stand-in for what the push-notification service and the boot receiver of the app call:
// the support library's notification builder (Android.Support.V4.App.NotificationCompat) whose
// notifications the device lists, ContextCompat.GetColor, Android.Net.Wifi's broadcast actions,
// Android.Util.Log (written to the .NET trace listeners, as logcat is nowhere to be seen here) and
// Java.Lang.Thread.Sleep.
using System.Diagnostics;
using Android.App;
using Android.Content;
using Android.Graphics;

namespace Android.Support.V4.App
{
    public partial class NotificationCompat
    {
        /// <summary>Builds the notification the device shows: its title and text.</summary>
        public partial class Builder : Java.Lang.Object
        {
            private string _title;
            private string _text;

            public Builder(Context context)
            {
            }

            /// <summary>Icons, colours and sound or light defaults are not shown: nothing is painted.</summary>
            public Builder SetSmallIcon(int icon) => this;

            public Builder SetLargeIcon(Bitmap icon) => this;

            public Builder SetColor(int argb) => this;

            public Builder SetDefaults(int defaults) => this;

            public Builder SetContentTitle(string title)
            {
                _title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _text = text;
                return this;
            }

            public Notification Build() => new Notification { Title = _title, Text = _text };
        }
    }
}

namespace Android.Support.V4.Content
{
    public static partial class ContextCompat
    {
        /// <summary>The colour of the app's colour resource with this id, as ARGB.</summary>
        public static int GetColor(Context context, int id) => Res.ResourcesCompat.GetColor(context.Resources, id, context.Theme);
    }
}

namespace Android.Net.Wifi
{
    public partial class WifiManager : Java.Lang.Object
    {
        public const string NetworkStateChangedAction = "android.net.wifi.STATE_CHANGE";
    }
}

namespace Android.Util
{
    public static partial class Log
    {
        public static int Debug(string tag, string msg)
        {
            Trace.WriteLine("D/" + tag + ": " + msg);
            return 0;
        }
    }
}

namespace Java.Lang
{
    public partial class Thread : Object
    {
        /// <summary>Blocks the calling thread for the given milliseconds.</summary>
        public static void Sleep(long millis) => System.Threading.Thread.Sleep(System.TimeSpan.FromMilliseconds(millis));
    }
}
