/*
 * Gives the DPD Poland carrier its tracking link, name, icon and colours on top of
 * ClaseDeliverParser; both constructors call Initialize, Update only rebuilds the link, and the
 * status queries read the inherited estados list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDPDpl : ClaseDeliverParser
    {
        
        public ClaseDeliverDPDpl() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDPDpl(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Runs after the base constructor, so the link uses whatever numSeguimiento holds by
            // then; a number 123 gives a link ending in p1=123.
            urlToNavigate = "https://tracktrace.dpd.com.pl/parcelDetails?typ=1&p1=" + numSeguimiento;
            nombreProv = "DPD.pl";
            pathImage = "ms-appx:///Assets/Icons/dpdpl-icon.png";
            providerColorBackground = "#FFDC0032";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://tracktrace.dpd.com.pl/parcelDetails?typ=1&p1=" + numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            // Nothing is fetched and estados is left as it is; the 1 ms delay only gives the async
            // method something to await.
            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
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
