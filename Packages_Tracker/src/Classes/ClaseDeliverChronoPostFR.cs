/*
 * Tracks Chronopost shipments through two sources: a La Poste JSON tracking API and, as a
 * fallback, a Chronopost SOAP tracking service. Update first narrows the app culture to a
 * supported language. It then goes straight to CallChronoPostFRWebsite when
 * selectedExternalWebSite is already set; otherwise it queries the API. It switches to the SOAP
 * call when the API answers with a non-OK status or reports an event dated in the future. Both
 * paths build ClaseEstado lists and pass them to CheckEstados, and GetClaseEstadoActual reads the
 * first or last stored status depending on which source is selected. The XML classes at the end
 * map the SOAP event list for XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.Serialization;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverChronoPostFR : ClaseDeliverParser
    {
        public ClaseDeliverChronoPostFR()
        : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverChronoPostFR(string nombre, string numSeguimiento)
        : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        private void Initialize()
        {
            // Builds the browser page address, using the first two letters of the app culture as
            // the page language.
            string cultura = App.currentCulture.Substring(0, 2);
            urlToNavigate = $"http://www.chronopost.fr/fr/chrono_suivi_search?listeNumerosLT={numSeguimiento}&lang={cultura}&op=&form_build_id=form-vUXlf5Ho5VjjUGBIxbMeBheMikhKfXRdeB8J-BA3UfM&form_id=chrono_suivi_colis_block_form";
            nombreProv = "Chronopost";
            pathImage = "ms-appx:///Assets/Icons/chronopost-icon.png";
            providerColorBackground = "#FF579ADB";
            providerColorForeground = "#FFFFFFFF";
        }
        public override void ChangeDataURL()
        {
            string cultura = App.currentCulture.Substring(0, 2);
            urlToNavigate = $"http://www.chronopost.fr/fr/chrono_suivi_search?listeNumerosLT={numSeguimiento}&lang={cultura}&op=&form_build_id=form-vUXlf5Ho5VjjUGBIxbMeBheMikhKfXRdeB8J-BA3UfM&form_id=chrono_suivi_colis_block_form";
        }
        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    isUpdating = true;
                    error = 0;
                    isUpdated = false;
                    ChangeDataURL();

                    // cult is the two-letter code used in the SOAP request, and culture is the
                    // underscore form used by the API, e.g. 'fr-FR' gives 'fr' and 'fr_FR'.
                    string cult = App.currentCulture.Substring(0, 2);
                    string culture = App.currentCulture.Replace("-", "_");

                    var handler = new HttpClientHandler() { AutomaticDecompression = System.Net.DecompressionMethods.GZip };

                    HttpClient client = new HttpClient(handler);

                    // Languages other than fr, es, de, nl and it fall back to English. For
                    // example, 'en-GB' and 'ja-JP' both become 'en' and 'en_US'.
                    switch (cult)
                    {
                        case "fr":
                        case "es":
                        case "de":
                        case "nl":
                        case "it":
                            break;
                        default:
                            cult = "en";
                            culture = "en_US";
                            break;
                    }

                    // Once selectedExternalWebSite is non-empty, the API is not tried. This early
                    // return comes before the line that clears the field, so Update keeps using
                    // the SOAP path on later calls while it stays set.
                    if (!string.IsNullOrEmpty(selectedExternalWebSite))
                    {
                        await CallChronoPostFRWebsite(manualUpdate, client, handler, cult);
                        isUpdating = false;
                        return;
                    }

                    // These headers are set on this first client only; the SOAP path creates its
                    // own client without them.
                    client.DefaultRequestHeaders.Add("Accept", "application/json");
                    client.DefaultRequestHeaders.Add("X-Okapi-Key", "YOUR_LAPOSTE_OKAPI_KEY");

                    HttpResponseMessage response = await client.GetAsync("https://api.laposte.fr/suivi/v2/idships/" + numSeguimiento + "?lang=" + culture);
                    // Any status other than 200 selects the SOAP source and hands the update over
                    // to it.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        selectedExternalWebSite = "XML";
                        await CallChronoPostFRWebsite(manualUpdate, client, handler, cult);
                        isUpdating = false;
                        return;
                    }
                    // A 200 answer clears the selection, so GetClaseEstadoActual reads from the
                    // front of the list unless an event below sets it again.
                    selectedExternalWebSite = string.Empty;

                    string stringResult = await GetContent(response, true, "ISO-8859-1");


                    // An empty body throws into the catch, which sets error to -1.
                    if (string.IsNullOrEmpty(stringResult)) { throw new Exception(); }
                    errorString = stringResult;
                    List<ClaseEstado> _estados = new List<ClaseEstado>();


                    // Every occurrence of the text 'event' is rewritten to 'events', so the API's
                    // 'event' key binds to the shipment's events list.
                    stringResult = stringResult.Replace("event", "events");
                    PackageLaPoste estadosActualizados = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageLaPoste>(stringResult);
                    if (estadosActualizados == null || estadosActualizados.shipment == null) { throw new Exception(); }
                    // The estimated delivery date, when present, is parsed with French culture
                    // into timeEstimated.
                    if (!string.IsNullOrEmpty(estadosActualizados.shipment.deliveryDate))
                    {
                        var dateOffset = DateTimeOffset.Parse(estadosActualizados.shipment.deliveryDate, new System.Globalization.CultureInfo("fr"));
                        timeEstimated = dateOffset.DateTime;
                    }

                    foreach (LaPosteEvent estado in estadosActualizados.shipment.events)
                    {
                        DateTime fecha = new DateTime { };
                        fecha = DateTimeOffset.Parse(estado.date, new System.Globalization.CultureInfo("fr")).DateTime;
                        // A date later than the device clock drops the API result, including any
                        // statuses already collected, and the SOAP source is used instead.
                        if (fecha > DateTime.Now)
                        {
                            selectedExternalWebSite = "XML";
                            await CallChronoPostFRWebsite(manualUpdate, client, handler, cult);
                            isUpdating = false;
                            return;
                        }
                        ClaseEstado _estado = new ClaseEstado(estado.label, fecha);
                        _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(_estado);
                    }

                    CheckEstados(_estados, manualUpdate);
                }
                catch (Exception ex) { errorString = $"ex: {ex}{System.Environment.NewLine}{errorString}"; error = -1; }
            }
            else { error = -2; }
            isUpdating = false;
        }
        /// <summary>
        /// Posts a SOAP envelope asking trackSkybillV2 for numSeguimiento in the given language. It
        /// then cuts the listEventInfoComp element out of the reply and deserializes its events.
        /// Errors are not caught here; when called from Update they reach its catch and set error
        /// to -1. The return value is always false.
        /// </summary>
        public async Task<bool> CallChronoPostFRWebsite(bool manualUpdate, HttpClient client, HttpClientHandler handler, string cult)
        {
            // The client passed in is replaced by a new one on the same handler, so headers from
            // the API call are not carried over.
            client = new HttpClient(handler);

            client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
            client.DefaultRequestHeaders.Add("User-Agent", App.agent);
            client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

            StringContent content = new StringContent("<s11:Envelope xmlns:s11='http://schemas.xmlsoap.org/soap/envelope/'><s11:Body><ns1:trackSkybillV2 xmlns:ns1='https://cxf.tracking.soap.chronopost.fr/'><language>" + cult + "</language><skybillNumber>" + numSeguimiento + "</skybillNumber></ns1:trackSkybillV2></s11:Body></s11:Envelope>", Encoding.UTF8, "application/soap+xml");
            HttpResponseMessage response = await client.PostAsync("https://www.chronopost.fr/tracking-cxf/TrackingServiceWS", content);
            string stringResult = await GetContent(response, true, "ISO-8859-1");

            if (string.IsNullOrEmpty(stringResult)) { throw new Exception(); }
            List<ClaseEstado> _estados = new List<ClaseEstado>();
            errorString = stringResult;
            int estadoIndexEvents;
            estadoIndexEvents = stringResult.IndexOf("<listEventInfoComp>");
            // The slice runs from the opening tag through the closing tag, whose length is 20
            // characters, so XmlSerializer receives a complete root element. If either tag is
            // missing, the -1 index makes Substring throw.
            string statusString = stringResult.Substring(estadoIndexEvents, (stringResult.IndexOf("</listEventInfoComp>") + 20) - estadoIndexEvents); //Estados

            ChronoPostXML result = new ChronoPostXML();
            var serializer = new XmlSerializer(typeof(ChronoPostXML));
            using (TextReader reader = new StringReader(statusString))
            {
                result = (ChronoPostXML)serializer.Deserialize(reader);
            }

            foreach (ChronoPostEvents estado in result.events)
            {
                var fechaParse = DateTimeOffset.Parse(estado.eventDate, new System.Globalization.CultureInfo("fr"));
                DateTime fecha = fechaParse.DateTime;
                ClaseEstado _estado = new ClaseEstado(estado.eventLabel, fecha, await GetCoordinatesFromLugar(fecha, estado.officeLabel));
                // The observation is 'name - value', or just the value when the name is empty,
                // e.g. name 'A' and value 'B' give 'A - B'. When the element is absent, the
                // constructor's empty instance remains and the text ends up empty.
                if (estado.infoCompList != null)
                {
                    _estado.observacion = estado.infoCompList.name + (!String.IsNullOrEmpty(estado.infoCompList.name) ? " - " : "") + estado.infoCompList.value;
                }
                _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                _estados.Add(_estado);
            }

            CheckEstados(_estados, manualUpdate);
            return false;
        }
        public override ClaseEstado GetClaseEstadoActual()
        {
            // The SOAP path is read from the end of the list and the API path from the front; both
            // return null for an empty or null list.
            if (!string.IsNullOrEmpty(selectedExternalWebSite)) { return estados?.LastOrDefault(); }
            else { return estados?.FirstOrDefault(); }
        }
        public override bool IsEntregado()
        {
            // The delivery keywords cover English, French and Spanish labels.
            return IsDelivered(new List<string> { "delivered", "livraison effectuée", "expedicion entregada" }, null);
        }
    }
    /// <summary>
    /// Root of the sliced XML. Each repeated events element directly under it becomes one list
    /// item, and the constructor keeps the list non-null when there are none.
    /// </summary>
    [XmlRoot("listEventInfoComp")]
    public class ChronoPostXML
    {
        [XmlElement("events")]
        public List<ChronoPostEvents> events { get; set; }
        public ChronoPostXML()
        {
            events = new List<ChronoPostEvents>();
        }
    }
    public class ChronoPostEvents
    {
        [XmlElement("code")]
        public string code { get; set; }
        [XmlElement("eventDate")]
        public string eventDate { get; set; }
        [XmlElement("eventLabel")]
        public string eventLabel { get; set; }
        [XmlElement("officeLabel")]
        public string officeLabel { get; set; }
        [XmlElement("infoCompList")]
        public ChronoPostInfoCompList infoCompList { get; set; }
        /// <summary>
        /// infoCompList starts as an empty instance and is replaced only when the element appears
        /// in the XML.
        /// </summary>
        public ChronoPostEvents()
        {
            infoCompList = new ChronoPostInfoCompList();
        }
    }
    public class ChronoPostInfoCompList
    {
        [XmlElement("name")]
        public string name { get; set; }
        [XmlElement("value")]
        public string value { get; set; }
    }
}
