/*
 * Registers Dinamex / TForce on ClaseDeliverParser with a link to the carrier's home page and no
 * parcel number; Update, IsEntregado and GetClaseEstadoActual add no parsing of their own.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDinamex : ClaseDeliverParser
    {
        
        public ClaseDeliverDinamex() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDinamex(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.tforcelogistics.com/";
            nombreProv = "Dinamex / TForce";
            pathImage = "ms-appx:///Assets/Icons/dinamex-icon.png";
            // Colours are ARGB hex strings; the leading FF makes both fully opaque.
            providerColorBackground = "#FF607D8B";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            // Resets the same constant link; the number is never added, so changing it does not
            // alter the page opened.
            urlToNavigate = "https://www.tforcelogistics.com/";

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                // Last element of estados, or null below when the list is empty.
                return estados.Last();
            }
            else
                return null;
        }

    }
}
