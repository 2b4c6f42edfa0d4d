/*
 * Sets up DPD Portugal as a ClaseDeliverParser whose link carries the tracking number: the
 * constructors fill link, name, icon and colours and set onlyWeb, Update refreshes the link, and
 * the status checks use inherited data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDPDpt : ClaseDeliverParser
    {
        
        public ClaseDeliverDPDpt() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDPDpt(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://tracking.dpd.pt/track-and-trace?reference=" + numSeguimiento;
            nombreProv = "DPD.pt";
            pathImage = "ms-appx:///Assets/Icons/dpdpt-icon.png";
            providerColorBackground = "#FFDC0032";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            // Rebuilds the link from the current numSeguimiento, so a changed number shows up
            // after the next call; the reference query value takes the number exactly as stored.
            urlToNavigate = "https://tracking.dpd.pt/track-and-trace?reference=" + numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // Portuguese keyword for delivered, passed as a one-item list to the inherited
            // IsDelivered check.
            return IsDelivered(new List<string>() { "entregue" });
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
