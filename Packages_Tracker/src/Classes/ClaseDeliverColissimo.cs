/*
 * Sets up Colissimo as a web-only carrier whose link puts the tracking number in the code query
 * value. Update only rebuilds that link, and delivery and the latest state come from the base's
 * estados list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverColissimo : ClaseDeliverParser
    {
        
        public ClaseDeliverColissimo() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverColissimo(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.laposte.fr/outils/suivre-vos-envois?code=" + numSeguimiento;
            nombreProv = "Colissimo";
            pathImage = "ms-appx:///Assets/Icons/colissimo-icon.png";
            // The colour strings are ARGB hex, so the leading FF makes both colours fully opaque.
            providerColorBackground = "#FFFFC72C";
            providerColorForeground = "#FF003DA5";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            // Rebuilds the link so a changed number is reflected; for example, "X1" gives a URL
            // ending in code=X1.
            urlToNavigate = "https://www.laposte.fr/outils/suivre-vos-envois?code=" + numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            // Nothing is downloaded; the await only makes the method asynchronous.
            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "livré" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                // The current state is the last one in estados, or null if there are none.
                return estados.Last();
            }
            else
                return null;
        }

    }
}
