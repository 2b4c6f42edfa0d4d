using System;

namespace Classes
{
    /// <summary>
    /// A place of a package's history with its coordinates (0, 0 when unknown), under the names the
    /// detail's map reads.
    /// </summary>
    public class ClaseLocation
    {
        public string location { get; set; }
        public DateTime fecha { get; set; }
        public double locLat { get; set; }
        public double locLong { get; set; }

        public ClaseLocation(string location, double locLat, double locLong)
        {
            this.location = location;
            this.locLat = locLat;
            this.locLong = locLong;
        }

        public ClaseLocation(string location, DateTime fecha, double locLat, double locLong) : this(location, locLat, locLong)
        {
            this.fecha = fecha;
        }
    }
}
