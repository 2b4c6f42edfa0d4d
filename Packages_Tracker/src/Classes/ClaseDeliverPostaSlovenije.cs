/*
 * Describes the Pošta Slovenije carrier for one tracked package. Both constructors run Initialize,
 * which sets its tracking page, display name, icon and colours and marks it web-only. The page is
 * a fixed address with no tracking number in it, so ChangeDataURL just writes it back. Update
 * calls ChangeDataURL, fetches nothing and leaves estados unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverPostaSlovenije : ClaseDeliverParser
    {
        
        public ClaseDeliverPostaSlovenije() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverPostaSlovenije(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://sledenje.posta.si/";
            nombreProv = "Pošta Slovenije";
            pathImage = "ms-appx:///Assets/Icons/postaslovenije-icon.png";
            providerColorBackground = "#FFFFD100";
            providerColorForeground = "#FF1D1D1B";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://sledenje.posta.si/";

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "vročeno" });
        }

        /// <summary>
        /// Returns the last entry of estados, or null when the list is empty, so Last never throws.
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
