/*
 * Sets up Amazon Shipping (es) as a carrier flagged onlyWeb, whose page is
 * track.amazon.es/tracking/ followed by numSeguimiento as a path segment. Initialize sets that URL
 * and the fixed display fields, and Update rebuilds it through ChangeDataURL.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverAmazonShippingES : ClaseDeliverParser
    {
        
        public ClaseDeliverAmazonShippingES() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverAmazonShippingES(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://track.amazon.es/tracking/" + numSeguimiento;
            nombreProv = "Amazon Shipping (es)";
            pathImage = "ms-appx:///Assets/Icons/amazonshippinges-icon.png";
            providerColorBackground = "#FF232F3E";
            providerColorForeground = "#FFFF9900";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://track.amazon.es/tracking/" + numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // Spanish "entregado" is the delivery keyword here, while the com variant of this
            // carrier passes "delivered".
            return IsDelivered(new List<string>() { "entregado" });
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
