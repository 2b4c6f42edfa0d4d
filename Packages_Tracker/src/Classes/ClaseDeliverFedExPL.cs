/*
 * Configures FedEx Poland for ClaseDeliverParser with the FedEx tracking link in a Polish locale
 * and the same Polish delivery keyword as the DPD Poland class; Update only rebuilds the link.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverFedExPL : ClaseDeliverParser
    {
        
        public ClaseDeliverFedExPL() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverFedExPL(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Runs after the base constructor, so the link uses whatever numSeguimiento holds by
            // then; 123 gives a link ending trknbr=123&locale=pl_PL.
            urlToNavigate = "https://www.fedex.com/fedextrack/?trknbr=" + numSeguimiento + "&locale=pl_PL";
            nombreProv = "FedEx Polska";
            pathImage = "ms-appx:///Assets/Icons/fedexpl-icon.png";
            providerColorBackground = "#FF4D148C";
            providerColorForeground = "#FFFF6600";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.fedex.com/fedextrack/?trknbr=" + numSeguimiento + "&locale=pl_PL";

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            // No request is sent and estados does not change; the delay only provides an await.
            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // Polish keyword passed as a one-item list to IsDelivered.
            return IsDelivered(new List<string>() { "doręczona" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                // Null when estados is empty.
                return estados.Last();
            }
            else
                return null;
        }

    }
}
