/*
 * Describes the Kuroneko Yamato carrier as one followed on its web page. Both constructors set the
 * page, name, icon and colors through Initialize, and Update only sets the address again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverYamato : ClaseDeliverParser
    {
        
        public ClaseDeliverYamato() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverYamato(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // A fixed address without the tracking number, the same for every parcel.
            urlToNavigate = "https://toi.kuronekoyamato.co.jp/cgi-bin/tneko";
            nombreProv = "Kuroneko Yamato";
            pathImage = "ms-appx:///Assets/Icons/yamato-icon.png";
            providerColorBackground = "#FFFFD700";
            providerColorForeground = "#FF000000";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://toi.kuronekoyamato.co.jp/cgi-bin/tneko";

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            // The one-millisecond wait is the method's only await; nothing is fetched.
            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // The only word passed to the base class's IsDelivered is the carrier's Japanese text,
            // not the English "delivered" the other carriers use.
            return IsDelivered(new List<string>() { "配達完了" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                // Returns the last state in list order, or null with none.
                return estados.Last();
            }
            else
                return null;
        }

    }
}
