/*
 * Describes DPD Russia for ClaseDeliverParser with a fixed tracking page that does not carry the
 * parcel number; the constructors call Initialize for link, name, icon and colours, and Update
 * just resets that link.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDPDru : ClaseDeliverParser
    {
        
        public ClaseDeliverDPDru() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDPDru(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The link has no numSeguimiento in it, so every parcel of this carrier opens the same
            // page.
            urlToNavigate = "https://www.dpd.ru/ru/private/tracking.html";
            nombreProv = "DPD.ru";
            pathImage = "ms-appx:///Assets/Icons/dpdru-icon.png";
            providerColorBackground = "#FFDC0032";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.dpd.ru/ru/private/tracking.html";

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // Russian keyword for delivered, handed to the inherited IsDelivered check.
            return IsDelivered(new List<string>() { "доставлен" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // An empty estados gives null instead of an exception from Last.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
                return null;
        }

    }
}
