/*
 * Sets up Cargo International as a web-only carrier whose link is a fixed address with no tracking
 * number in it. Update only resets that address, and the delivery check and current state come
 * from the base's estados list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverCargoInternational : ClaseDeliverParser
    {
        
        /// <summary>
        /// Passes six false flags to the base, then applies the same carrier settings as the named
        /// constructor.
        /// </summary>
        public ClaseDeliverCargoInternational() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverCargoInternational(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.cargo-international.ch/";
            nombreProv = "Cargo International";
            pathImage = "ms-appx:///Assets/Icons/cargointernational-icon.png";
            providerColorBackground = "#FF607D8B";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            // Assigns the same fixed address again, so the result never depends on numSeguimiento.
            urlToNavigate = "https://www.cargo-international.ch/";

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // Delivery is decided by the base IsDelivered check with the single keyword
            // "zugestellt".
            return IsDelivered(new List<string>() { "zugestellt" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
                return null;
        }

    }
}
