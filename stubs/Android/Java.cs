// Stand-in for the Java interop types of Xamarin.Android (Java.Lang, Android.Runtime): a plain
// object base that can carry a boxed value, with the conversions the app's code relies on.
using System;
using System.Globalization;

namespace Java.Lang
{
    public partial class Object : IDisposable, Android.Runtime.IJavaObject
    {
        public Object()
        {
        }

        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        protected Object(object value)
        {
            BoxedValue = value;
        }

        /// <summary>The .NET value a wrapper such as Java.Lang.String or Double carries.</summary>
        internal object BoxedValue { get; }

        /// <summary>
        /// Always zero in this stub, while a live Xamarin.Android object has a non-zero JNI handle.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public override string ToString() => BoxedValue == null ? base.ToString() : Convert.ToString(BoxedValue, CultureInfo.InvariantCulture);

        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(double value) => new Double(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(bool value) => new Boolean(value);
        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator int(Object value) => Convert.ToInt32(value.BoxedValue, CultureInfo.InvariantCulture);
        public static explicit operator double(Object value) => Convert.ToDouble(value.BoxedValue, CultureInfo.InvariantCulture);
        public static explicit operator bool(Object value) => Convert.ToBoolean(value.BoxedValue, CultureInfo.InvariantCulture);
    }

    public interface ICharSequence
    {
    }

    public partial class String : Object, ICharSequence
    {
        public String(string value) : base(value)
        {
        }
    }

    public partial class Double : Object
    {
        public Double(double value) : base(value)
        {
        }
    }

    public partial class Integer : Object
    {
        public Integer(int value) : base(value)
        {
        }
    }

    public partial class Boolean : Object
    {
        public Boolean(bool value) : base(value)
        {
        }
    }
}

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer,
        TransferLocalRef
    }

    public static partial class ResourceIdManager
    {
        /// <summary>Resource ids are the designer's constants here, so there is nothing to update.</summary>
        public static void UpdateIdValues()
        {
        }
    }

    public static partial class Extensions
    {
        /// <summary>
        /// A plain .NET as-cast that gives null on a mismatch; Xamarin.Android's JavaCast converts
        /// by the Java object's own type and throws when that fails.
        /// </summary>
        public static T JavaCast<T>(this IJavaObject instance) where T : class, IJavaObject => instance as T;
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed partial class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
        }
    }
}
