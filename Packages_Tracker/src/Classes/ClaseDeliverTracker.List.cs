using System;
using System.Linq;
using Android.Views;

namespace Classes
{
    /// <summary>
    /// What a row of the main list and the widgets show of a package, worked out from its
    /// carriers and its current state.
    /// </summary>
    public partial class ClaseDeliverTracker
    {
        /// <summary>The carrier whose state is the current one, else the first carrier.</summary>
        private ClaseDeliverParser MainParser
        {
            get
            {
                ClaseEstado actual = GetClaseEstadoActual();
                return DeliverTracker.FirstOrDefault(p => p.GetClaseEstadoActual() == actual) ?? DeliverTracker.FirstOrDefault();
            }
        }

        /// <summary>Stable id for the list's adapter.</summary>
        public long pid => (id ?? "").GetHashCode();

        /// <summary>The name, or the tracking number when the package has no name.</summary>
        public string nombreLong => string.IsNullOrEmpty(nombre) ? numSeguimiento : nombre;

        /// <summary>The tracking numbers of the carriers ("n1, n2").</summary>
        public string numSeguimiento => string.Join(", ", DeliverTracker.Select(p => p.numSeguimiento).Distinct());

        /// <summary>The carriers' names ("GLS, DHL").</summary>
        public string nombreProv => string.Join(", ", DeliverTracker.Select(p => p.nombreProv).Distinct());

        /// <summary>The carriers' class names, each followed by "/", for the carrier filter.</summary>
        public string nombreProvFilter => string.Concat(DeliverTracker.Select(p => p.nombreProvFix + "/"));

        public string pathImage => MainParser?.pathImage ?? "";
        public string pathImageSmall => MainParser?.pathImageSmall ?? "";
        public string pathImageAndroid => MainParser?.pathImageAndroid ?? "";

        /// <summary>The date of the current state, MinValue with none.</summary>
        public DateTime timeLastTimeEstadoActual => GetClaseEstadoActual().fecha;

        public string timeLastTimeEstadoActualString =>
            timeLastTimeEstadoActual == DateTime.MinValue ? "" : timeLastTimeEstadoActual.ToString("g", System.Globalization.CultureInfo.CurrentCulture);

        /// <summary>The latest delivery date the carriers estimate, MinValue with none.</summary>
        public DateTime timeEstimated => DeliverTracker.Select(p => p.timeEstimated).DefaultIfEmpty(DateTime.MinValue).Max();

        /// <summary>Days left to the estimated date ("2 days"), empty once delivered or with no estimate.</summary>
        public string timeEstimatedCountToNowString
        {
            get
            {
                if (entregado || timeEstimated == DateTime.MinValue)
                    return "";
                int days = Math.Max(0, (int)(timeEstimated.Date - DateTime.Now.Date).TotalDays);
                var context = Android.App.Application.Context;
                return days + " " + context.GetString(days == 1 ? Packages_Tracker.Resource.String.txtDay : Packages_Tracker.Resource.String.txtDays);
            }
        }

        public ViewStates timeEstimatedCountToNowViewStates => VisibleIf(timeEstimatedCountToNowString);

        /// <summary>Where the current state happened and where it goes.</summary>
        public string locationActual => GetClaseEstadoActual().lugar ?? "";
        public string locationToActual => GetClaseEstadoActual().lugarTo ?? "";
        public ViewStates locationViewStates => VisibleIf(locationActual);
        public ViewStates locationToViewStates => VisibleIf(locationToActual);

        public ViewStates showUpdating => isUpdating ? ViewStates.Visible : ViewStates.Gone;
        public ViewStates showCompleted => entregado ? ViewStates.Visible : ViewStates.Gone;
        public ViewStates showError => error != 0 ? ViewStates.Visible : ViewStates.Gone;

        /// <summary>Of two copies of a package (a sync), the one changed last is the greater.</summary>
        public static bool operator >=(ClaseDeliverTracker a, ClaseDeliverTracker b) => a.datePropModified >= b.datePropModified;
        public static bool operator <=(ClaseDeliverTracker a, ClaseDeliverTracker b) => a.datePropModified <= b.datePropModified;
    }
}
