/*
 * Configures Poczta Polska as a web-only provider whose page is opened with the tracking number in
 * the query string. Initialize, run by both constructors, sets the name, icon, ARGB colours and
 * URL. ChangeDataURL rebuilds the URL from the current numSeguimiento each time Update runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverPocztaPolska : ClaseDeliverParser
    {
        
        public ClaseDeliverPocztaPolska() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverPocztaPolska(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The number goes directly after the numer= parameter; a null number yields an empty
            // value.
            urlToNavigate = "https://emonitoring.poczta-polska.pl/?numer=" + numSeguimiento;
            nombreProv = "Poczta Polska";
            pathImage = "ms-appx:///Assets/Icons/pocztapolska-icon.png";
            providerColorBackground = "#FFE2001A";
            providerColorForeground = "#FFFFFFFF";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://emonitoring.poczta-polska.pl/?numer=" + numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        /// <summary>
        /// Delivery is checked against the Polish keyword "doręczono" rather than "delivered".
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "doręczono" });
        }

        /// <summary>
        /// Null if there are no states.
        /// </summary>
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
