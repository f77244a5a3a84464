// Stand-in for Android.OS (bundles, the main looper and handlers posting to the UI thread, the
// build version) and Android.Graphics' colour.
using System;
using System.Collections.Generic;
using Android.App;

namespace Android.OS
{
    public partial class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void PutString(string key, string value) => _values[key] = value;

        public string GetString(string key) => _values.TryGetValue(key, out var value) ? value as string : null;

        public bool ContainsKey(string key) => _values.ContainsKey(key);
    }

    public sealed partial class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
    }

    /// <summary>Posts work to the UI thread.</summary>
    public partial class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        public Handler(Looper looper)
        {
        }

        /// <summary>
        /// Every handler posts to the UI thread here, whichever looper it was given, or none.
        /// </summary>
        public bool Post(Action action)
        {
            Device.Post(action);
            return true;
        }
    }

    public enum BuildVersionCodes
    {
        M = 23,
        N = 24
    }

    public static partial class Build
    {
        public static partial class VERSION
        {
            /// <summary>
            /// Fixed at N (24) here, rather than the running device's API level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.N;
        }
    }

    public interface IBinder
    {
    }
}

namespace Android.Graphics
{
    public partial struct Color
    {
        private readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public Color(int r, int g, int b, int a = 255) : this((a << 24) | (r << 16) | (g << 8) | b)
        {
        }

        public byte A => (byte)(_argb >> 24);
        public byte R => (byte)(_argb >> 16);
        public byte G => (byte)(_argb >> 8);
        public byte B => (byte)_argb;

        public static Color White => new Color(255, 255, 255);

        public static implicit operator int(Color color) => color._argb;

        public override string ToString() => string.Format("#{0:x8}", _argb);
    }
}
