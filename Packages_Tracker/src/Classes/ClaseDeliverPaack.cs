/*
 * Tracks Paack deliveries, which need both the tracking number and a postal code, by requesting
 * the tracking page URL with a _data parameter and reading the JSON reply. Update fails with error
 * -1 when the reply is empty or lacks an event list. It takes the estimated delivery from the end
 * of the expected slot and turns each labelled event into a ClaseEstado, whose name
 * TranslateEstado renders in Spanish, French or English. IsEntregado matches the delivered name in
 * those three languages, and GetClaseEstadoActual returns the first state.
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
    public class ClaseDeliverPaack : ClaseDeliverParser
    {
        #region Constructoras

        public ClaseDeliverPaack() : base(true, false, false, false, false, false)
        {
            Initialize();
        }

        /// <summary>
        /// Initialize runs after the base constructor, which receives the postal code, and the URL
        /// built there reads this.codPostal.
        /// </summary>
        public ClaseDeliverPaack(string nombre, string numSeguimiento,string codPostal) : base(nombre, numSeguimiento, codPostal,"codPostal")
        {
            Initialize();
        }

        #endregion Constructoras

        #region Metodos

        private void Initialize()
        {
            this.urlToNavigate = "https://mydeliveries.paack.app/tracking/order?tracking_number=" + this.numSeguimiento + "&postal_code="+this.codPostal;
            this.nombreProv = "Paack";
            this.pathImage = "ms-appx:///Assets/Icons/paack-icon.png";
            this.providerColorBackground = "#FF07263F";
            this.providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            // Rebuilt on each update from the current number and postal code.
            this.urlToNavigate = "https://mydeliveries.paack.app/tracking/order?tracking_number=" + this.numSeguimiento + "&postal_code=" + this.codPostal;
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
                // The first two letters of the app culture choose the language used by
                // TranslateEstado.
                string currentCulture = Packages_Tracker.App.currentCulture.Substring(0, 2);
                client.DefaultRequestHeaders.Add("Accept", "*/*");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                client.DefaultRequestHeaders.Add("Referer", "https://mydeliveries.paack.app/tracking?tracking_number=" + this.numSeguimiento + "&postal_code=" + this.codPostal);
                client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                // Adds the percent-encoded _data parameter to the tracking page URL; the reply is
                // deserialized as JSON below.
                var response = await client.GetAsync($"https://mydeliveries.paack.app/tracking/order?tracking_number={this.numSeguimiento}&postal_code={this.codPostal}&_data=routes%2Ftracking%2Forder");

                var parserString = await GetContent(response, false, "UTF-8", gzip: false);
                // Throwing here and at the null check below sends empty or unusable replies to the
                // catch. The catch sets error -1, and the previous states are kept because
                // CheckEstados is not reached.
                if (string.IsNullOrEmpty(parserString))
                { 
                    throw new Exception();
                }
                this.errorString = parserString;
                List<ClaseEstado> _estados = new List<ClaseEstado>();
                PackagePaack package = Newtonsoft.Json.JsonConvert.DeserializeObject<PackagePaack>(parserString);
                if (package == null || package.triggeredEventList == null)
                {
                    throw new Exception();
                }
                // Only the end of the expected delivery slot is used. It is parsed with Spanish
                // culture, and .DateTime keeps its clock time without converting the offset.
                // timeEstimated keeps its old value when any part is missing.
                if (package.orderTrackData != null && package.orderTrackData.expected_delivery_ts != null && !string.IsNullOrEmpty(package.orderTrackData.expected_delivery_ts.end))
                {
                    var estimatedDateTime = DateTimeOffset.Parse(package.orderTrackData.expected_delivery_ts.end, new CultureInfo("es"));
                    this.timeEstimated = estimatedDateTime.DateTime;
                }
                foreach (var estado in package.triggeredEventList)
                {
                    // Events with an empty label are skipped and produce no state.
                    if (!string.IsNullOrEmpty(estado.label))
                    {
                        // The timestamp is parsed with Spanish culture, and .DateTime drops the
                        // offset for both the state time and the coordinate lookup.
                        var fecha = DateTimeOffset.Parse(estado.timestamp, new CultureInfo("es"));
                        // An event without a location is stored with an empty place.
                        string lugar = this.AddNewStringToLocation(string.Empty, estado.location?.city);
                        lugar = this.AddNewStringToLocation(lugar, estado.location?.country);
                        // For example, label "inDelivery" with culture "fr" gives "En cours de
                        // livraison".
                        string nombreEstado = TranslateEstado(estado.label, currentCulture);
                        ClaseEstado _estado = new ClaseEstado(nombreEstado, fecha.DateTime, await GetCoordinatesFromLugar(fecha.DateTime, lugar));
                        _estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                        _estados.Add(_estado);//GENERACION DE LOS OBJETOS
                    }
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

        /// <summary>
        /// Maps Paack's event labels to display text. "es" and "fr" have their own tables, and
        /// every other culture uses the English one. For example, "driverAssigned" becomes "Driver
        /// assigned" for "de". A label missing from the chosen table falls out of the switch and is
        /// returned unchanged.
        /// </summary>
        public string TranslateEstado(string estado,string currentCulture)
        {
            switch (currentCulture)
            {
                case "es":
                    switch (estado)
                    {
                        case "manifested": return "Datos del pedido recibidos"; 
                        case "inProgress": return "En tránsito";
                        case "driverAssigned": return "Conductor asignado"; 
                        case "scannedAtOrigin": return "En el centro de distribución de Paack";
                        case "inDelivery": return "En reparto";
                        case "appointmentChangedToNextAvailableDay": return "Cambio de cita al siguiente día disponible";
                        case "delivered": return "Entregado";
                    } 
                    break;
                case "fr":
                    switch (estado)
                    {
                        case "manifested": return "Détails de la commande reçue"; 
                        case "inProgress": return "En cours de route";
                        case "driverAssigned": return "Conducteur assigné"; 
                        case "scannedAtOrigin": return "Au centre de distribution de Paack";
                        case "inDelivery": return "En cours de livraison";
                        case "appointmentChangedToNextAvailableDay": return "Rendez-vous reporté au jour suivant";
                        case "delivered": return "Livrée";
                    } 
                    break;
                default:
                    switch (estado)
                    {
                        case "manifested": return "Electronic data received"; 
                        case "inProgress": return "In transit";
                        case "driverAssigned": return "Driver assigned"; 
                        case "scannedAtOrigin": return "In Paack's distribution centre";
                        case "inDelivery": return "Out for delivery";
                        case "appointmentChangedToNextAvailableDay": return "Appointment changed to next available day";
                        case "delivered": return "Delivered";
                    } 
                    break;
            } 
            return estado;
        }

        public override bool IsEntregado()
        {
            // These are lower-case forms of the "delivered" label and of its Spanish and French
            // translations from TranslateEstado.
            return IsDelivered(new List<string>() { "delivered" ,"entregado", "livrée" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first stored state, or null when the list is empty or null.
            return estados?.FirstOrDefault();
        }
        #endregion Metodos
    }


    /// <summary>
    /// Shape of the JSON reply: the event list that Update loops over, and the order data carrying
    /// the expected delivery slot.
    /// </summary>
    public class PackagePaack
    {
        public List<PaackTriggeredEventList> triggeredEventList { get; set; }
        public PaackOrderTrackData orderTrackData { get; set; }
    }

    /// <summary>
    /// One event: label feeds TranslateEstado, timestamp gives the state time, and location gives
    /// the place.
    /// </summary>
    public class PaackTriggeredEventList
    {
        public string label { get; set; }
        public bool timeline { get; set; }
        public string timestamp { get; set; }
        public PaackLocation location { get; set; }
    }

    public class PaackLocation
    {
        public string city { get; set; }
        public string country { get; set; }
    }
    public class PaackOrderTrackData
    {
        public PaackDeliverySlot expected_delivery_ts { get; set; }

    }
    /// <summary>
    /// Expected delivery window; Update reads only end.
    /// </summary>
    public class PaackDeliverySlot
    {
        public string start { get; set; }
        public string end { get; set; }

    }
}
