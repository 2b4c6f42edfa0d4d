/*
 * Describes Ethiopian Airlines Cargo for ClaseDeliverParser with a fixed cargo site link; the
 * constructors share Initialize, and the overrides add no fetching or parsing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverEthiopianAirlinesCargo : ClaseDeliverParser
    {
        
        public ClaseDeliverEthiopianAirlinesCargo() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverEthiopianAirlinesCargo(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://cargo.ethiopianairlines.com/";
            nombreProv = "Ethiopian Airlines Cargo";
            pathImage = "ms-appx:///Assets/Icons/ethiopianairlinescargo-icon.png";
            // Background and foreground are ARGB hex strings with full alpha.
            providerColorBackground = "#FF006B3F";
            providerColorForeground = "#FFFCDD09";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            // The link never includes numSeguimiento, so this only restores the constant and
            // onlyWeb.
            urlToNavigate = "https://cargo.ethiopianairlines.com/";

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            // Completes after a 1 ms delay with estados unchanged.
            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // English keyword given as a one-item list to the inherited IsDelivered.
            return IsDelivered(new List<string>() { "delivered" });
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
