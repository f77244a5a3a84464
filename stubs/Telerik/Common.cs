// Stand-in for Telerik's common Android library (Com.Telerik.Android.Common): the function
// interface the app's converters and group descriptors implement, the observable collection the
// chart keeps its series and behaviours in, and the geometry types.
using System.Collections;
using System.Collections.Generic;

namespace Com.Telerik.Android.Common
{
    /// <summary>A function from one Java object to another (label converters, group keys).</summary>
    public interface IFunction : global::Android.Runtime.IJavaObject
    {
        Java.Lang.Object Apply(Java.Lang.Object p0);
    }

    public partial class ObservableCollection : Java.Lang.Object, IEnumerable<Java.Lang.Object>
    {
        /// <summary>
        /// Items are kept in a plain list and no listener is told of changes, unlike the library's
        /// observable collection, which notifies its change listeners when items are added, set,
        /// removed or cleared.
        /// </summary>
        private readonly List<Java.Lang.Object> _items = new List<Java.Lang.Object>();

        public bool Add(Java.Lang.Object item)
        {
            _items.Add(item);
            return true;
        }

        public Java.Lang.Object Set(int index, Java.Lang.Object item)
        {
            var old = _items[index];
            _items[index] = item;
            return old;
        }

        public Java.Lang.Object Remove(int index)
        {
            var old = _items[index];
            _items.RemoveAt(index);
            return old;
        }

        public int Size() => _items.Count;

        public void Clear() => _items.Clear();

        public IEnumerator<Java.Lang.Object> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Com.Telerik.Android.Common.Math
{
    public partial class RadRect : Java.Lang.Object
    {
        public RadRect(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public partial class RadSize : Java.Lang.Object
    {
        public RadSize(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; }
        public double Height { get; }
    }

    public partial class RadPoint : Java.Lang.Object
    {
        public RadPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }
}

namespace Com.Telerik.Android.Common.Util
{
    public static partial class Util
    {
        public static global::Android.Graphics.RectF ConvertToRectF(Math.RadRect rect) =>
            new global::Android.Graphics.RectF((float)rect.X, (float)rect.Y, (float)(rect.X + rect.Width), (float)(rect.Y + rect.Height));
    }
}
