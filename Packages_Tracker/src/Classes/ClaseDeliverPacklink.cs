/*
 * Tracks Packlink shipments through the carrier's JSON API, sending the tracking number in the
 * request path along with the application, tenant and request-context headers set below. Update
 * ends in error -1 when the reply is empty or has no parcels. Otherwise it turns each checkpoint
 * of the first parcel into a ClaseEstado without coordinates and passes the list to CheckEstados.
 * IsEntregado matches delivered words in several languages, and GetClaseEstadoActual returns the
 * last state.
 */
using System;                                                                                                     
using System.Collections.Generic;                                                                                                     
using System.Globalization;                                                                                                     
using System.Linq;
using System.Net.Http;                                                                                                     
using System.Runtime.Serialization;                                                                                                     
using System.Threading.Tasks;

namespace Classes
{ 
    [DataContract]
    public class ClaseDeliverPacklink : ClaseDeliverParser
    {
        #region Constructoras

        public ClaseDeliverPacklink() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverPacklink(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        #endregion Constructoras

        #region Metodos

        private void Initialize()
        {
            // The browser URL is the generic tracking page and does not include the tracking
            // number.
            this.urlToNavigate = "https://www.packlink.com/en-GB/tracking/";
            this.nombreProv = "Packlink";
            this.pathImage = "ms-appx:///Assets/Icons/packlink-icon.png";
            this.providerColorBackground = "#FFF55D00";
            this.providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://www.packlink.com/en-GB/tracking/";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Without network, the method returns at once with error -2 and sends no request.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
                this.isUpdating = false;
                return;
            }
            try
            {
                this.error = 0;
                this.isUpdating = true;
                this.isUpdated = false;
                ChangeDataURL();
                var handler = new HttpClientHandler();
                handler.AutomaticDecompression = System.Net.DecompressionMethods.GZip;
                var client = new HttpClient(handler);
                string currentCulture = Packages_Tracker.App.currentCulture.Substring(0, 2);
                client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                client.DefaultRequestHeaders.Add("Referer", "https://www.packlink.com/");
                client.DefaultRequestHeaders.Add("Origin", "https://www.packlink.com");
                client.DefaultRequestHeaders.Add("X-Packlink-Application-ID", "consumer-flow");
                client.DefaultRequestHeaders.Add("X-Packlink-Tenant-ID", "PACKLINK");
                // x-request-context carries a small JSON object naming the platform and the
                // platform country.
                client.DefaultRequestHeaders.Add("x-request-context", "{\"platform\":\"COM\",\"platform_country\":\"UN\"}");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-site");
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                // Host names the API server, while Referer and Origin name the public site.
                client.DefaultRequestHeaders.Add("Host", "api.packlink.com");

                var response = await client.GetAsync("https://api.packlink.com/v1/trackings/" + this.numSeguimiento);

                var parserString = await GetContent(response, false, "UTF-8", gzip: false);
                // Empty replies, a null package and an empty or missing parcel list are all thrown
                // to the catch. The catch sets error -1 and leaves the stored states unchanged.
                if (string.IsNullOrEmpty(parserString))
                {
                    throw new Exception();
                }
                this.errorString = parserString;
                List<ClaseEstado> _estados = new List<ClaseEstado>();
                PackagePacklink package = Newtonsoft.Json.JsonConvert.DeserializeObject<PackagePacklink>(parserString);
                if (package == null || package.parcels == null || package.parcels.Count == 0)
                {
                    throw new Exception();
                }
               
                // Only the first parcel is read. A parcel without a checkpoints list makes this
                // loop throw, which also ends as error -1.
                foreach (var checks in package.parcels.First().checkpoints)
                {
                    // Parsed with Spanish culture; .DateTime keeps the clock time and drops the
                    // offset.
                    var fecha = DateTimeOffset.Parse(checks.occurred_at, new CultureInfo("es"));
                    // The state's name is the carrier's description, or null when
                    // raw_carrier_status is missing.
                    ClaseEstado _estado = new ClaseEstado(checks.raw_carrier_status?.description,fecha.DateTime);
                    _estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                    _estados.Add(_estado);//GENERACION DE LOS OBJETOS
                }

                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                this.errorString = $"ex: {ex}{Environment.NewLine}{this.errorString}";
                this.error = -1;
            }
            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Passes four lower-case words for delivered to IsDelivered.
            return IsDelivered(new List<string>() { "delivered", "entregado", "livrée", "consegnato" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the last stored state, or null when the list is empty or null.
            return estados?.LastOrDefault();
        }
        #endregion Metodos
    }


    /// <summary>
    /// Shape of the API reply that Update reads: parcels, each with checkpoints that carry a time
    /// and the carrier's raw status.
    /// </summary>
    public class PackagePacklink
    {
        public List<PacklinkParcels> parcels { get; set; }
    }
    public class PacklinkParcels
    {
        public List<PacklinkCheckpoints> checkpoints { get; set; }
    }

    public class PacklinkCheckpoints
    {
        public string occurred_at { get; set; }
        public PacklinkRawCarrierStatus raw_carrier_status { get; set; }
    }

    public class PacklinkRawCarrierStatus
    {
        public string code { get; set; }
        public string description { get; set; }
    }
}
