/*
 * Sets up Colis Privé as a web-only carrier whose link embeds the tracking number as the numColis
 * query value. Update just rebuilds that link, and the delivery check and current state come from
 * the base's estados list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverColisPrive : ClaseDeliverParser
    {
        
        public ClaseDeliverColisPrive() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverColisPrive(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Runs after the base constructor; a null number leaves the link ending in numColis= with
        /// no value.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://www.colisprive.com/moncolis/pages/detailColis.aspx?numColis=" + numSeguimiento;
            nombreProv = "Colis Privé";
            pathImage = "ms-appx:///Assets/Icons/colisprive-icon.png";
            providerColorBackground = "#FFE3001B";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            // Rebuilds the link from the current number; for example, "X1" gives
            // detailColis.aspx?numColis=X1.
            urlToNavigate = "https://www.colisprive.com/moncolis/pages/detailColis.aspx?numColis=" + numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // The single keyword "livré" goes to the base check.
            return IsDelivered(new List<string>() { "livré" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Null on an empty list, since Last() would otherwise throw.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
                return null;
        }

    }
}
