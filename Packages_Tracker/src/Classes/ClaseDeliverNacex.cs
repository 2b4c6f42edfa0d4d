using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    /// <summary>
    /// Carrier with web tracking only: Update never fetches or parses events, it just resets the tracking link.
    /// </summary>
    [DataContract]
    public class ClaseDeliverNacex : ClaseDeliverParser
    {
        
        /// <summary>
        /// The six false flags mark no extra input besides the tracking number; the named
        /// constructor passes only name and number.
        /// </summary>
        public ClaseDeliverNacex() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverNacex(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.nacex.es/irSeguimiento.do";
            nombreProv = "Nacex";
            pathImage = "ms-appx:///Assets/Icons/nacex-icon.png";
            providerColorBackground = "#FFF39200";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            // No tracking number is added, so every Nacex parcel opens the same search page.
            urlToNavigate = "https://www.nacex.es/irSeguimiento.do";

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            // The short delay gives the method an await. Error, isUpdating and estados are never
            // changed here.
            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "entregado" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Update never adds states, so this is null unless estados already held entries.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
                return null;
        }

    }
}
