// Plain stand-ins for the analytics libraries (Firebase Analytics, Google Tag Manager): the events
// the app logs go nowhere; the tag manager loads its default container from the app's raw
// resource and reports success.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public partial class FirebaseAnalytics : Java.Lang.Object
    {
        public static FirebaseAnalytics GetInstance(Context context) => new FirebaseAnalytics();

        /// <summary>
        /// Drops the event; the real FirebaseAnalytics records it for reporting.
        /// </summary>
        public void LogEvent(string name, Bundle parameters)
        {
        }
    }
}

namespace Android.Gms.Common.Apis
{
    public interface IResultCallback
    {
        void OnResult(Java.Lang.Object result);
    }

    public partial class Statuses : Java.Lang.Object
    {
        public bool IsSuccess { get; internal set; }
    }

    public partial class PendingResult : Java.Lang.Object
    {
        private readonly Java.Lang.Object _result;

        internal PendingResult(Java.Lang.Object result)
        {
            _result = result;
        }

        /// <summary>
        /// Ignores the timeout and posts the callback to the UI thread's queue; the real call waits
        /// up to that time for a container.
        /// </summary>
        public void SetResultCallback(IResultCallback callback, long time, Java.Util.Concurrent.TimeUnit unit) =>
            Device.Post(() => callback.OnResult(_result));
    }
}

namespace Android.Gms.Tagmanager
{
    public interface IContainerHolder : Runtime.IJavaObject
    {
        Common.Apis.Statuses Status { get; }
    }

    public partial class TagManagerClass : Java.Lang.Object
    {
        public static TagManagerClass GetInstance(Context context) => new TagManagerClass();

        public DataLayer DataLayer { get; } = new DataLayer();

        /// <summary>The default container is the app's raw resource; it must exist.</summary>
        public Common.Apis.PendingResult LoadContainerPreferNonDefault(string containerId, int defaultContainerResourceId)
        {
            Device.ReadResource("raw", "Raw", defaultContainerResourceId);
            return new Common.Apis.PendingResult(new ContainerHolder());
        }

        private sealed class ContainerHolder : Java.Lang.Object, IContainerHolder
        {
            /// <summary>
            /// Always reports success, whereas a real container load can fail.
            /// </summary>
            public Common.Apis.Statuses Status { get; } = new Common.Apis.Statuses { IsSuccess = true };
        }
    }

    public partial class DataLayer : Java.Lang.Object
    {
        public static IDictionary<string, Java.Lang.Object> MapOf(params object[] keysAndValues) =>
            Enumerable.Range(0, keysAndValues.Length / 2).ToDictionary(i => (string)keysAndValues[2 * i], i => (Java.Lang.Object)(string)keysAndValues[2 * i + 1]);

        public void Push(IDictionary<string, Java.Lang.Object> update)
        {
        }

        public void PushEvent(string eventName, IDictionary<string, Java.Lang.Object> update)
        {
        }
    }
}

namespace Java.Util.Concurrent
{
    public enum TimeUnit
    {
        Seconds
    }
}
