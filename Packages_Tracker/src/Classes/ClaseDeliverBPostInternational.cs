/*
 * Configures Bpost International as a web-only carrier. Initialize, run by both constructors after
 * the base constructor, sets the page address from the tracking number, the name, icon path,
 * colors and the onlyWeb flag. Update rebuilds that address and awaits briefly. Delivery status
 * and the current state come only from the existing estados list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverBPostInternational : ClaseDeliverParser
    {
        
        public ClaseDeliverBPostInternational() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverBPostInternational(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The tracking address and both colors match the Bpost class exactly; only the display
            // name and the icon path differ. For AB123 the fragment ends in
            // itemCode=AB123&lang=en.
            urlToNavigate = "https://track.bpost.cloud/btr/web/#/search?itemCode=" + numSeguimiento + "&lang=en";
            nombreProv = "Bpost International";
            pathImage = "ms-appx:///Assets/Icons/bpostinternational-icon.png";
            providerColorBackground = "#FFEF2637";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://track.bpost.cloud/btr/web/#/search?itemCode=" + numSeguimiento + "&lang=en";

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

        /// <summary>
        /// Returns null for an empty list, since Last() on an empty sequence throws.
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
