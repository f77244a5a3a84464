// Stand-in for what the app's chart screens use of Android.Graphics (canvas, paint, gradient,
// rectangle: kept, nothing is painted), the support library's ResourcesCompat (colours read from
// the app's Resources/values/colors.xml), frame layout parameters with margins and the
// framework's colour resources.
using Android.App;

namespace Android
{
    public static partial class Resource
    {
        public static partial class Color
        {
            public const int White = 17170443;
        }
    }
}

namespace Android.Graphics
{
    public partial struct Color
    {
        public static Color Transparent => new Color(0);
    }

    public partial class RectF : Java.Lang.Object
    {
        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
    }

    public partial class Shader : Java.Lang.Object
    {
        public enum TileMode
        {
            Clamp = 0
        }
    }

    public partial class LinearGradient : Shader
    {
        /// <summary>
        /// Keeps none of its arguments, so a paint's shader carries no colours here.
        /// </summary>
        public LinearGradient(float x0, float y0, float x1, float y1, int color0, int color1, TileMode tile)
        {
        }
    }

    public partial class Paint : Java.Lang.Object
    {
        public Shader Shader { get; private set; }

        public Shader SetShader(Shader shader) => Shader = shader;
    }

    public partial class Canvas
    {
        public int Height { get; set; }

        /// <summary>
        /// Paints nothing; the real Canvas fills the rectangle using the paint.
        /// </summary>
        public void DrawRect(RectF rect, Paint paint)
        {
        }
    }
}

namespace Android.Support.V4.Content.Res
{
    public static partial class ResourcesCompat
    {
        /// <summary>The colour of the app's &lt;color name="…"&gt; resource with this id, as ARGB.</summary>
        public static int GetColor(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme)
        {
            var name = Device.ResourceName("Color", id);
            var value = Device.ValueResource("color", name)?.Trim();
            if (value == null)
                throw new Android.Content.Res.Resources.NotFoundException(string.Format("Resource color/{0} (0x{1:x8}) not found", name, id));
            // Only #RRGGBB (with alpha set to ff) and #AARRGGBB are read as Android reads them. A
            // short #RGB or #ARGB value is taken here as a plain hex number, while Android repeats
            // each digit. The theme argument is ignored.
            var argb = System.Convert.ToUInt32(value.TrimStart('#'), 16);
            return (int)(value.Length == 7 ? argb | 0xff000000 : argb);
        }
    }
}

namespace Android.Views
{
    public partial class ViewGroup
    {
        public partial class MarginLayoutParams
        {
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }
}

namespace Android.Widget
{
    public partial class FrameLayout
    {
        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(Views.ViewGroup.LayoutParams source) : base(source)
            {
            }
        }
    }
}
