/*
 * Tracks a CTT Express shipment with one GET to a JSON tracking endpoint, using at most the first
 * 22 characters of the tracking number. The answer is deserialized into the PackageCTTExpress
 * classes. Origin and destination province names fill senderAddress and receiverAddress, and a
 * reported delivery date fills timeEstimated. Each history event becomes a ClaseEstado whose
 * observacion is a fixed Spanish text chosen by the event code, and the list goes to CheckEstados.
 * error ends as -2 without network, -1 on an empty answer, missing history or any exception, and 0
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverCTTExpress : ClaseDeliverParser
    {
        public ClaseDeliverCTTExpress() : base(false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverCTTExpress(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.cttexpress.com/localizador-de-envios/?sc=" + numSeguimiento;
            nombreProv = "CTT Express";
            pathImage = "ms-appx:///Assets/Icons/ctt-icon.png";
            providerColorBackground = "#FFE00024";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.cttexpress.com/localizador-de-envios/?sc=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Without network the method returns early with error -2 and isUpdating cleared,
            // before any other field is reset.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                error = -2;
                isUpdating = false;
                return;
            }

            try
            {
                error = 0;
                isUpdating = true;
                isUpdated = false;

                ChangeDataURL();

                HttpClientHandler handler = new(); handler.AutomaticDecompression = DecompressionMethods.GZip;
                HttpClient httpClient = new(handler)
                {
                    DefaultRequestHeaders =
                    {
                        { "Accept", "*/*" },
                        { "Accept-Encoding", "gzip" },
                        { "User-Agent", Packages_Tracker.App.agent },
                        { "Set-Fetch-Site", "same-site" },
                        { "Set-Fetch-Mode", "cors" },
                        { "Set-Fetch-Dest", "empty" },
                        { "Origin", "https://www.cttexpress.com" },
                        { "Connection", "Keep-Alive" }
                    }
                };

                // Numbers of 22 characters or more are cut to their first 22. For example, a
                // 25-character number sends only characters 0 to 21, while a 13-character number
                // is sent whole. urlToNavigate still uses the full number.
                string awbNumber = numSeguimiento.Length >= 22 ? numSeguimiento[..22] : numSeguimiento;
                HttpResponseMessage response = await httpClient.GetAsync("https://wct.cttexpress.com/p_track_redis.php?sc=" + awbNumber);
                string content = await GetContent(response);
                // An empty answer ends the update early with error -1. isUpdating is cleared here
                // because the return skips the reset at the end.
                if (string.IsNullOrEmpty(content)) { isUpdating = false; error = -1; return; }

                errorString = content;
                List<ClaseEstado> _estados = [];
                PackageCTTExpress Package = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageCTTExpress>(content);

                // A missing data or shipping_history becomes an exception, so the catch records
                // the content in errorString and sets error to -1.
                if (Package?.data?.shipping_history == null)
                {
                    throw new Exception();
                }

                senderAddress = Package.data.origin_province_name;
                receiverAddress = Package.data.destin_province_name;

                // The estimated delivery is parsed with the Spanish culture only when a value is
                // present; otherwise timeEstimated keeps its previous value.
                if (!string.IsNullOrEmpty(Package.data.reported_delivery_date))
                {
                    DateTimeOffset? res = DateTimeOffset.Parse(Package.data.reported_delivery_date, new CultureInfo("es"));
                    timeEstimated = ((DateTimeOffset)res).DateTime;
                }

                // Event dates are parsed with the Spanish culture. One bad date throws and stops
                // the update, so no partial list reaches CheckEstados.
                foreach (CTTExpressEvents cttExpressEvents in Package.data.shipping_history.events)
                {
                    DateTime dt = new();
                    DateTimeOffset? res = DateTimeOffset.Parse(cttExpressEvents.event_date, new CultureInfo("es"));
                    dt = ((DateTimeOffset)res).DateTime;

                    ClaseEstado estado = new(cttExpressEvents.description, dt);
                    estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                    // The event code replaces observacion with a fixed message, and unknown codes
                    // give an empty string.
                    estado.observacion = GetCommentFromCode(cttExpressEvents.code);

                    _estados.Add(estado);
                }

                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                errorString = $"ex: {ex}{Environment.NewLine}{errorString}";
                error = -1;
            }

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(["entregue", "entregado"]);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The null-conditional and LastOrDefault give null both when estados is null and when
            // it is empty; otherwise the last state counts as current.
            return estados?.LastOrDefault();
        }

        /// <summary>
        /// Maps five known event codes to fixed Spanish customer messages. Example: "1500" gives
        /// the out-for-delivery-today text and "2100" the delivered text. Any other code, null
        /// included, gives an empty string.
        /// </summary>
        private string GetCommentFromCode(string code)
        {
            return code switch
            {
                "0000" => "Ya tenemos todos los detalles de tu envío. Te lo entregaremos muy pronto.",
                "1000" => "Te entregaremos tu envío lo antes posible.",
                "1500" => "Tu envío está en reparto, se entregará en el día de hoy.",
                "1600" => "Lo sentimos. No hemos podido realizar la entrega de tu envío.",
                "2100" => "Ya hemos entregado tu envío.",
                _ => string.Empty
            };
        }
    }

    /// <summary>
    /// Mirror the JSON answer: only the properties Update reads, plus the GPS detail, are declared,
    /// and Newtonsoft ignores all other keys.
    /// </summary>
    public class PackageCTTExpress
    {
        public CTTExpressData data { get; set; }
    }

    public class CTTExpressData
    {
        public CTTExpressShippingHistory shipping_history { get; set; }
        public string origin_province_name { get; set; }
        public string destin_province_name { get; set; }
        public string reported_delivery_date { get; set; }
    }

    public class CTTExpressShippingHistory
    {
        public List<CTTExpressEvents> events { get; set; }
    }

    public class CTTExpressEvents
    {
        public string code { get; set; }
        public string event_date { get; set; }
        public string description { get; set; }
        public CTTExpressDetail detail { get; set; }
    }

    public class CTTExpressDetail
    {
        public string event_longitude_gps { get; set; }
        public string event_latitude_gps { get; set; }
    }
}
