/*
 * Describes the Pošta Slovenská carrier for one tracked package. Initialize, run by both
 * constructors, sets the tracking page, name, icon and colours and marks the carrier web-only. The
 * page address ends with numSeguimiento, so ChangeDataURL rebuilds it from the current number.
 * Update does nothing but that rebuild.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverPostaSlovenska : ClaseDeliverParser
    {
        
        public ClaseDeliverPostaSlovenska() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverPostaSlovenska(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://tandt.posta.sk/zasielky/" + numSeguimiento;
            nombreProv = "Pošta Slovenská";
            pathImage = "ms-appx:///Assets/Icons/postaslovenska-icon.png";
            providerColorBackground = "#FFFFD100";
            providerColorForeground = "#FF1D1D1B";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://tandt.posta.sk/zasielky/" + numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        /// <summary>
        /// Delivery is decided by the base IsDelivered, using this single keyword.
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "doručené" });
        }

        /// <summary>
        /// Null when estados is empty; otherwise its last entry.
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
