using Android.Views;

namespace Classes
{
    /// <summary>
    /// What the detail list and the widgets show of a state: its time and which of its rows are
    /// visible.
    /// </summary>
    public partial class ClaseEstado
    {
        /// <summary>Set by the package when the states of several carriers are shown together.</summary>
        public bool showProviderColors { get; set; }

        /// <summary>The state's time in the device's short time format.</summary>
        public string hora => fecha.ToString("t");

        public ViewStates visLugar => string.IsNullOrEmpty(lugar) ? ViewStates.Gone : ViewStates.Visible;

        /// <summary>The destination shows only beside a place.</summary>
        public ViewStates visLugarTo => string.IsNullOrEmpty(lugar) || string.IsNullOrEmpty(lugarTo) ? ViewStates.Gone : ViewStates.Visible;

        public ViewStates visObservacion => string.IsNullOrEmpty(observacion) ? ViewStates.Gone : ViewStates.Visible;

        /// <summary>The drawable name of the state's own image, null when it has none.</summary>
        public string pathImageSmall => ClaseDeliverParser.DrawableName(pathImage);
    }
}
