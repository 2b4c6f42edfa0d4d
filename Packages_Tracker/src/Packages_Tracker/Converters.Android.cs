using Android.Content;
using Android.Graphics;

namespace Packages_Tracker
{
    /// <summary>
    /// Conversions for views: colours written as "#RRGGBB" and sizes in dp.
    /// </summary>
    public static partial class Converters
    {
        /// <summary>The colour of "#RRGGBB" / "#AARRGGBB"; transparent for empty or unreadable text.</summary>
        public static Color GetColorFromString(string color)
        {
            try
            {
                return string.IsNullOrEmpty(color) ? Color.Transparent : Color.ParseColor(color);
            }
            catch (System.Exception)
            {
                return Color.Transparent;
            }
        }

        /// <summary>Pixels of a size in dp on this screen.</summary>
        public static int GetPixelsFromDps(Context context, int dps) =>
            (int)(dps * context.Resources.DisplayMetrics.Density + 0.5f);
    }
}
