/*
 * Fetches the status history of one shipment as JSON from the provider's feed and turns each
 * status entry into a ClaseEstado. Update sends a GET with the tracking number as orderId. It
 * strips '@' from the text so Newtonsoft.Json can bind it to the classes declared below, then
 * passes the resulting list to CheckEstados. The error field reports the outcome: -2 without
 * network, -1 after any exception, otherwise 0. IsEntregado and GetClaseEstadoActual read the
 * inherited estados list.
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
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverEShipper : ClaseDeliverParser
    {
        /// <summary>
        /// Passes six false flags to the base constructor before the shared provider setup.
        /// </summary>
        public ClaseDeliverEShipper()
              : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverEShipper(String nombre, String numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The link points at the public tracking page for numSeguimiento. The name, icon and
            // colours are attached to each event in Update.
            this.urlToNavigate = "https://www.eshipper.com/track/?shipNumber=" + this.numSeguimiento;
            this.nombreProv = "eShipper";
            this.pathImage = "ms-appx:///Assets/Icons/eshipper-icon.png";
            this.providerColorBackground = "#FF472F91";
            this.providerColorForeground = "#FF2DB6C0";
        }

        public override void ChangeDataURL()
        {
            // Rebuilds the link from the current numSeguimiento. Update calls this before each
            // request.
            this.urlToNavigate = "https://www.eshipper.com/track/?shipNumber=" + this.numSeguimiento;
        }

        public override async Task Update(Boolean manualUpdate = false)
        {
            // Without network, no request is made and only error -2 is set.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;

                    this.ChangeDataURL();

                    var handler = new HttpClientHandler() { AutomaticDecompression = System.Net.DecompressionMethods.GZip };
                    var httpClient = new HttpClient(handler);
                    httpClient.DefaultRequestHeaders.Add("Accept", "*/*");
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    // Host is set explicitly to the feed's host. Referer and Origin name the
                    // public tracking page, with same-site fetch headers.
                    httpClient.DefaultRequestHeaders.Add("Host", "plugins.eshipper.com");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    httpClient.DefaultRequestHeaders.Add("Referer", "https://www.eshipper.com/track/?shipNumber=" + this.numSeguimiento);
                    httpClient.DefaultRequestHeaders.Add("Origin", "https://www.eshipper.com");
                    httpClient.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
                    httpClient.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
                    httpClient.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-site");
                    // The status code is not checked; whatever body comes back is read and parsed.
                    var response = await httpClient.GetAsync("https://plugins.eshipper.com/hubspot/feed.php?orderId=" + this.numSeguimiento);
                    HttpContent content = response.Content;
                    String result = null;
                    // A StreamReader with no encoding given reads UTF-8 unless the body starts
                    // with a byte order mark.
                    Stream stream = await content.ReadAsStreamAsync(); // get HttpContent Stream
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        result = await reader.ReadToEndAsync();
                    }

                    // An empty body skips both parsing and CheckEstados, and error stays 0.
                    if (!String.IsNullOrEmpty(result))
                    {
                        // The raw JSON is kept in errorString, so a later exception is reported
                        // together with it.
                        this.errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Removing every '@' lets a key such as @attributes bind to the attributes
                        // property. It also removes the character from values such as comments.
                        result = result.Replace("@", "");
                        PackageEShipper _package = JsonConvert.DeserializeObject<PackageEShipper>(result);
                        // Only a null root is guarded. A missing OrderDetails, OrderStatusHistory
                        // or Status throws NullReferenceException and ends in error -1.
                        if (_package != null)
                        {
                            foreach (EShipperStatus eshipperStatus in _package.OrderInformationReply.OrderDetails.OrderStatusHistory.Status)
                            {
                                DateTime fechaDelEvento = new DateTime();
                                // Dates are parsed with German culture, so numeric dates are read
                                // day first with dot separators.
                                fechaDelEvento = DateTimeOffset.Parse(eshipperStatus.attributes.Date, new CultureInfo("de")).DateTime;
                                // Name becomes the event title and Comments the observation. No
                                // coordinates are looked up here.
                                ClaseEstado claseEstado = new ClaseEstado(eshipperStatus.attributes.Name, fechaDelEvento);
                                claseEstado.observacion = eshipperStatus.attributes.Comments;
                                claseEstado.AddCaracteristics(this.nombreProv, this.pathImage, providerColorBackground, providerColorForeground, this.numSeguimiento);

                                _estados.Add(claseEstado);

                            }
                        }
                        // Still called when the root was null, in which case the list is empty.
                        this.CheckEstados(_estados, manualUpdate);
                    }

                }
                catch (Exception ex)
                {
                    // The exception text is placed before the saved response.
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
            {
                this.error = -2;
            }
            // isUpdating is cleared whether the call succeeded, failed or was skipped.
            this.isUpdating = false;
        }

        public override Boolean IsEntregado()
        {
            // Passes delivered as the only phrase, and null as the second list, to IsDelivered.
            return this.IsDelivered(new List<string>() { "delivered" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first stored event, or null when there are none.
            if (estados.Count > 0)
            {
                return estados.First();
            }
            return null;
        }
    }

    /// <summary>
    /// Root of the feed's JSON. Update walks
    /// OrderInformationReply.OrderDetails.OrderStatusHistory.Status from here.
    /// </summary>
    public class PackageEShipper
    {
        public EShipperOrderInformationReply OrderInformationReply { get; set; }
    }

    public class EShipperOrderInformationReply
    {
        public EShipperOrderDetails OrderDetails { get; set; }
    }

    public class EShipperOrderDetails
    {
        public EShipperCarrierTracking CarrierTracking { get; set; }
        public EShipperOrderStatusHistory OrderStatusHistory { get; set; }
    }

    /// <summary>
    /// Maps the CarrierTracking object, whose attributes carry a No value once '@' is stripped.
    /// </summary>
    public class EShipperCarrierTracking
    {
        public EShipperCarrierTrackingAttributes attributes { get; set; }
    }

    public class EShipperCarrierTrackingAttributes
    {
        public String No { get; set; }
    }

    public class EShipperOrderStatusHistory
    {
        public List<EShipperStatus> Status { get; set; }
    }

    public class EShipperStatus
    {
        public EShipperStatusAttributes attributes { get; set; }
    }

    /// <summary>
    /// Name, Date and Comments stay strings; Update parses Date itself.
    /// </summary>
    public class EShipperStatusAttributes
    {
        public String Name { get; set; }
        public String Date { get; set; }
        public String Comments { get; set; }
    }
}
