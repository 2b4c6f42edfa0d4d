/*
 * Sets up Latvijas Pasts as an onlyWeb carrier with a fixed English tracking page as its link, its
 * own colour pair and a non-English delivery keyword checked against the base class's status list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverLatvijasPastas : ClaseDeliverParser
    {
        
        public ClaseDeliverLatvijasPastas() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverLatvijasPastas(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // This is a fixed page, and the number is not passed in the URL.
            urlToNavigate = "https://www.pasts.lv/en/Category/Tracking_of_Postal_Items/";
            nombreProv = "Latvijas Pasts";
            pathImage = "ms-appx:///Assets/Icons/latvijaspastas-icon.png";
            // Luxembourg Post uses the same colour pair.
            providerColorBackground = "#FFFFD100";
            providerColorForeground = "#FF1D1D1B";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.pasts.lv/en/Category/Tracking_of_Postal_Items/";

            onlyWeb = true;
        }

        /// <summary>
        /// Ignores manualUpdate and only refreshes the constant link.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // One keyword is handed to the base delivery check.
            return IsDelivered(new List<string>() { "izsniegts" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null when no statuses exist, and otherwise the last one.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
                return null;
        }

    }
}
