using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    /// <summary>
    /// Carrier with web tracking only: Update never fetches or parses events, it just resets the tracking link.
    /// </summary>
    [DataContract]
    public class ClaseDeliverPTT : ClaseDeliverParser
    {
        
        public ClaseDeliverPTT() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverPTT(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The number is appended unencoded after q=, so it must already be query-safe.
            urlToNavigate = "https://gonderitakip.ptt.gov.tr/Track/Verify?q=" + numSeguimiento;
            nombreProv = "PTT Turkish Post";
            pathImage = "ms-appx:///Assets/Icons/ptt-icon.png";
            providerColorBackground = "#FFFFCC00";
            providerColorForeground = "#FF004990";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://gonderitakip.ptt.gov.tr/Track/Verify?q=" + numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            // Only gives the method an await. Error, isUpdating and estados stay as they were.
            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // The keyword is Turkish, unlike the English one used by the other web-only carriers.
            return IsDelivered(new List<string>() { "teslim edildi" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                // The last entry is current, and null is returned while estados is empty.
                return estados.Last();
            }
            else
                return null;
        }

    }
}
