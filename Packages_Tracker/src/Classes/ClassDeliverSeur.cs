/*
 * Queries the provider's shipment lookup with a JSON POST that combines the tracking number with a
 * phone number and postal code. The reply becomes states plus sender and receiver details. Update
 * builds the request body, reads the reply through GetContent and binds it to PackageSeur. It
 * composes both addresses from SeurDireccion parts with AddNewStringToLocation. Each situaciones
 * entry becomes one ClaseEstado, with its comment as observacion, and the list goes to
 * CheckEstados. Empty or unparseable replies are turned into exceptions, so every failure ends in
 * the same catch.
 */
using Newtonsoft.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSeur : ClaseDeliverParser
    {
        public ClaseDeliverSeur() : base(true, false, false, true, false, false)
        {
            Initialize();
        }

        /// <summary>
        /// codPostal and phoneNumber go to the base constructor; Update reads fields of the same
        /// names when it builds the request body.
        /// </summary>
        public ClaseDeliverSeur(string nombre, string numSeguimiento, string codPostal, string phoneNumber) : base(nombre, numSeguimiento, codPostal, phoneNumber, "phoneNumber")
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.seur.com/miseur/home";
            nombreProv = "SEUR";
            pathImage = "ms-appx:///Assets/Icons/seur-icon.png";
            providerColorBackground = "#FFF1F1F2";
            providerColorForeground = "#FFEE4629";
            onlyWeb = false;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.seur.com/miseur/home";
            onlyWeb = false;
        }

        public async override Task Update(bool manualUpdate = false)
        {
            // Without network the method returns at once with error -2 and isUpdating false,
            // before any other field is reset.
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

                var handler = new HttpClientHandler
                {
                    AutomaticDecompression = DecompressionMethods.GZip
                };
                var client = new HttpClient(handler);

                client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                client.DefaultRequestHeaders.Add("Access-Control-Allow-Headers", "Content-Type");
                client.DefaultRequestHeaders.Add("Access-Control-Allow-Methods", "GET, POST");
                client.DefaultRequestHeaders.Add("Access-Control-Allow-Origin", "www.seur.com");
                client.DefaultRequestHeaders.Add("Referer", "https://www.seur.com/miseur/mis-envios");
                client.DefaultRequestHeaders.Add("Origin", "https://www.seur.com");
                client.DefaultRequestHeaders.Add("Authorization", "Bearer");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");
                client.DefaultRequestHeaders.Add("Host", "www.seur.com");

                // A tracking number of REC followed by exactly 12 digits or capital letters, such
                // as RECAB12CD34EF56, sends tipo_actor RMT. Anything else, including lowercase
                // letters or only 11 characters after REC, sends DST.
                var reg = new Regex("^REC([0-9]|[A-Z]){12}$");
                var match = reg.Match(numSeguimiento);

                // The body is assembled by hand as JSON, with idioma fixed to es, email null and
                // both cipher and origen_mkt false. phoneNumber, numSeguimiento and codPostal are
                // inserted as they are.
                var content = new StringContent("{\"telefono\":\"" + phoneNumber + "\",\"email\":null,\"identificador_busqueda\":\"" + numSeguimiento + "\",\"idioma\":\"es\",\"cod_postal\":\"" + codPostal + "\",\"tipo_actor\":\"" + (match.Success ? "RMT" : "DST") + "\",\"cipher\":false,\"origen_mkt\":false}", Encoding.UTF8, "application/json");
                var httpResponse = await client.PostAsync("https://www.seur.com/miseur/backend/consultarEnvioLT", content);
                string responseString = await GetContent(httpResponse, false);

                // An empty reply is turned into an exception, so it takes the same path as other
                // failures: error -1 and selectedExternalWebSite cleared.
                if (string.IsNullOrEmpty(responseString))
                    throw new Exception();
                this.errorString = responseString;

                List<ClaseEstado> _estados = new List<ClaseEstado>();
                var package = JsonConvert.DeserializeObject<PackageSeur>(responseString);
                if (package == null)
                {
                    throw new Exception();
                }

                // Each party block is optional. When one is present, its name and address
                // overwrite the stored ones, with the address built from via, then town, postal
                // code and country through AddNewStringToLocation.
                if (package.remitente != null)
                {
                    this.sender = package.remitente.razon_social;
                    this.senderAddress = package.remitente.via;
                    this.senderAddress = AddNewStringToLocation(this.senderAddress, package.remitente.poblacion);
                    this.senderAddress = AddNewStringToLocation(this.senderAddress, package.remitente.codigo_postal);
                    this.senderAddress = AddNewStringToLocation(this.senderAddress, package.remitente.pais, "(", ")");
                }

                if (package.destinatario != null)
                {
                    this.receiver = package.destinatario.razon_social;
                    this.receiverAddress = package.destinatario.via;
                    this.receiverAddress = AddNewStringToLocation(this.receiverAddress, package.destinatario.poblacion);
                    this.receiverAddress = AddNewStringToLocation(this.receiverAddress, package.destinatario.codigo_postal);
                    // The receiver's country is wrapped with " (" and ")", while the sender's uses
                    // "(" without the leading space.
                    this.receiverAddress = AddNewStringToLocation(this.receiverAddress, package.destinatario.pais, " (", ")");
                }

                // A missing situaciones list throws here and is recorded by the catch, after the
                // sender and receiver fields have already been updated.
                foreach (var situations in package.situaciones)
                {
                    // Dates are parsed with German culture rules, so numeric dates are taken
                    // day-first; .DateTime drops the offset.
                    var fecha = DateTimeOffset.Parse(situations.fecha, new CultureInfo("de"));
                    var formatDate = fecha.DateTime;
                    var estado = new ClaseEstado(situations.descripcion_situacion, formatDate);
                    estado.observacion = situations.comentario;
                    estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                    _estados.Add(estado);
                }

                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                this.errorString = $"ex:{ex}{Environment.NewLine}{errorString}";
                // Every failure also clears selectedExternalWebSite, whatever value it held.
                this.selectedExternalWebSite = string.Empty;
                this.error = -1;
            }
            
            this.isUpdating = false;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            var _estados = this.estados;
            // Returns the first stored state, or null when the list is empty or itself null.
            return _estados?.FirstOrDefault();
        }

        public override bool IsEntregado()
        {
            // A shipment counts as delivered when IsDelivered finds either Spanish phrase: the
            // plain delivered word, or the one saying the recipient collected the shipment.
            return IsDelivered(new List<string> { "entregado", "destinatario ha retirado el envío" });
        }
    }

    /// <summary>
    /// Json.NET binding target for the lookup reply; Update reads situaciones, remitente and
    /// destinatario.
    /// </summary>
    public class PackageSeur
    {
        public string clave_envio { get; set; }
        public double peso { get; set; }
        public List<SeurSituaciones> situaciones { get; set; }
        public SeurDireccion remitente { get; set; }
        public SeurDireccion destinatario { get; set; }
    }

    public class SeurSituaciones
    {
        public string fecha { get; set; }
        public string descripcion_situacion { get; set; }
        public string comentario { get; set; }
    }

    public class SeurDireccion
    {
        public string via { get; set; }
        public string codigo_postal { get; set; }
        public string poblacion { get; set; }
        public string pais { get; set; }
        public string direccion_completa { get; set; }
        public string razon_social { get; set; }
    }
}
