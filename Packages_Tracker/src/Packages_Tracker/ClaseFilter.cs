/*
 * Describes one filter entry: its display text, a provider key in provFix, and an icon or a colour
 * pair.
 */
using Android.Graphics;

namespace Packages_Tracker
{
    public class ClaseFilter
    {
        public string text { get; set; }
        public string provFix { get; set; }
        public int icon { get; set; }
        public Color backgroundColor { get; set; }
        public Color foregroundColor { get; set; }
        public bool isProvider { get; set; }

        /// <summary>
        /// Non-provider entry: provFix is set to the same text, so a lookup by provFix still gets a
        /// value.
        /// </summary>
        public ClaseFilter(string text, int icon)
        {
            this.text = text;
            this.provFix = text;
            this.icon = icon;
            isProvider = false;
        }

        /// <summary>
        /// Provider entry: colours are set, and the icon stays 0.
        /// </summary>
        public ClaseFilter(string text, string provFix, Color backgroundColor, Color foregroundColor)
        {
            this.text = text;
            this.provFix = provFix;
            this.backgroundColor = backgroundColor;
            this.foregroundColor = foregroundColor;
            isProvider = true;
        }
    }
}
