/*
 * Configures the Qatar Airways Cargo carrier for a package. Initialize, called from both
 * constructors, sets a fixed shipment-search page, the name, icon and colours, and marks the
 * carrier web-only. The page does not contain the tracking number, so ChangeDataURL simply writes
 * the same address again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverQatarAirways : ClaseDeliverParser
    {
        
        public ClaseDeliverQatarAirways() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverQatarAirways(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.qrcargo.com/s/track-your-shipment";
            nombreProv = "Qatar Airways Cargo";
            pathImage = "ms-appx:///Assets/Icons/qatarairways-icon.png";
            providerColorBackground = "#FF5C0632";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.qrcargo.com/s/track-your-shipment";

            onlyWeb = true;
        }

        /// <summary>
        /// Nothing is downloaded: Update resets the address and then yields after a one-millisecond
        /// delay.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" });
        }

        /// <summary>
        /// Returns null instead of throwing when estados has no entries.
        /// </summary>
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
