/*
 * Sets up Allied Express as a carrier flagged onlyWeb, pointing at a fixed page with no tracking
 * number in it. Both constructors finish in Initialize, so the name, icon, colours, URL and
 * onlyWeb are set the same way on either path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverAlliedExpress : ClaseDeliverParser
    {
        
        public ClaseDeliverAlliedExpress() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverAlliedExpress(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.alliedexpress.com.au/";
            nombreProv = "Allied Express";
            pathImage = "ms-appx:///Assets/Icons/alliedexpress-icon.png";
            providerColorBackground = "#FF607D8B";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.alliedexpress.com.au/";

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Update only resets the URL and onlyWeb and does not touch estados; the
            // one-millisecond delay gives the async method an awaited step.
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Last() would throw on an empty estados, so that case returns null.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
                return null;
        }

    }
}
