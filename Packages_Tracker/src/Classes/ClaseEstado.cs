using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Classes
{
    /// <summary>
    /// One event of a package's history: its text, date, place and the carrier it came from.
    /// </summary>
    [DataContract]
    public partial class ClaseEstado
    {
        [DataMember] public string estado { get; set; }
        [DataMember] public DateTime fecha { get; set; }
        [DataMember] public string lugar { get; set; }
        [DataMember] public string lugarTo { get; set; }
        [DataMember] public string bulto { get; set; }
        [DataMember] public string observacion { get; set; }
        [DataMember] public double lugarLat { get; set; }
        [DataMember] public double lugarLong { get; set; }
        [DataMember] public string nombreProv { get; set; }
        [DataMember] public string numSeguimiento { get; set; }
        [DataMember] public string pathImage { get; set; }
        [DataMember] public string providerColorBackground { get; set; }
        [DataMember] public string providerColorForeground { get; set; }

        public ClaseEstado() { }

        public ClaseEstado(string estado, DateTime fecha)
        {
            this.estado = estado;
            this.fecha = fecha;
        }

        public ClaseEstado(string estado, DateTime fecha, ClaseLocation location) : this(estado, fecha)
        {
            ChangeEstado(location);
        }

        /// <summary>
        /// The same, under the parameter names some carriers call it with (state:, hora:, coords:);
        /// constructors differ by their types only, so hora is taken as DateTime?.
        /// </summary>
        public ClaseEstado(string state, DateTime? hora, ClaseLocation coords) : this(state, hora.GetValueOrDefault(), coords) { }

        public ClaseEstado(string estado, DateTime fecha, string lugar, double lugarLat, double lugarLong) : this(estado, fecha)
        {
            this.lugar = lugar;
            this.lugarLat = lugarLat;
            this.lugarLong = lugarLong;
        }

        /// <summary>A stored row; the date arrives as "yyyy-MM-dd HH:mm:ss" text.</summary>
        public ClaseEstado(string fecha, string estado, string lugar, string lugarTo, string bulto, string observacion, string pathImage,
            string providerColorBackground, string providerColorForeground, double lugarLat, double lugarLong, string nombreProv, string numSeguimiento)
        {
            this.fecha = ClaseDeliverParser.ParseDBDate(fecha);
            this.estado = estado;
            this.lugar = lugar;
            this.lugarTo = lugarTo;
            this.bulto = bulto;
            this.observacion = observacion;
            this.pathImage = pathImage;
            this.providerColorBackground = providerColorBackground;
            this.providerColorForeground = providerColorForeground;
            this.lugarLat = lugarLat;
            this.lugarLong = lugarLong;
            this.nombreProv = nombreProv;
            this.numSeguimiento = numSeguimiento;
        }

        /// <summary>Takes the place and coordinates of a location.</summary>
        public void ChangeEstado(ClaseLocation location)
        {
            if (location == null)
                return;
            lugar = location.location;
            lugarLat = location.locLat;
            lugarLong = location.locLong;
        }

        /// <summary>Marks the state with the carrier it belongs to.</summary>
        public void AddCaracteristics(string nombreProv, string pathImage, string providerColorBackground, string providerColorForeground, string numSeguimiento)
        {
            this.nombreProv = nombreProv;
            this.pathImage = pathImage;
            this.providerColorBackground = providerColorBackground;
            this.providerColorForeground = providerColorForeground;
            this.numSeguimiento = numSeguimiento;
        }
    }
}
