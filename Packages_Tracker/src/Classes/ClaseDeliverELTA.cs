/*
 * Configures ELTA Hellenic Post for ClaseDeliverParser with a direct query link built from the
 * tracking number; the constructors call Initialize, Update only rebuilds the link, and delivery
 * and current status come from inherited estados.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverELTA : ClaseDeliverParser
    {
        
        public ClaseDeliverELTA() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverELTA(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The number becomes the last path segment; 123 gives a link ending in Direct/123.
            urlToNavigate = "https://itemsearch.elta.gr/en-GB/Query/Direct/" + numSeguimiento;
            nombreProv = "ELTA/ΕΛΤΑ Hellenic Post";
            pathImage = "ms-appx:///Assets/Icons/elta-icon.png";
            providerColorBackground = "#FF0055A5";
            providerColorForeground = "#FFFFD500";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://itemsearch.elta.gr/en-GB/Query/Direct/" + numSeguimiento;

            onlyWeb = true;
        }

        /// <summary>
        /// Awaits only a 1 ms delay after refreshing the link, so callers awaiting it get no new
        /// estados entries.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // English keyword for the inherited IsDelivered check.
            return IsDelivered(new List<string>() { "delivered" });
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
