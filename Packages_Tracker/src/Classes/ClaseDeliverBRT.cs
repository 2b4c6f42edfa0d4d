/*
 * Sets up BRT as a web-only carrier with a per-shipment page. Both constructors run Initialize
 * once the base constructor has set up the object. Update calls ChangeDataURL to recompute the
 * address from the current tracking number and downloads nothing. The delivery check and the
 * latest state rely on entries already stored in estados.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverBRT : ClaseDeliverParser
    {
        
        public ClaseDeliverBRT() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverBRT(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The number is appended as the Nspediz query value after a fixed referer parameter,
            // so AB123 gives …&Nspediz=AB123.
            urlToNavigate = "https://vas.brt.it/vas/sped_det_show.hsm?referer=sped_numspe_par.htm&Nspediz=" + numSeguimiento;
            nombreProv = "BRT";
            pathImage = "ms-appx:///Assets/Icons/brt-icon.png";
            providerColorBackground = "#FFE30613";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://vas.brt.it/vas/sped_det_show.hsm?referer=sped_numspe_par.htm&Nspediz=" + numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // The delivery keyword given to IsDelivered here is consegnata, not delivered as in
            // most carriers of this group.
            return IsDelivered(new List<string>() { "consegnata" });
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
