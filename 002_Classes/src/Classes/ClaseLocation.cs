using System;

namespace Classes
{
    /// <summary>
    /// A place of a package's history with its coordinates (0, 0 when unknown).
    /// </summary>
    public partial class ClaseLocation
    {
        public string lugar { get; set; }
        public DateTime fecha { get; set; }
        public double lat { get; set; }
        public double lng { get; set; }

        public ClaseLocation(string lugar, double lat, double lng)
        {
            this.lugar = lugar;
            this.lat = lat;
            this.lng = lng;
        }

        public ClaseLocation(string lugar, DateTime fecha, double lat, double lng) : this(lugar, lat, lng)
        {
            this.fecha = fecha;
        }
    }
}
