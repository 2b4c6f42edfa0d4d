/*
 * Sets up APC Postal Logistics as a carrier flagged onlyWeb, whose page is the APC
 * tracking-details address with numSeguimiento as the t query value. Initialize fills that URL and
 * the fixed display fields. Update only rebuilds the URL through ChangeDataURL, and IsEntregado
 * checks the keyword "delivered".
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverAPC : ClaseDeliverParser
    {
        
        public ClaseDeliverAPC() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverAPC(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Runs after the base constructor, so the number present at that point is used; for
            // example "RX9" gives "...TrackDetails.aspx?t=RX9". If numSeguimiento is null, the
            // concatenation leaves just the bare prefix.
            urlToNavigate = "https://us.mytracking.net/APC/track/TrackDetails.aspx?t=" + numSeguimiento;
            nombreProv = "APC Postal Logistics";
            pathImage = "ms-appx:///Assets/Icons/apc-icon.png";
            providerColorBackground = "#FF003A70";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://us.mytracking.net/APC/track/TrackDetails.aspx?t=" + numSeguimiento;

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
