/*
 * Gives Correos Express parcels a web link only. Both constructors set the search URL, name, icon
 * and colours, and set onlyWeb. Update just rebuilds that URL and makes no network request.
 * Delivery and the current status are read from whatever states estados already holds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverCorreosExpress : ClaseDeliverParser
    {
        
        public ClaseDeliverCorreosExpress() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverCorreosExpress(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://s.correosexpress.com/search?s=" + numSeguimiento;
            nombreProv = "Correos Express";
            pathImage = "ms-appx:///Assets/Icons/correosexpress-icon.png";
            providerColorBackground = "#FFDA291C";
            providerColorForeground = "#FFFFFFFF";

            // onlyWeb is set here and again in ChangeDataURL, so every URL refresh through Update
            // keeps it true.
            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://s.correosexpress.com/search?s=" + numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            // The 1 ms delay gives the async override something to await while it fetches nothing.
            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "entregado" });
        }

        /// <summary>
        /// Returns null when nothing is stored; otherwise the last entry of estados counts as
        /// current.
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
