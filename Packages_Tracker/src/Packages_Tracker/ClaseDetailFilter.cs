/*
 * Holds the data for one row of a detail filter list. A row is either a plain label with an icon,
 * or a provider row with tracking number, last state, error flag and colours.
 */
using Android.Graphics;

namespace Packages_Tracker
{
    public class ClaseDetailFilter
    {
        public string nombreProv { get; set; }
        public string numSeguimiento { get; set; }
        public string lastEstado { get; set; }
        public int icon { get; set; }
        public Color backgroundColor { get; set; }
        public Color foregroundColor { get; set; }
        public bool isProvider { get; set; }
        public bool isError { get; set; }

        /// <summary>
        /// Label row: the text goes into nombreProv, and the colours and tracking fields keep their
        /// defaults.
        /// </summary>
        public ClaseDetailFilter(string text, int icon)
        {
            nombreProv = text;
            this.icon = icon;
            isProvider = false;
        }

        /// <summary>
        /// Provider row: the icon stays 0 and isProvider is set to true.
        /// </summary>
        public ClaseDetailFilter(string nombreProv, string numSeguimiento, string lastEstado, bool isError, Color backgroundColor, Color foregroundColor)
        {
            this.nombreProv = nombreProv;
            this.numSeguimiento = numSeguimiento;
            this.lastEstado = lastEstado;
            this.isError = isError;
            this.backgroundColor = backgroundColor;
            this.foregroundColor = foregroundColor;
            isProvider = true;
        }
    }
}
