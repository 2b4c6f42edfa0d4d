/*
 * Sets up Correios as a web-only carrier that links to a fixed address. Update only resets that
 * address, and the delivered flag and current state are read from the base's estados list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverCorreios : ClaseDeliverParser
    {
        
        public ClaseDeliverCorreios() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverCorreios(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// The link carries no tracking number, so every shipment opens the same page.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://rastreamento.correios.com.br/app/index.php";
            nombreProv = "Correios";
            pathImage = "ms-appx:///Assets/Icons/correios-icon.png";
            providerColorBackground = "#FFFFD400";
            providerColorForeground = "#FF00416B";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://rastreamento.correios.com.br/app/index.php";

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Update fetches nothing; it only refreshes the address.
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // Delivery is decided by the base IsDelivered check with the single keyword
            // "entregue".
            return IsDelivered(new List<string>() { "entregue" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Count is checked first so that an empty list returns null instead of throwing.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
                return null;
        }

    }
}
