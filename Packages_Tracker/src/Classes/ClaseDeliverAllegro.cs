/*
 * Sets up Allegro as a carrier flagged onlyWeb, whose page is Allegro's parcel-tracking address
 * with numSeguimiento as the numer value. Initialize and ChangeDataURL build the same URL, and
 * Update only calls ChangeDataURL. GetClaseEstadoActual gives the last state, or null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverAllegro : ClaseDeliverParser
    {
        
        /// <summary>
        /// This constructor still concatenates numSeguimiento into the URL; if it is null at this
        /// point, the URL is just the prefix ending in "?numer=".
        /// </summary>
        public ClaseDeliverAllegro() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverAllegro(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://allegro.pl/allegrodelivery/sledzenie-paczki?numer=" + numSeguimiento;
            nombreProv = "Allegro";
            pathImage = "ms-appx:///Assets/Icons/allegro-icon.png";
            providerColorBackground = "#FFFF5A00";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://allegro.pl/allegrodelivery/sledzenie-paczki?numer=" + numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // The Polish keyword "doręczona" is passed to IsDelivered, not the English "delivered"
            // used by most carriers in this set.
            return IsDelivered(new List<string>() { "doręczona" });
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
