using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    /// <summary>
    /// Carrier of the orders imported from an Amazon account. Amazon gives no tracking API here, so
    /// it is web only: numSeguimiento is the order's tracking page (with its orderId and itemId).
    /// </summary>
    [DataContract]
    public class ClaseDeliverAmazonLogistics : ClaseDeliverParser
    {
        /// <summary>Date the order was placed, read from the order list; not stored.</summary>
        [IgnoreDataMember]
        public DateTime orderDate { get; set; }

        public ClaseDeliverAmazonLogistics() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverAmazonLogistics(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = numSeguimiento;
            nombreProv = "Amazon Logistics";
            pathImage = "ms-appx:///Assets/Icons/amazonlogistics-icon.png";
            providerColorBackground = "#FF232F3E";
            providerColorForeground = "#FFFF9900";

            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = numSeguimiento;

            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            await Task.Delay(1);
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" });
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
