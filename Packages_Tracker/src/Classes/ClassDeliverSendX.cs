/*
 * Fetches a shipment's history with a single GET to the provider's API, sending browser-style
 * headers. Each trackingDetails entry of the JSON reply becomes a ClaseEstado. Update resets the
 * shared status fields and decompresses gzip or deflate bodies. It keeps the raw text in
 * errorString and hands the new list to CheckEstados. IsEntregado and GetClaseEstadoActual then
 * read the stored states.
 */
using Newtonsoft.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSendX : ClaseDeliverParser
    {
        public ClaseDeliverSendX() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSendX(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.sendx.gr/#" + numSeguimiento;
            nombreProv = "Skroutz";
            pathImage = "ms-appx:///Assets/Icons/sendx-icon.png";
            providerColorBackground = "#FF2F2E30";
            providerColorForeground = "#FFF68B24";
        }

        public override void ChangeDataURL()
        {
            // This also resets nombreProv, so each update tags its states with this label even if
            // the field was changed after construction.
            nombreProv = "Skroutz";
            urlToNavigate = "https://www.sendx.gr/#" + numSeguimiento;
        }

        /// <summary>
        /// error ends as 0 on success, -1 when anything throws and -2 without network. An empty
        /// body skips CheckEstados and leaves error at 0.
        /// </summary>
        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    ChangeDataURL();

                    // Both codings are enabled so the handler can unpack whichever one the server
                    // picks from the Accept-Encoding header below.
                    var handler = new HttpClientHandler
                    {
                        AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
                    };
                    var client = new HttpClient(handler)
                    {
                        DefaultRequestHeaders =
                        {
                            { "Accept", "*/*" },
                            { "Accept-Encoding", "gzip, deflate" },
                            { "User-Agent", App.agent },
                            { "Host", "api.sendx.gr" },
                            { "Connection", "Keep-Alive" },
                            { "Referer", "https://www.sendx.gr/" },
                            { "Origin", "https://www.sendx.gr/" },
                            { "Sec-Fetch-Dest", "empty" },
                            { "Sec-Fetch-Mode", "cors" },
                            { "Sec-Fetch-Site", "same-site" }
                        }
                    };
                    var response = await client.GetAsync("https://api.sendx.gr/user/hp/" + numSeguimiento);
                    var contentSub = await response.Content.ReadAsStreamAsync();
                    string responseString = null;
                    using (StreamReader reader = new StreamReader(contentSub))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }
                    if (!string.IsNullOrEmpty(responseString))
                    {
                        // The reply is kept so that a later exception is logged in front of the
                        // reply text that caused it.
                        this.errorString = responseString;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        var package = JsonConvert.DeserializeObject<PackageSendX>(responseString);
                        if (package != null)
                        {
                            // A reply without trackingDetails makes this loop throw, which the
                            // catch records as error -1.
                            foreach (var trackingDetail in package.trackingDetails)
                            {
                                var formatDate = new DateTime();
                                // createdAt is read with German culture rules, so numeric dates
                                // are taken day-first; .DateTime drops the offset.
                                formatDate = DateTimeOffset.Parse(trackingDetail.createdAt, new CultureInfo("de")).DateTime;
                                var estado = new ClaseEstado(trackingDetail.description, formatDate);
                                estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                                _estados.Add(estado);
                            }
                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    this.error = -1;
                }       
            }
            else
            {
                this.error = -2;
            }

            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is decided by IsDelivered against the keyword delivered.
            return IsDelivered(new List<string> { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
            {
                return null;
            }
            // Returns the last stored state, or null when there are none.
            return estados.Last();
        }
    }

    /// <summary>
    /// Json.NET binding target; only trackingDetails is read from the reply.
    /// </summary>
    public class PackageSendX
    {
        public List<SendXTrackingDetails> trackingDetails { get; set; }
    }

    public class SendXTrackingDetails
    {
        public string description { get; set; }
        public string createdAt { get; set; }
    }
}
