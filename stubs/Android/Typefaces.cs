// Stand-in for Android.Graphics' typefaces and the text view's typeface: a text view keeps its
// style (normal or bold); no font is loaded.
namespace Android.Graphics
{
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1
    }

    public partial class Typeface : Java.Lang.Object
    {
    }
}

namespace Android.Widget
{
    public partial class TextView
    {
        public Graphics.TypefaceStyle TypefaceStyle { get; private set; }

        public void SetTypeface(Graphics.Typeface tf, Graphics.TypefaceStyle style) => TypefaceStyle = style;
    }
}
