/*
 * Describes the Sagawa carrier for one tracked package. Initialize, run by both constructors, sets
 * the tracking page, name, icon and colours and marks the carrier web-only. The number becomes the
 * okurijoNo query value, so 12345 gives okurijosearch.do?okurijoNo=12345. ChangeDataURL rebuilds
 * the address so it follows numSeguimiento.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSagawa : ClaseDeliverParser
    {
        
        public ClaseDeliverSagawa() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSagawa(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://k2k.sagawa-exp.co.jp/p/web/okurijosearch.do?okurijoNo=" + numSeguimiento;
            nombreProv = "Sagawa";
            pathImage = "ms-appx:///Assets/Icons/sagawa-icon.png";
            providerColorBackground = "#FF00519A";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://k2k.sagawa-exp.co.jp/p/web/okurijosearch.do?okurijoNo=" + numSeguimiento;

            onlyWeb = true;
        }

        /// <summary>
        /// Update does only that rebuild plus a one-millisecond await; no states are read or added.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        /// <summary>
        /// The base IsDelivered checks against this one keyword.
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "配達完了" });
        }

        /// <summary>
        /// Returns null rather than letting Last throw on an empty estados.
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
