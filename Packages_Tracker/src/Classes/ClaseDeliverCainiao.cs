/*
 * Configures Cainiao Global as a web-only carrier whose page is chosen by the tracking number.
 * Initialize runs in both constructors after the base constructor, and ChangeDataURL rebuilds the
 * same address on each Update. No tracking data is downloaded. The delivery check and the latest
 * state read the existing estados list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverCainiao : ClaseDeliverParser
    {
        
        public ClaseDeliverCainiao() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverCainiao(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The number is sent as the mailNoList query value exactly as stored; AB123 gives
            // ?mailNoList=AB123.
            urlToNavigate = "https://global.cainiao.com/detail.htm?mailNoList=" + numSeguimiento;
            nombreProv = "Cainiao Global (AliExpress)";
            pathImage = "ms-appx:///Assets/Icons/cainiao-icon.png";
            providerColorBackground = "#FFFF6A00";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://global.cainiao.com/detail.htm?mailNoList=" + numSeguimiento;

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

        /// <summary>
        /// Callers get null when nothing has been recorded yet, otherwise the last state in the
        /// list.
        /// </summary>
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
