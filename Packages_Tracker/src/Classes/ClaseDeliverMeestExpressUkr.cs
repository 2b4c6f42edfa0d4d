/*
 * Registers a carrier that is followed only through its web page: onlyWeb is set, the URL is fixed
 * with no tracking number in it, and Update makes no request and parses nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using static Android.Provider.MediaStore;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverMeestExpressUkr : ClaseDeliverParser
    {
        
        public ClaseDeliverMeestExpressUkr() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverMeestExpressUkr(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://meest-express.com.ua/ua/tracking";
            nombreProv = "Meest Express Ukraine";
            pathImage = "ms-appx:///Assets/Icons/meestexpressukr-icon.png";
            providerColorBackground = "#FF014A97";
            providerColorForeground = "#FFFD2017";

            // onlyWeb is set both here and in ChangeDataURL, so a call to either one leaves the
            // flag on.
            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://meest-express.com.ua/ua/tracking";

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            // The one-millisecond delay gives the method an await; it leaves error, isUpdating and
            // the state list as they were.
            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // Delivery is judged by IsDelivered matching this keyword.
            return IsDelivered(new List<string>() { "присвячений" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the last entry, not the first; returns null when the list is empty.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
                return null;
        }

    }
}
