/*
 * Configures Austrian Post as a web-only carrier with a per-package tracking page. Initialize runs
 * after the base constructor and derives the page from numSeguimiento. Update only calls
 * ChangeDataURL to rebuild that address and then awaits a short delay. The delivery check and the
 * current-state lookup both read the estados list without changing it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverAustrianPost : ClaseDeliverParser
    {
        
        public ClaseDeliverAustrianPost() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverAustrianPost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The number becomes the snr query value exactly as stored; for AB123 the query reads
            // snr=AB123.
            urlToNavigate = "https://www.post.at/s/sendungsdetails?snr=" + numSeguimiento;
            nombreProv = "Austrian Post";
            pathImage = "ms-appx:///Assets/Icons/austrianpost-icon.png";
            providerColorBackground = "#FFFFDC00";
            providerColorForeground = "#FF000000";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.post.at/s/sendungsdetails?snr=" + numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            // Unlike most carriers in this group, the single keyword handed to IsDelivered is
            // zugestellt rather than delivered.
            return IsDelivered(new List<string>() { "zugestellt" });
        }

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
