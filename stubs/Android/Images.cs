// Stand-in for Android.Graphics' bitmaps (decoded from the app's drawables, scaled), the image
// view showing one, and Android.Views' focus order of a view group and a view's own measuring.
// No pixels exist: a bitmap is its size; a drawable decodes to 640 x 480 when the app's Resource
// class names it.
using Android.Content.Res;

namespace Android.Graphics
{
    public partial class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(dstWidth, dstHeight);
    }

    public static partial class BitmapFactory
    {
        /// <summary>A drawable the app's Resource class names; any other id is not found.</summary>
        public static Bitmap DecodeResource(Resources res, int id)
        {
            if (App.Device.ResourceName("Drawable", id) == null)
                throw new Resources.NotFoundException(string.Format("Drawable 0x{0:x8} not found", id));
            return new Bitmap(640, 480);
        }
    }
}

namespace Android.Widget
{
    public partial class ImageView
    {
        public Graphics.Bitmap Bitmap { get; private set; }

        public void SetImageBitmap(Graphics.Bitmap bm) => Bitmap = bm;
    }
}

namespace Android.Views
{
    public enum DescendantFocusability
    {
        BeforeDescendants = 131072,
        AfterDescendants = 262144,
        BlockDescendants = 393216
    }

    public partial class ViewGroup
    {
        public DescendantFocusability DescendantFocusability { get; set; } = DescendantFocusability.BeforeDescendants;
    }
}

namespace Android.Views
{
    public partial class View
    {
        /// <summary>The bits of a measured size that hold the size.</summary>
        public const int MeasuredSizeMask = 0x00ffffff;

        /// <summary>Sets the measured size from the specs, as Measure does (nothing measures here).</summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => Measure(widthMeasureSpec, heightMeasureSpec);
    }
}
