/*
 * Describes a shipment tracked only through the provider's fixed tracking page, which does not
 * receive the number. This provider uses a light background with a dark foreground, and delivery
 * is checked with a Croatian keyword.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverHrvatskaPosta : ClaseDeliverParser
    {
        
        public ClaseDeliverHrvatskaPosta() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        /// <summary>
        /// Like the parameterless constructor, this runs Initialize after the base, so both paths
        /// end with the same provider fields.
        /// </summary>
        public ClaseDeliverHrvatskaPosta(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.posta.hr/pracenje-posiljaka";
            nombreProv = "Hrvatska Pošta";
            pathImage = "ms-appx:///Assets/Icons/hrvatskaposta-icon.png";
            providerColorBackground = "#FFFFD100";
            providerColorForeground = "#FF1D1D1B";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            // Constant link: a changed tracking number has no effect here.
            urlToNavigate = "https://www.posta.hr/pracenje-posiljaka";

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            // Only a 1 ms awaited delay; nothing is parsed.
            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // The base IsDelivered gets a single non-ASCII keyword, so it is compared as written,
            // diacritic included.
            return IsDelivered(new List<string>() { "uručena" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // An empty list gives null; otherwise the last entry is returned.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
                return null;
        }

    }
}
