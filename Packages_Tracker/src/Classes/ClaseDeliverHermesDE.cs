/*
 * Describes a web-only shipment whose link appends the tracking number after a # fragment. The
 * name, icon and colours are assigned with it, and Update rebuilds the link from the current
 * number without reading any data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverHermesDE : ClaseDeliverParser
    {
        
        /// <summary>
        /// Six false flags go to the base, then Initialize fills the provider fields exactly as the
        /// named constructor does.
        /// </summary>
        public ClaseDeliverHermesDE() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverHermesDE(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // For number 555 the link ends in #555, and it is rebuilt by ChangeDataURL on every
            // Update.
            urlToNavigate = "https://www.myhermes.de/empfangen/sendungsverfolgung/sendungsinformation/#" + numSeguimiento;
            nombreProv = "Hermes DE";
            pathImage = "ms-appx:///Assets/Icons/hermesde-icon.png";
            providerColorBackground = "#FF0091CD";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.myhermes.de/empfangen/sendungsverfolgung/sendungsinformation/#" + numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            // Awaiting 1 ms gives the async override a real await; estados stays as it was.
            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // Delivery is judged by the base IsDelivered using the German keyword.
            return IsDelivered(new List<string>() { "zugestellt" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Null when estados is empty, otherwise its last entry.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
                return null;
        }

    }
}
