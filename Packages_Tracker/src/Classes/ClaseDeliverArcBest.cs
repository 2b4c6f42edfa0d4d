/*
 * Fetches tracking for one tracking number from the carrier's web endpoints and turns the JSON
 * answer into ClaseEstado entries. Update sets the busy flags and refreshes urlToNavigate. It then
 * makes two GET requests on one HttpClient, changing the default headers between them. It
 * deserializes the second answer into the PackageArcBest classes at the end of the file and hands
 * the built list to CheckEstados. The delivered flag is computed during Update and kept in
 * auxBool, so IsEntregado reflects the latest parse. Failures do not reach the caller: they end as
 * error -1 with the exception text in errorString, and a missing network gives error -2.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.InAppBilling;
using Packages_Tracker;
using Application = Android.App.Application;

namespace Classes
{
    [System.Runtime.Serialization.DataContract]
    public class ClaseDeliverArcBest : ClaseDeliverParser
    {
        //Constructor de las class
        public ClaseDeliverArcBest() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverArcBest(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        /// <summary>
        /// Builds the browser URL from the current numSeguimiento. ChangeDataURL repeats this step
        /// so the URL follows a tracking number changed after construction.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://arcb.com/panther-premium/tracking#/" + this.numSeguimiento;
            nombreProv = "ArcBest/ABF/Panther Logistics";
            pathImage = "ms-appx:///Assets/Icons/arcbest-icon.png";
            providerColorBackground = "#FF003C72";
            providerColorForeground = "#FFFACD00";
        }
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://arcb.com/panther-premium/tracking#/" + this.numSeguimiento;
        }
        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network no request is made: error becomes -2 and the stored states are
            // left as they were.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Flags are reset before any request so observers see an update in progress.
                    // isUpdating is cleared after the try/catch on every path, exceptions
                    // included.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();
                    // Decompression is enabled because the requests ask for gzip or deflate;
                    // without it the body read below would be compressed bytes.
                    var clientHandler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate };
                    var client = new HttpClient(clientHandler);
                    client.DefaultRequestHeaders.Add("Accept", "application/json, text/javascript, */*; q=0.01");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip, deflate");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "arcb.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    client.DefaultRequestHeaders.Add("Referer", "https://arcb.com/tools/tracking.html");
                    client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
                    // A first request goes to another endpoint of the same site, using the same
                    // client and handler, before the tracking request is made.
                    var responseCredentials = await client.GetAsync("https://arcb.com/user/json2");
                    // DefaultRequestHeaders.Add appends rather than replaces, so Accept is removed
                    // before the JSON-oriented value is added back. X-Requested-With is dropped
                    // for the second request.
                    client.DefaultRequestHeaders.Remove("Accept");
                    client.DefaultRequestHeaders.Remove("X-Requested-With");
                    // The passthrough request carries the tracking-API URL, including the tracking
                    // number, in this header; the same number also goes in the query string.
                    client.DefaultRequestHeaders.Add("X-ABF-API-Destination", "https://apps.abf.com/api/track/?shouldSaveRequestToPrevList=false&trackingNumber=" + numSeguimiento);
                    client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                    var content = (await client.GetAsync("https://arcb.com/ajax/apipassthrough/passthrough.html?shouldSaveRequestToPrevList=false&trackingNumber=" + numSeguimiento)).Content;
                    string responseString = null;
                    using (var reader = new System.IO.StreamReader(await content.ReadAsStreamAsync()))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }

                    // An empty body skips parsing and CheckEstados entirely, so error stays 0
                    // while isUpdated remains false.
                    if (!string.IsNullOrEmpty(responseString))
                    {
                        // errorString holds the raw response so that, if parsing throws, the catch
                        // block can prepend the exception text to it.
                        errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        PackageArcBest package = JsonConvert.DeserializeObject<PackageArcBest>(responseString);
                        // Only the first shipment is read. A null shipments list throws here and
                        // ends as error -1 through the catch block.
                        if (package != null && package.shipments.Count > 0)
                        {
                            // The status code is compared in lower case, so "Delivered" and
                            // "DELIVERED" both set auxBool; any other code clears it.
                            auxBool = package.shipments[0].status.code.ToLower() == "delivered";
                            if (!string.IsNullOrEmpty(package.shipments[0].status.delivery.estimatedDate))
                            {
                                // Parsed with English culture. Taking DateTime keeps the clock
                                // time as written and drops the offset.
                                DateTimeOffset dt = DateTimeOffset.Parse(package.shipments[0].status.delivery.estimatedDate, new CultureInfo("en"));
                                timeEstimated = dt.DateTime;
                            }
                            // With milestones, each one becomes a state in received order. Without
                            // them, a single state is built from the status description and
                            // stamped with the current time, and nothing is added if that
                            // description is empty.
                            if (package.shipments[0].milestones.Count > 0)
                            {
                                foreach (ArcBestMilestones evento in package.shipments[0].milestones)
                                {
                                    DateTime tUpdateEstado = new DateTime();
                                    string lugar = "";
                                    tUpdateEstado = DateTimeOffset.Parse(evento.actualEventDate, new CultureInfo("en")).DateTime;
                                    // The place is built only when a station name exists. Station
                                    // "Dallas" with country "US" gives "Dallas, US"; without a
                                    // country it gives "Dallas"; with no station the place stays
                                    // empty and the country is ignored.
                                    if (evento.eventLocation != null && evento.eventLocation.station != null && !string.IsNullOrEmpty(evento.eventLocation.station.name))
                                    {
                                        lugar = evento.eventLocation.station.name;

                                        if (!string.IsNullOrEmpty(evento.eventLocation.country))
                                        {
                                            lugar = lugar + ", " + evento.eventLocation.country;
                                        }
                                    }
                                    // Coordinates are looked up per milestone and awaited one at a
                                    // time, so a long history means that many sequential lookups.
                                    ClaseEstado estado = new ClaseEstado(evento.statusDescription, tUpdateEstado, await GetCoordinatesFromLugar(tUpdateEstado, lugar));
                                    estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                    _estados.Add(estado);
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(package.shipments[0].status.description))
                                {
                                    ClaseEstado estado = new ClaseEstado(package.shipments[0].status.description, DateTime.Now);
                                    estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                    _estados.Add(estado);
                                }
                            }
                        }
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            isUpdating = false;
        }
        /// <summary>
        /// Returns the flag set during the last parse; it is not recomputed from estados.
        /// </summary>
        public override bool IsEntregado()
        {
            return auxBool;
        }
        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the last stored state, or null when there are none.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            return null;
        }
    }
    # region "Clases ArcBest"

    /// <summary>
    /// JSON shapes for the tracking response. Newtonsoft.Json maps these lower-case property names
    /// onto the response fields and ignores fields with no matching property. Update reads only the
    /// first shipment, its status and its milestones.
    /// </summary>
    public class PackageArcBest
    {
        public List<ArcBestShipments> shipments { get; set; }
    }
    public class ArcBestShipments
    {
        public ArcBestStatus status { get; set; }
        public List<ArcBestMilestones> milestones { get;set; }
    }
    public class ArcBestStatus
    {
        public string code { get; set; }
        public string description { get; set; }
        public ArcBestDelivery delivery { get; set; } 
    }
    public class ArcBestDelivery
    {
        public string estimatedDate { get; set; }
    }
    public class ArcBestMilestones
    {
        public string actualEventDate { get; set; }
        public string statusDescription { get; set; }
        public ArcBestEventLocation eventLocation { get; set; }
    }
    public class ArcBestEventLocation
    {
        public ArcBestStation station { get; set; }
        public string country { get; set; }
        /// <summary>
        /// city and state are deserialized, but the place string uses only the station name and
        /// country.
        /// </summary>
        public string city { get; set; }
        public string state { get; set; }
    }
    public class ArcBestStation
    {
        public string name { get; set; }
    }
    # endregion
}
