/*
 * Sets up Luxembourg Post as an onlyWeb carrier linked to a fixed track-and-trace page, with a
 * non-English delivery keyword and the base class's status list behind its checks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverLuxembourgPost : ClaseDeliverParser
    {
        
        public ClaseDeliverLuxembourgPost() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverLuxembourgPost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The number is not part of the URL, so every parcel opens this page.
            urlToNavigate = "https://www.post.lu/particuliers/colis-courrier/track-and-trace";
            nombreProv = "Luxembourg Post";
            pathImage = "ms-appx:///Assets/Icons/luxembourgpost-icon.png";
            // Latvijas Pasts uses the same colour pair.
            providerColorBackground = "#FFFFD100";
            providerColorForeground = "#FF1D1D1B";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.post.lu/particuliers/colis-courrier/track-and-trace";

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // manualUpdate is ignored; Update only refreshes the constants and waits 1 ms.
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // La Poste uses the same keyword.
            return IsDelivered(new List<string>() { "livré" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Guards Last() against an empty list by returning null.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
                return null;
        }

    }
}
