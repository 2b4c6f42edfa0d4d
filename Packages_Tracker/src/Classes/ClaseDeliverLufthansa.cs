/*
 * Sets up Lufthansa Cargo as an onlyWeb carrier linked to a fixed e-tracking page, with its own
 * colour pair and with delivery and current-status checks over the base class's status list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverLufthansa : ClaseDeliverParser
    {
        
        public ClaseDeliverLufthansa() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverLufthansa(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The tracking number is not included, so the page is the same for every shipment.
            urlToNavigate = "https://www.lufthansa-cargo.com/en/eservices/etracking";
            nombreProv = "Lufthansa Cargo";
            pathImage = "ms-appx:///Assets/Icons/lufthansa-icon.png";
            providerColorBackground = "#FF05164D";
            providerColorForeground = "#FFFFAD00";

            onlyWeb = true;
        }

        /// <summary>
        /// Resets identical values, so repeated calls have no further effect.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.lufthansa-cargo.com/en/eservices/etracking";

            onlyWeb = true;
        }

        /// <summary>
        /// No network call is made; the method yields once after refreshing the link.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // Passes the single delivery keyword to the base test.
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The current status is the last entry, or null if there is none.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
                return null;
        }

    }
}
