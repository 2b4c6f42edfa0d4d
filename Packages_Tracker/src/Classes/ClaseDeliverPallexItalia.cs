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
    public class ClaseDeliverPallexItalia : ClaseDeliverParser
    {
        
        /// <summary>
        /// Blank instances still run Initialize, so they get the provider name, link, icon and
        /// colors.
        /// </summary>
        public ClaseDeliverPallexItalia() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverPallexItalia(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.pallex.it/";
            nombreProv = "Pallex Italia";
            pathImage = "ms-appx:///Assets/Icons/pallexitalia-icon.png";
            providerColorBackground = "#FF607D8B";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.pallex.it/";

            onlyWeb = true;
        }

        /// <summary>
        /// No events are fetched here, so estados keeps whatever it already holds. The
        /// one-millisecond delay only gives the override an await.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // Delivery is matched against the Italian status word for a delivered parcel.
            return IsDelivered(new List<string>() { "consegnato" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null when there are no states. The last entry is taken as current, so states
            // are assumed to be oldest first.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
                return null;
        }

    }
}
