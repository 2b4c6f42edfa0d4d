/*
 * Sets up ACS as a carrier flagged onlyWeb, whose page is the ACS search address with
 * numSeguimiento appended as the trackingNumber query value. Initialize sets that URL along with
 * the fixed name, icon and colours. Update just rebuilds the URL through ChangeDataURL and reads
 * no tracking data. IsEntregado checks against "delivered", and the current state is the last item
 * of estados, or null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverACS : ClaseDeliverParser
    {
        
        public ClaseDeliverACS() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverACS(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.acscourier.net/en/myacs/anafores-apostolwn/anazitisi-apostolwn/?trackingNumber=" + numSeguimiento;
            nombreProv = "ACS";
            pathImage = "ms-appx:///Assets/Icons/acs-icon.png";
            providerColorBackground = "#FFFFD100";
            providerColorForeground = "#FF3C3C3B";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            // Built from the current numSeguimiento, so a number "AB123" gives a URL ending in
            // "?trackingNumber=AB123".
            urlToNavigate = "https://www.acscourier.net/en/myacs/anafores-apostolwn/anazitisi-apostolwn/?trackingNumber=" + numSeguimiento;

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
                return estados.Last();
            }
            else
                return null;
        }

    }
}
