/*
 * Describes the Russian Post carrier for one tracked package. Initialize, used by both
 * constructors, sets the tracking page, name, icon and colours and marks the carrier web-only.
 * numSeguimiento fills the barcode query value, so number 12345 gives tracking?barcode=12345.
 * ChangeDataURL rebuilds that from the current number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverRussianPost : ClaseDeliverParser
    {
        
        public ClaseDeliverRussianPost() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverRussianPost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.pochta.ru/tracking?barcode=" + numSeguimiento;
            nombreProv = "Russian Post";
            pathImage = "ms-appx:///Assets/Icons/russianpost-icon.png";
            providerColorBackground = "#FF0055A6";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.pochta.ru/tracking?barcode=" + numSeguimiento;

            onlyWeb = true;
        }

        /// <summary>
        /// Update performs only that rebuild and a one-millisecond await, so estados is left as it
        /// was.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        /// <summary>
        /// The base IsDelivered is given this single keyword.
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "вручение" });
        }

        /// <summary>
        /// Null for an empty estados list; otherwise the last entry.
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
