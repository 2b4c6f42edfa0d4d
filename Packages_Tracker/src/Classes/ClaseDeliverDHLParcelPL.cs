/*
 * Registers DHL Parcel Poland as a web-only provider. Initialize and ChangeDataURL build the
 * Polish dhl.com tracking page URL and set onlyWeb. Update fetches nothing and only refreshes that
 * URL, so delivery and the current state come from whatever estados the base holds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDHLParcelPL : ClaseDeliverParser
    {
        
        public ClaseDeliverDHLParcelPL() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDHLParcelPL(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.dhl.com/pl-pl/home/tracking/tracking-parcel.html?submit=1&tracking-id=" + numSeguimiento;
            nombreProv = "DHL Parcel PL";
            pathImage = "ms-appx:///Assets/Icons/dhlparcelpl-icon.png";
            providerColorBackground = "#FFFFCC00";
            providerColorForeground = "#FFD40511";

            // onlyWeb is set in both Initialize and ChangeDataURL, so it is true again after every
            // Update.
            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.dhl.com/pl-pl/home/tracking/tracking-parcel.html?submit=1&tracking-id=" + numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            // The Task.Delay gives the override something to await, keeping the async Task
            // signature; no request is made and the error fields are not touched.
            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // "doręczona" is the Polish keyword checked for delivery.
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
