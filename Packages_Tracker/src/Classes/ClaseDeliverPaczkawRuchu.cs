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
    public class ClaseDeliverPaczkawRuchu : ClaseDeliverParser
    {
        
        /// <summary>
        /// Blank instances still run Initialize, so they get the provider name, icon and colors.
        /// </summary>
        public ClaseDeliverPaczkawRuchu() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverPaczkawRuchu(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.orlenpaczka.pl/sledz-paczke/?numer=" + numSeguimiento;
            nombreProv = "ORLEN Paczka";
            pathImage = "ms-appx:///Assets/Icons/paczkawruchu-icon.png";
            providerColorBackground = "#FFE2001A";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        /// <summary>
        /// The link embeds the tracking number. Update calls this every time, so a changed
        /// numSeguimiento is picked up on the next run.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.orlenpaczka.pl/sledz-paczke/?numer=" + numSeguimiento;

            onlyWeb = true;
        }

        /// <summary>
        /// Nothing is parsed here; estados is left as it is and the user follows the link instead.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // Delivery is matched against the Polish status word for a delivered parcel.
            return IsDelivered(new List<string>() { "doręczona" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null when there are no states; the last entry is taken as the newest.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
                return null;
        }

    }
}
