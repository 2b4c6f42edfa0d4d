/*
 * Tracks a parcel on tracking.dpd.de through three GET requests that share one HttpClient and its
 * cookie container. First the public status page is visited, then the parcel label numbers are
 * fetched, and finally the lifecycle data is requested for either the first label or the trimmed
 * tracking number. The reply is deserialized into the PackageDPD chain of classes: the "delivered"
 * status entry sets auxBool for IsEntregado, and each scan becomes a ClaseEstado with coordinates
 * looked up from its location. The list goes to CheckEstados. The current culture, with hyphens
 * turned into underscores, is inserted into the URLs. Errors are -2 when offline and -1 on any
 * exception.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDPD : ClaseDeliverParser
    {
        public ClaseDeliverDPD() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDPD(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Culture example: "de-DE" becomes "de_DE" for the URL.
            string culture = App.currentCulture.Replace("-", "_");
            urlToNavigate = "https://tracking.dpd.de/parcelstatus?query=" + numSeguimiento + "&locale=" + culture;
            nombreProv = "DPD";
            pathImage = "ms-appx:///Assets/Icons/dpd-icon.png";
            providerColorBackground = "#FFDC0032";
            providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Rebuilt on each Update so both a changed tracking number and a changed culture are
        /// picked up.
        /// </summary>
        public override void ChangeDataURL()
        {
            string culture = App.currentCulture.Replace("-", "_");
            urlToNavigate = "https://tracking.dpd.de/parcelstatus?query=" + numSeguimiento + "&locale=" + culture;
        }
        public override async Task Update(bool manualUpdate = false)
        {
            // Offline skips all requests and sets -2; stored entries stay as they were.
            if(NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();
                    string culture = App.currentCulture.Replace("-", "_");

                    HttpClientHandler _handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };

                    // The container is attached before any request is sent, so cookies set by the
                    // first GET travel with the later ones.
                    CookieContainer container = new CookieContainer();
                    HttpClient client = new HttpClient(_handler);
                    _handler.CookieContainer = container;

                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "tracking.dpd.de");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    // Only the first two characters of the culture are used here, e.g. "de_DE"
                    // gives "de"; the response is discarded and serves only to collect cookies. A
                    // culture shorter than two characters would throw and end in error -1.
                    await client.GetAsync("https://tracking.dpd.de/parcelstatus?query=" + numSeguimiento + "&locale=" + culture.Substring(0, 2));
                    // Added after the first GET, so only the label and lifecycle requests carry
                    // this Referer.
                    client.DefaultRequestHeaders.Add("Referer", "https://tracking.dpd.de/status/" + culture + "/shipment/" + numSeguimiento);

                    // The label lookup must come before the lifecycle request because its text
                    // decides which identifier that request uses.
                    HttpContent labelResultado = (await client.GetAsync("https://tracking.dpd.de/rest/shipment/v1/parcel-label-numbers/" + numSeguimiento)).Content;
                    string labelInfo = null;

                    using (Stream stream = await labelResultado.ReadAsStreamAsync())
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        labelInfo = await reader.ReadToEndAsync();
                    }

                    // Takes the first quoted value after "[": +2 skips the bracket and the opening
                    // quote. For example, text ending in ["ABC"] gives ABC. If no closing quote
                    // follows, Substring throws and the update ends with -1.
                    string packageLabel = labelInfo.Substring(labelInfo.IndexOf("[") + 2);
                    packageLabel = packageLabel.Substring(0, packageLabel.IndexOf("\""));

                    // Accept is set only for the lifecycle request that follows.
                    client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");

                    // If the label reply contains "invalid_request" (case-insensitive), the
                    // tracking number is used instead, cut to at most 14 characters: a
                    // 16-character number keeps its first 14, a 12-character one is used whole.
                    // Otherwise the extracted label is used.
                    HttpContent shipmentResultado = (await client.GetAsync("https://tracking.dpd.de/rest/plc/" + culture + "/" + (labelInfo.ToLower().Contains("invalid_request") ? (numSeguimiento.Length <= 14 ? numSeguimiento : numSeguimiento.Substring(0, 14)) : packageLabel))).Content;
                    string result = null;

                    using (Stream stream = await shipmentResultado.ReadAsStreamAsync())
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        result = await reader.ReadToEndAsync();
                    }

                    // An empty reply changes nothing: error stays 0 and CheckEstados is not
                    // called.
                    if(!String.IsNullOrEmpty(result))
                    {
                        errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        PackageDPD package = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageDPD>(result);
                        if(package != null)
                        {
                            // Every entry is checked, so the last "delivered" entry decides; if
                            // there is none, auxBool keeps its earlier value.
                            foreach(DPDStatusInfo status in package.parcellifecycleResponse.parcellifecycleData.statusInfo)
                            {
                                if(status.status.ToLower() == "delivered")
                                {
                                    auxBool = status.statusHasBeenReached;
                                }
                            }
                            // Without scanInfo the list stays empty but is still passed to
                            // CheckEstados.
                            if(package.parcellifecycleResponse.parcellifecycleData.scanInfo != null)
                            {
                                DateTime fecha = default(DateTime);
                                foreach(DPDScan scan in package.parcellifecycleResponse.parcellifecycleData.scanInfo.scan)
                                {
                                    // Dates are parsed with German culture rules, and .DateTime
                                    // drops any offset, keeping the clock time as written.
                                    fecha = DateTimeOffset.Parse(scan.date, new System.Globalization.CultureInfo("de")).DateTime;

                                    // Only the first description line is used; FirstOrDefault
                                    // gives null for an empty list.
                                    string descripcion = scan.scanDescription.content.FirstOrDefault();
                                    ClaseEstado estado = new ClaseEstado(descripcion, fecha, await GetCoordinatesFromLugar(fecha, scan.scanData.location));
                                    estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                    _estados.Add(estado);
                                }
                            }
                        }
                        // Also runs when deserialization returned null, in which case an empty
                        // list is passed.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch(Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            // Cleared on every path, including offline and failure.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return auxBool;
        }

        /// <summary>
        /// The last stored entry is taken as the current one, so the list is assumed to run oldest
        /// first.
        /// </summary>
        public override ClaseEstado? GetClaseEstadoActual()
        {
            if(estados.Count <= 0)
            {
                return null;
            }

            return estados.Last();
        }

        /// <summary>
        /// Forwards to the base overload with false.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return GetLocations(false);
        }
    }

    /// <summary>
    /// Root of the JSON reply; only parcellifecycleResponse.parcellifecycleData is read, and
    /// property names must match the JSON keys.
    /// </summary>
    public class PackageDPD
    {
        public DPDParcelLifecycleResponse parcellifecycleResponse { get; set; }
    }

    public class DPDParcelLifecycleResponse
    {
        public DPDParcelLifecycleData parcellifecycleData { get; set; }
    }

    public class DPDParcelLifecycleData
    {
        public List<DPDStatusInfo> statusInfo { get; set; }
        public DPDScanInfo scanInfo { get; set; }
    }

    public class DPDShipmentInfo
    {
        public int deliveryStatus { get; set; }
    }
    public class DPDStatusInfo
    {
        public string status { get; set; }
        public bool statusHasBeenReached { get; set; }
    }
    public class DPDContents
    {
        public string label { get; set; }
    }
    public class DPDScanInfo
    {
        public List<DPDScan> scan { get; set; }

    }
    public class DPDScan
    {
        public string date { get; set; }
        public DPDScanData scanData { get; set; }
        public DPDScanDescription scanDescription { get; set; }
    }
    public class DPDScanData
    {
        public string location { get; set; }

    }
    public class DPDScanDescription
    {
        public List<string> content { get; set; }
    }
}
