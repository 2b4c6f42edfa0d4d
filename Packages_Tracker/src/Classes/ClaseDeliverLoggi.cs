/*
 * Tracks one shipment through two GraphQL POST requests to the courier's API. The first query asks
 * only for the package's companyHash. The second sends that value as companySecretId and asks for
 * the ETA and the shipper status. From the reply, Update sets timeEstimated when an ETA is
 * present, records in auxBool whether the shipper label reads "entregue", and builds one status
 * from the shipper description stamped with the local time. The small classes at the end give
 * Newtonsoft the JSON shape needed to read just those fields.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    /// <summary>
    /// Unlike the HTML scrapers, each update here builds at most one status: the current one.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ClaseDeliverLoggi : ClaseDeliverParser
    {

        public ClaseDeliverLoggi() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverLoggi(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        /// <summary>
        /// Every status that Update creates copies these display fields through AddCaracteristics.
        /// </summary>
        private void Initialize()
        {
            this.urlToNavigate = "https://www.loggi.com/rastreador/";
            this.nombreProv = "Loggi";
            this.pathImage = "ms-appx:///Assets/Icons/loggi-icon.png";
            this.providerColorBackground = "#FF00BAFF";
            this.providerColorForeground = "#FFFFFFFF";


        }

        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://www.loggi.com/rastreador/";
        }

        /// <summary>
        /// Error codes follow the same pattern: 0 while running, -1 on any exception in the try, -2
        /// without network. isUpdating is cleared at the end of every path.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    this.ChangeDataURL();

                    var network = new HttpClientHandler();
                    network.AutomaticDecompression = System.Net.DecompressionMethods.GZip;

                    var client = new HttpClient(network);
                    client.DefaultRequestHeaders.Add("Accept", "*/*");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Referer", "https://www.loggi.com/rastreador/");
                    client.DefaultRequestHeaders.Add("Origin", "https://www.loggi.com");
                    client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
                    client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
                    client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-orig");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The tracking number is inserted into the JSON text by concatenation.
                    // postalCode and companySecretId are sent as null in this first query.
                    var httpContent = new StringContent("{\"query\":\"query formPackageTrackerQuery(\\n  $trackingKey: String!\\n  $postalCode: String\\n  $companySecretId: String\\n) {\\n  packageTracker(trackingKey: $trackingKey, postalCode: $postalCode, companySecretId: $companySecretId) {\\n    hasMultipleResults\\n    packageInfo {\\n      companyHash\\n    }\\n  }\\n}\\n\",\"variables\":{\"trackingKey\":\"" + numSeguimiento + "\",\"postalCode\":null,\"companySecretId\":null}}", Encoding.UTF8, "application/json");
                    var response = await client.PostAsync("https://www.loggi.com/graphql", httpContent);

                    var respuesta = await this.GetContent(response, false, "UTF-8", false);
                    // companyHash stays an empty string when the first reply is empty or
                    // deserializes to null. A null anywhere along data.packageTracker.packageInfo
                    // throws, which sends the run to the outer catch with error -1.
                    string companyHash = string.Empty;
                    if (!string.IsNullOrEmpty(respuesta))
                    {
                        var objetoJson = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageLoggi>(respuesta);
                        if (objetoJson != null)
                            companyHash = objetoJson.data.packageTracker.packageInfo.companyHash;
                    }

                    // The second query passes companyHash, which may be "", as companySecretId. It
                    // requests more fields than PackageLoggi maps, and Newtonsoft ignores the
                    // unmapped ones by default.
                    httpContent = new StringContent("{\"query\":\"query statusQuery(\\n  $trackingKey: String!\\n  $postalCode: String\\n  $companySecretId: String\\n) {\\n  packageTracker(trackingKey: $trackingKey, postalCode: $postalCode, companySecretId: $companySecretId) {\\n    eta\\n    packageInfo {\\n      packageId\\n      trackingKey\\n      companyName\\n      companyHash\\n }\\n    redispatchInfo {\\n      trackingCode\\n      maxPickupTime\\n }\\n    currentStatus {\\n      error\\n      inProgress\\n      destination\\n      type\\n }\\n    shipperStatus {\\n      code\\n      label\\n      description\\n      actionRequired {\\n        reasonLabel\\n        reasonDescription\\n }\\n }\\n destinationInfo {\\n firstLine\\n    }\\n canAuthenticate\\n  }\\n}\\n\",\"variables\":{\"trackingKey\":\""+ numSeguimiento + "\",\"postalCode\":null,\"companySecretId\":\"" + companyHash + "\"}}", Encoding.UTF8, "application/json");
                    response = await client.PostAsync("https://www.loggi.com/graphql", httpContent);

                    respuesta = await this.GetContent(response, false, "UTF-8", false);
                    if (!string.IsNullOrEmpty(respuesta))
                    {
                        // The raw JSON is kept so that a later exception message appears above it.
                        this.errorString = respuesta;
                        var _estados = new List<ClaseEstado>();
                        var objetoJson = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageLoggi>(respuesta);

                        if (objetoJson != null)
                        {
                            try
                            {
                                // An eta of 0 is treated as absent. Any exception from the
                                // timestamp conversion is swallowed, so the status is still built.
                                if(objetoJson.data.packageTracker.eta != 0)
                                    this.timeEstimated = Converters.GetDateTimeFromTimeStamp(objetoJson.data.packageTracker.eta);
                            }
                            catch { };

                            // No event time is mapped from the reply, so the status is stamped
                            // with the local time of this update.
                            DateTime fechaActualizacion = DateTime.Now;                           
                            // ToLower makes the label comparison case-insensitive. A null label
                            // throws before the assignment, leaving auxBool with its previous
                            // value and the run with error -1.
                            this.auxBool = objetoJson.data.packageTracker.shipperStatus.label.ToLower() == "entregue";

                            var newEstado = new ClaseEstado(objetoJson.data.packageTracker.shipperStatus.description, fechaActualizacion);
                            newEstado.AddCaracteristics(this.nombreProv, this.pathImage,
                                this.providerColorBackground, this.providerColorForeground, numSeguimiento);
                            _estados.Add(newEstado);
                        }
                        // CheckEstados also runs with an empty list when the second reply
                        // deserializes to null.
                        this.CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
            {
                this.error = -2; //needsReadNetwork
            }
            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // The answer comes from the label check in the last update that reached it, not from
            // matching the status text.
            return auxBool;
        }

        /// <summary>
        /// Miramos cual es el estado al que se tiene que mirar. Suele ser el primero. 
        /// </summary>
        /// <returns></returns>
        public override ClaseEstado GetClaseEstadoActual()
        {
            // With no stored states this returns null; otherwise it returns the first one.
            if (estados.Count <= 0)
                return null;

            return estados.First();
        }

    }
    /// <summary>
    /// Root of the reply, shaped as {"data":{"packageTracker":{...}}}. The property names must
    /// match the JSON keys for Newtonsoft to fill them.
    /// </summary>
    public class PackageLoggi
    {
        public LoggiData data { get; set; }
    }
    public class LoggiData
    {
        public LoggiPackageTracker packageTracker { get; set; }
    }

    public class LoggiPackageTracker
    {
        /// <summary>
        /// Holds a numeric timestamp that Update converts only when it is nonzero; it stays 0 when
        /// the key is absent.
        /// </summary>
        public long eta { get; set; }
        public LoggiPackageInfo packageInfo { get; set; }
        public LoggiShipperStatus shipperStatus { get; set; }
    }
    public class LoggiPackageInfo
    {
        public string companyHash { get; set; }
    }
    public class LoggiShipperStatus
    {
        public string description { get; set; }
        /// <summary>
        /// Update compares this label with "entregue", while description becomes the status text.
        /// </summary>
        public string label { get; set; }
    }
}
