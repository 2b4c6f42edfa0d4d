/*
 * Tracks Orange Connex / Speedpak shipments by posting the tracking number as JSON to the
 * carrier's traces API and mapping the reply onto the model classes at the end of the file. Update
 * reads only the first waybill. Its event code sets auxBool, which IsEntregado returns, and its
 * sender and receiver cities and countries fill the address fields. Each of its traces becomes a
 * ClaseEstado with coordinates, and the list goes to CheckEstados. Initialize and ChangeDataURL
 * only build the browser URL and display details.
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
    public class ClaseDeliverOrangeConnex : ClaseDeliverParser
    {
        #region Constructoras

        public ClaseDeliverOrangeConnex() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverOrangeConnex(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        #endregion Constructoras

        #region Metodos

        private void Initialize()
        {
            this.urlToNavigate = "https://www.orangeconnex.com/tracking?language=en&trackingnumber=" + this.numSeguimiento;
            this.nombreProv = "Orange Connex / Speedpak";
            this.nombreProvFix = "ClaseDeliverOrangeConnex";
            this.pathImage = "ms-appx:///Assets/Icons/orangeconnex-icon.png";
            this.providerColorBackground = "#FFE67427";
            this.providerColorForeground = "#FFFFFFFF";
        }


        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://www.orangeconnex.com/tracking?language=en&trackingnumber=" + this.numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // error resets to 0, then becomes -1 on any exception or -2 without network.
                    // isUpdating is cleared on every path.
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    ChangeDataURL();
                    var handler = new HttpClientHandler();
                    handler.AutomaticDecompression = DecompressionMethods.GZip;
                    var client = new HttpClient(handler);
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                    client.DefaultRequestHeaders.Add("Host", "azure-cn.orangeconnex.com");
                    client.DefaultRequestHeaders.Add("Referer", "https://www.orangeconnex.com/tracking");
                    client.DefaultRequestHeaders.Add("Origin", "https://www.orangeconnex.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    // The body is a JSON object with a trackingNumbers array holding this
                    // shipment's number, sent as UTF-8 application/json.
                    var content_post = new StringContent("{\"trackingNumbers\":[\"" + this.numSeguimiento + "\"]}", System.Text.Encoding.UTF8, "application/json");
                    var response = await client.PostAsync("https://azure-cn.orangeconnex.com/oc/capricorn-website/website/v1/tracking/traces", content_post);
                    // GetContent turns the response into a string. An empty result skips parsing
                    // and CheckEstados.
                    var parserString = await GetContent(response, false, "UTF-8", gzip: false);
                    if (!string.IsNullOrEmpty(parserString))
                    {
                        this.errorString = parserString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // Newtonsoft matches JSON fields to the property names of
                        // PackageOrangeConnex and its nested classes.
                        PackageOrangeConnex package = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageOrangeConnex>(parserString);
                        // With no waybills, nothing is parsed and CheckEstados gets an empty list.
                        // A null result or waybills list throws here instead and ends as error -1.
                        if (package != null && package.result.waybills.Count > 0)
                        {
                            // auxBool is true only when the first waybill's event code equals
                            // "delivered" in any letter case. IsEntregado returns this value
                            // directly.
                            this.auxBool = (package.result.waybills.First().isEventCode.ToLower() == "delivered");
                            // Each address block has its own catch. A failure there leaves that
                            // address as built so far, and the update goes on.
                            try
                            {
                                this.senderAddress = package.result.waybills.First().consignmentCityName;
                                this.senderAddress = this.AddNewStringToLocation(this.senderAddress, package.result.waybills.First().consignmentCountryName);
                            }
                            catch { }
                            try
                            {
                                this.receiverAddress = package.result.waybills.First().consigneeCityName;
                                this.receiverAddress = this.AddNewStringToLocation(this.receiverAddress, package.result.waybills.First().consigneeCountryName);
                            }
                            catch { }

                            if (package.result.waybills[0].traces.Count > 0)
                            {
                                foreach (OrangeConnexTraces trace in package.result.waybills[0].traces)
                                {
                                    // The time and zone are joined into one string: the space
                                    // becomes "T" and the zone is appended, with "+" added unless
                                    // it already contains '-'. For example, "date time" with a
                                    // zone Z that has no '-' becomes "dateTtime+Z".
                                    if (!string.IsNullOrEmpty(trace.oprTimeZone))
                                    {
                                        trace.oprTime = trace.oprTime.Replace(" ", "T") + (trace.oprTimeZone.Contains('-') ? trace.oprTimeZone : ("+" + trace.oprTimeZone));
                                    }
                                    DateTime fecha = new DateTime();
                                    // The string is parsed with Chinese culture and converted to
                                    // the device's local time. Without a zone, the text carries no
                                    // offset and is read as local time.
                                    fecha = DateTimeOffset.Parse(trace.oprTime, new CultureInfo("zh")).LocalDateTime;
                                    // The place is "city, country", or just the country when the
                                    // city is empty.
                                    ClaseEstado _estado = new ClaseEstado(trace.eventDesc, fecha, await GetCoordinatesFromLugar(fecha, string.IsNullOrEmpty(trace.oprCity) ? trace.oprCountry : (trace.oprCity + ", " + trace.oprCountry)));
                                    _estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                                    _estados.Add(_estado);//GENERACION DE LOS OBJETOS
                                }
                            }
                        }
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
                this.error = -2;
            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return this.auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (this.estados.Count > 0)
                return this.estados.First();
            return null;
        }
        #endregion Metodos
    }

    /// <summary>
    /// Root of the traces API reply; result holds the waybill list.
    /// </summary>
    public class PackageOrangeConnex
    {
        public OrangeConnexResult result { get; set; }

        public PackageOrangeConnex()
        {
        }
    }

    public class OrangeConnexResult
    {
        public List<OrangeConnexWaybills> waybills { get; set; }

        public OrangeConnexResult()
        {
        }
    }

    /// <summary>
    /// One waybill: its trace events, the event code read for delivery status, and the city and
    /// country names. Consignment names fill senderAddress and consignee names fill
    /// receiverAddress.
    /// </summary>
    public class OrangeConnexWaybills
    {
        public List<OrangeConnexTraces> traces { get; set; }
        public string isEventCode { get; set; }
        public string consigneeCityName { get; set; }
        public string consigneeCountryName { get; set; }
        public string consignmentCountryName { get; set; }
        public string consignmentCityName { get; set; }

        public OrangeConnexWaybills()
        {
        }
    }

    /// <summary>
    /// One tracking event. Update rewrites oprTime in place when oprTimeZone is set.
    /// </summary>
    public class OrangeConnexTraces
    {
        public string oprTime { get; set; }
        public string oprCity { get; set; }
        public string oprCountry { get; set; }
        public string eventDesc { get; set; }
        public long oprTimestamp { get; set; }

        public string oprTimeZone { get; set; }

        public OrangeConnexTraces()
        {
        }
    }
}
