/*
 * Sets up InPost as an onlyWeb carrier: construction and Update both set a tracking link built
 * from the number, while delivery and current status come from the status list inherited from the
 * base class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverInPost : ClaseDeliverParser
    {
        
        public ClaseDeliverInPost() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverInPost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The number is appended as is, so "AB12" gives "...sledzenie-przesylek?number=AB12",
            // and a null number leaves only the prefix.
            urlToNavigate = "https://inpost.pl/sledzenie-przesylek?number=" + numSeguimiento;
            nombreProv = "InPost";
            pathImage = "ms-appx:///Assets/Icons/inpost-icon.png";
            providerColorBackground = "#FFFFCD00";
            providerColorForeground = "#FF1D1D1B";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            // Repeats Initialize's link so that a number changed after construction is picked up.
            urlToNavigate = "https://inpost.pl/sledzenie-przesylek?number=" + numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            // Nothing is fetched here; the 1 ms delay only gives the method something to await.
            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "dostarczona" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                // The last item is taken as the current status, and an empty list yields null.
                return estados.Last();
            }
            else
                return null;
        }

    }
}
