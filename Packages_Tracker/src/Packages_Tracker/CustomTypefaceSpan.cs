/*
 * Text span that draws and measures text with a given Typeface instead of one looked up from the
 * family name.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;

namespace Packages_Tracker
{
    public class CustomTypefaceSpan : TypefaceSpan
    {
        Typeface newType;
        public CustomTypefaceSpan(string family, Typeface type) : base(family)
        {
            newType = type;
        }

        public override void UpdateDrawState(TextPaint ds)
        {
            ApplyCustomTypeFace(ds, newType);
        }

        /// <summary>
        /// Measuring with the same typeface as drawing keeps the measured text width equal to the
        /// drawn glyphs.
        /// </summary>
        public override void UpdateMeasureState(TextPaint paint)
        {
            ApplyCustomTypeFace(paint, newType);
        }

        private static void ApplyCustomTypeFace(Paint paint, Typeface tf)
        {
            paint.SetTypeface(tf);
        }
    }
}
