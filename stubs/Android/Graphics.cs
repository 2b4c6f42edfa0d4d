// Stand-in for Android.Graphics (Typeface, Bitmap, Canvas, Paint, PorterDuff, drawables) and
// Android.Text spans: nothing is drawn; drawables remember the resource they came from.
using Android.Content;

namespace Android.Graphics
{
    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    /// <summary>A font: only its style is kept (an asset font named "...Bold..." is bold, as its file would be).</summary>
    public class Typeface : Java.Lang.Object
    {
        public static Typeface Default { get; } = new Typeface();
        public static Typeface DefaultBold { get; } = new Typeface { Style = TypefaceStyle.Bold };
        /// <summary>
        /// The asset is never opened, so a missing path still gives a typeface, whereas Android
        /// throws a RuntimeException for a font asset it cannot find.
        /// </summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) =>
            new Typeface { Style = path.Contains("Bold") ? TypefaceStyle.Bold : TypefaceStyle.Normal };
        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface { Style = style };
        public TypefaceStyle Style { get; private set; }
    }

    /// <summary>Reads an image file into a bitmap (its pixels are not decoded: nothing is drawn here).</summary>
    public static class BitmapFactory
    {
        public static Bitmap DecodeFile(string pathName) => System.IO.File.Exists(pathName) ? new Bitmap() : null;
    }

    public class Bitmap : Java.Lang.Object
    {
        public sealed class Config : Java.Lang.Object
        {
            public static Config Argb8888 { get; } = new Config();
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        /// <summary>
        /// Any size is accepted here, while Android throws IllegalArgumentException when the width
        /// or height is zero or less.
        /// </summary>
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap { Width = width, Height = height };
    }

    public class Paint : Java.Lang.Object
    {
        public Typeface Typeface { get; private set; }
        public Color Color { get; set; }
        public int Flags { get; set; }
        public float TextSkewX { get; set; }
        public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas() { }
        public Canvas(Bitmap bitmap) { }
        public void SetBitmap(Bitmap bitmap) { }
        /// <summary>
        /// Width and Height stay 0 even with a bitmap, while Android's canvas reports its bitmap's
        /// size.
        /// </summary>
        public int Width => 0;
        public int Height => 0;
    }

    public static class PorterDuff
    {
        public enum Mode { SrcIn = 5, SrcAtop = 9, DstOver = 4, Multiply = 13 }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Drawable() { }
        internal Drawable(int resourceId) { ResourceId = resourceId; }

        /// <summary>The drawable resource it came from (0 if made in code).</summary>
        public int ResourceId { get; }
        public int IntrinsicWidth => 1;
        public int IntrinsicHeight => 1;
        public void SetBounds(int left, int top, int right, int bottom) { }
        public virtual void Draw(Canvas canvas) { }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
        public void SetTint(int tintColor) { }
        public Drawable Mutate() => this;
    }

    public class GradientDrawable : Drawable
    {
        public GradientDrawable() { }
        public void SetColor(int argb) { }
        public void SetStroke(int width, Color color) { }
        public void SetCornerRadius(float radius) { }
    }
}

namespace Android.Text
{
    public class TextPaint : Android.Graphics.Paint { }
}

namespace Android.Text.Style
{
    public class MetricAffectingSpan : Java.Lang.Object
    {
        public virtual void UpdateDrawState(Android.Text.TextPaint tp) { }
        public virtual void UpdateMeasureState(Android.Text.TextPaint textPaint) { }
    }

    public class TypefaceSpan : MetricAffectingSpan
    {
        public TypefaceSpan(string family) { Family = family; }
        public string Family { get; }
    }
}
