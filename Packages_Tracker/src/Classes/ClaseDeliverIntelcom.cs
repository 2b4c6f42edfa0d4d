/*
 * Fetches a parcel's tracking history as JSON from the carrier's endpoint and turns each event
 * into a ClaseEstado for the base tracker. Update checks the network, downloads the reply,
 * deserializes it into the PackageIntelCom tree and walks status_list. For each event, GetText
 * looks the numeric status up in an embedded label table, deserialized into IntelComJSONCode, to
 * get a short status and a long description in English or French. Each event also gets a local
 * time and a place built from its address, and the finished list goes to CheckEstados. The
 * base-class fields error, isUpdating and isUpdated report progress and outcome.
 */
using System;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Packages_Tracker;
using System.IO.Compression;
using Newtonsoft.Json;

namespace Classes
{
    /// <summary>
    /// Tracks one parcel with this carrier. It fills the provider fields that the base class uses
    /// for display and the web link, and supplies the update, delivery and current-state logic.
    /// </summary>
    [DataContract]
    public class ClaseDeliverIntelcom : ClaseDeliverParser
    {
        /// <summary>
        /// Both constructors end in Initialize, so the provider fields are set however the object
        /// is created.
        /// </summary>
        public ClaseDeliverIntelcom() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverIntelcom(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Sets the web tracking link and the provider name, icon and colours. If numSeguimiento is
        /// still null, string concatenation treats it as empty and the link ends at the query key.
        /// </summary>
        void Initialize()
        {
            // Substring(0, 2) keeps only the language part, so "fr-CA" becomes "fr".
            // App.currentCulture must be at least two characters long.
            var CurrentCulture = App.currentCulture.Substring(0, 2);
            if (CurrentCulture != "fr")
            {
                urlToNavigate = "https://intelcom.ca/en/track-your-package/?tracking-id=" + numSeguimiento;
            }
            else
            {
                urlToNavigate = "https://intelcom.ca/en/track-your-package/?tracking-id=" + numSeguimiento;
            }
            nombreProv = "Intelcom";
            pathImage = "ms-appx:///Assets/Icons/intelcom-icon.png";
            providerColorBackground = "#FFE7431E";
            providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Rebuilds the web link from the current numSeguimiento. Update calls this first, so the
        /// link follows any change to the tracking number.
        /// </summary>
        public override void ChangeDataURL()
        {
            var CurrentCulture = App.currentCulture.Substring(0, 2);
            if (CurrentCulture != "fr")
            {
                urlToNavigate = "https://intelcom.ca/en/track-your-package/?tracking-id=" + numSeguimiento;
            }
            else
            {
                urlToNavigate = "https://intelcom.ca/en/track-your-package/?tracking-id=" + numSeguimiento;
            }
        }

        /// <summary>
        /// On success, the events are passed to CheckEstados. Error codes: 0 after a finished
        /// request, -1 if anything throws, -2 with no network.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network connection no request is made, and isUpdating is not raised.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // The flags are reset before the request, so a later exception leaves error at
                    // -1 and isUpdated false.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();
                    // A new handler and client are built for each call. Automatic GZip
                    // decompression matches the "Accept-Encoding: gzip" header, so the body
                    // arrives as plain text. The headers make the request look like a browser XHR
                    // from the carrier's tracking page.
                    var aHandler = new System.Net.Http.HttpClientHandler();
                    aHandler.AutomaticDecompression = DecompressionMethods.GZip;
                    var client = new HttpClient(aHandler)
                    {
                        DefaultRequestHeaders = {
                        {"Accept", "application/json, text/javascript, */*; q=0.01" },
                        {"Accept-Encoding", "gzip" },
                        {"User-Agent", App.agent},
                        {"X-Requested-With", "XMLHttpRequest" },
                        {"Host", "intelcom.ca" },
                        {"Referer", "https://intelcom.ca/en/track-your-package/?tracking-id=" + numSeguimiento},
                        {"Connection", "Keep-Alive" },
                        }
                    };
                    // Any language other than French is mapped to "en", because GetText only tests
                    // for "en". For example, "es-ES" gives "es" and then "en", while "fr" stays
                    // "fr" and selects the French labels.
                    var CurrentCulture = App.currentCulture.Substring(0, 2);
                    if (CurrentCulture != "fr")
                    {
                        CurrentCulture = "en";
                    }
                    var response = await client.GetAsync("https://intelcom.ca/cfworker/tracking/" + numSeguimiento + "/");

                    // The response body is read through the base GetContent helper with UTF-8.
                    var allcontent = await GetContent(response, false, "UTF-8");

                    // An empty body skips parsing entirely: estados is left unchanged and error
                    // stays 0.
                    if (!String.IsNullOrEmpty(allcontent))
                    {
                        // This is a fixed table of the carrier's status codes. Each key is "i"
                        // plus the numeric code, and each value holds short and long labels in
                        // English and French. A long label may contain a {city} placeholder. The
                        // table is deserialized anew on every update.
                        string codigos = "{\"i108\":{\"label\":\"In transit\",\"short_label_fr\":\"En transit\",\"short_label_en\":\"In transit\",\"long_label_fr\":\"Le colis est en transit à {city}, d’autres renseignements seront bientôt disponibles. Bonne journée!\",\"long_label_en\":\"The package is in transit in {city}, more information will be available soon. Have a great day!\"},\"i0\":{\"label\":\"Data received\",\"short_label_fr\":\"Informations reçues de la part de l’expéditeur\",\"short_label_en\":\"Information submitted by shipper\",\"long_label_fr\":\"L’expéditeur nous a partagé les informations sur le colis, mais nous ne l’avons pas encore reçu à notre entrepôt.\",\"long_label_en\":\"The shipper has shared us the information on the package, but the package has yet to be received at our warehouse.\"},\"i10\":{\"label\":\"Shipment damaged and undeliverable\",\"short_label_fr\":\"Colis endommagé et non-livrable\",\"short_label_en\":\"Package damaged and undeliverable\",\"long_label_fr\":\"Nous sommes désolés pour cette situation. Veuillez contacter le marchand pour les prochaines étapes.\",\"long_label_en\":\"We are sorry for this situation, please contact the merchant for the next steps.\"},\"i105\":{\"label\":\"Parcel Received\",\"short_label_fr\":\"Colis reçu à l&#039;entrepôt de livraison\",\"short_label_en\":\"Package received at the delivering warehouse\",\"long_label_fr\":\"Le colis a été réceptionné à notre entrepôt de livraison. Le colis sera mis en livraison sous peu.\",\"long_label_en\":\"The package has been received at our delivering warehouse. The package will soon be out for delivery.\"},\"i151\":{\"label\":\"In transit (between stations)\",\"short_label_fr\":\"Colis en transit\",\"short_label_en\":\"Package in transit\",\"long_label_fr\":\"Le colis est actuellement en direction de notre centre de livraison local.\",\"long_label_en\":\"The package is currently in transit to the final sorting center.\"},\"i300\":{\"label\":\"Loaded\",\"short_label_fr\":\"Colis en livraison\",\"short_label_en\":\"Package out for delivery\",\"long_label_fr\":\"Le colis est en route pour livraison. Nous livrons de 8\u00A0h à 21\u00A0h, 7 jours sur 7.\",\"long_label_en\":\"The package is on its way! We deliver between 8 a.m. and 9\u00A0p.m., 7 days a week.\"},\"i590\":{\"label\":\"First delivery attempt / REASON\",\"short_label_fr\":\"Tentative de livraison\",\"short_label_en\":\"Delivery attempt\",\"long_label_fr\":\"Nous avons tenté de livrer votre colis. Le colis sera automatiquement remis en livraison le du prochain jour ouvrable.\",\"long_label_en\":\"We attempted to deliver your package. It will automatically be rescheduled for delivery on the next business day.\"},\"i592\":{\"label\":\"Second delivery attempt / REASON\",\"short_label_fr\":\"Tentative de livraison\",\"short_label_en\":\"Delivery attempt\",\"long_label_fr\":\"Nous avons tenté de livrer votre colis. Le colis sera automatiquement remis en livraison le du prochain jour ouvrable.\",\"long_label_en\":\"We attempted to deliver your package. It will automatically be rescheduled for delivery on the next business day.\"},\"i595\":{\"label\":\"Incorrect address\",\"short_label_fr\":\"Adresse de livraison non-trouvée\",\"short_label_en\":\"Delivery address not found\",\"long_label_fr\":\"Notre équipe locale traitera le colis sous peu pour régler la situation.\",\"long_label_en\":\"Our local team will soon process the package to correct the issue.\"},\"i596\":{\"label\":\"Customer refused delivery\",\"short_label_fr\":\"Livraison refusée par le client\",\"short_label_en\":\"Delivery refused by the customer\",\"long_label_fr\":\"Nous sommes désolés pour cette situation. Veuillez contacter le marchand pour les prochaines étapes.\",\"long_label_en\":\"We are sorry for this situation, please contact the merchant for the next steps.\"},\"i599\":{\"label\":\"À traiter // To intercept\",\"short_label_fr\":\"Colis en traitement suite à une demande du client\",\"short_label_en\":\"Special delivery arrangements requested by customer\",\"long_label_fr\":\"Nous avons reçu des informations de votre part concernant un arrangement spécial pour votre livraison. Votre colis sera traité sous peu.\",\"long_label_en\":\"We have received information on your behalf concerning special delivery instructions. Your package will be processed shortly.\"},\"i600\":{\"label\":\"Delivered - Signature\",\"short_label_fr\":\"Colis livré avec signature \",\"short_label_en\":\"Package delivered with signature \",\"long_label_fr\":\"Le colis a été livré avec signature. Si la signature reçue dans le courriel de livraison n’est pas la vôtre ni celle d’un membre de votre foyer, veuillez contacter le marchand pour de l&#039;assistance. \",\"long_label_en\":\"The package was delivered and signed for. If the signature received in the delivery confirmation email is not yours or that of a member of your household, please contact the merchant for assistance.\"},\"i601\":{\"label\":\"Delivered - No Signature\",\"short_label_fr\":\"Colis livré sans signature\",\"short_label_en\":\"Package delivered without signature \",\"long_label_fr\":\"Un colis peut être livré sans signature dans un endroit jugé sécuritaire par le livreur. Si la photo jointe dans le courriel de livraison ne vous est pas familière, veuillez contacter le marchand pour de l&#039;assistance.\",\"long_label_en\":\"A package can be delivered without a signature to a location deemed safe by the driver. If the picture attached to the delivery confirmation email looks unfamiliar, please contact the merchant for assistance.\"},\"i607\":{\"label\":\"Manipulation error\",\"short_label_fr\":\"Erreur de statut\",\"short_label_en\":\"Status error\",\"long_label_fr\":\"Le livreur a entré un statut en erreur. Le colis sera traité à l&#039;entrepôt puis remis en livraison sous peu.\",\"long_label_en\":\"The delivery associate entered a delivery status by mistake. The package will be processed at the warehouse and put back for delivery shortly.\"},\"i610\":{\"label\":\"Returned to warehouse \",\"short_label_fr\":\"Colis retourné à l’entrepôt\",\"short_label_en\":\"Package returned to warehouse\",\"long_label_fr\":\"Le colis est de retour à l’entrepôt et sera automatiquement remis en livraison le prochain jour ouvrable.\",\"long_label_en\":\"The shipment has been returned to the warehouse and, will automatically be rescheduled for delivery on the next business day.\"},\"i615\":{\"label\":\"Customer Service (CS)\",\"short_label_fr\":\"Colis en traitement\",\"short_label_en\":\"Package in processing\",\"long_label_fr\":\"Le colis est en traitement par notre équipe locale. Plus d&#039;informations seront disponibles sous peu.\",\"long_label_en\":\"The package is being processed by our local team. More information will be available shortly.\"},\"i650\":{\"label\":\"Available for pickup\",\"short_label_fr\":\"Colis disponible pour ramassage à l&#039;entrepôt\",\"short_label_en\":\"Package available for pickup at the warehouse\",\"long_label_fr\":\"Veuillez nous contacter si vous n&#039;avez pas reçu l&#039;adresse de ramassage par courriel.\",\"long_label_en\":\"Please contact us if you haven&#039;t already received the warehouse address to pick up the package.\"},\"i660\":{\"label\":\"Held by carrier\",\"short_label_fr\":\"Colis en traitement\",\"short_label_en\":\"Package in processing\",\"long_label_fr\":\"Le colis est en traitement par notre équipe locale. Plus d&#039;informations seront disponibles sous peu.\",\"long_label_en\":\"The package is being processed by our local team. More information will be available shortly.\"},\"i825\":{\"label\":\"To be returned to client\",\"short_label_fr\":\"Colis non-livrable à retourner au marchand\",\"short_label_en\":\"Undelivrable package to be returned to the merchant\",\"long_label_fr\":\"Le colis n&#039;a pu être livré et sera retourné à l’expéditeur. Veuillez contacter le marchand pour les prochaines étapes.\",\"long_label_en\":\"The package is undelivrable and will be returned to the sender. Please contact the merchant for the next steps.\"},\"i850\":{\"label\":\"Returned to client\",\"short_label_fr\":\"Colis non-livrable retourné au marchand\",\"short_label_en\":\"Undelivrable package returned to the merchant\",\"long_label_fr\":\"Le colis n&#039;a pu être livré et a été retourné à l’expéditeur. Veuillez contacter le marchand pour les prochaines étapes.\",\"long_label_en\":\"The package is undelivrable and has been returned to the sender. Please contact the merchant for the next steps.\"},\"i860\":{\"label\":\"Lost by carrier\",\"short_label_fr\":\"Colis perdu en transit\",\"short_label_en\":\"Package lost in transit\",\"long_label_fr\":\"Nous sommes désolés pour cette situation. Veuillez contacter le marchand pour les prochaines étapes.\",\"long_label_en\":\"We are sorry for this situation, please contact the merchant for the next steps.\"},\"i1000\":{\"label\":\"Cancelled\",\"short_label_fr\":\"Livraison annulée par le marchand\",\"short_label_en\":\"Delivery cancelled by the merchant\",\"long_label_fr\":\"Nous sommes désolés pour cette situation. Veuillez contacter le marchand pour les prochaines étapes.\",\"long_label_en\":\"We are sorry for this situation, please contact the merchant for the next steps.\"}}";
                        IntelComJSONCode JSONCode = JsonConvert.DeserializeObject<IntelComJSONCode>(codigos);
                        // The raw body is kept in errorString so that, if parsing throws, the
                        // catch block can report it after the exception text.
                        errorString = allcontent;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // If data, result or status_list is missing from the reply, the loop below
                        // throws and the update ends with error -1.
                        PackageIntelCom package = JsonConvert.DeserializeObject<PackageIntelCom>(allcontent);
                        foreach (IntelComStatusList state in package.data.result.status_list)
                        {
                            var lugar = "";
                            // The long label becomes the event's description (isStatus false), and
                            // the short label below becomes its status. An unlisted code gives an
                            // empty string for both.
                            var observacion = GetText(JSONCode, CurrentCulture, state.status, false);
                            // The timestamp arrives as a string. It must parse as a 64-bit
                            // integer, or Convert throws and the whole update fails.
                            var fecha = Converters.GetDateTimeFromTimeStamp(Convert.ToInt64(state.timestamp), true).ToLocalTime();
                            var status = GetText(JSONCode, CurrentCulture, state.status);

                            // Location is built only when the event carries an address. Otherwise
                            // lugar stays empty, and any {city} placeholder is left in the text as
                            // is.
                            if (state.package_location != null && state.package_location.address != null)
                            {
                                // Appends zip, city and country code to the street line, in that
                                // order, with the separators shown.
                                lugar = state.package_location.address.address_line1;
                                lugar = AddNewStringToLocation(lugar, state.package_location.address.zip, ", ");
                                lugar = AddNewStringToLocation(lugar, state.package_location.address.city, " ");
                                lugar = AddNewStringToLocation(lugar, state.package_location.address.country_code, ", ");
                                observacion = observacion.Replace("{city}", state.package_location.address.city);
                            }
                            // Coordinates are looked up for each event in turn, awaiting each
                            // lookup before the next event is processed.
                            ClaseEstado est = new ClaseEstado(status, fecha, await GetCoordinatesFromLugar(fecha, lugar)) { observacion = observacion };
                            est.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(est);
                        }
                        // The collected events are handed to the base class, together with whether
                        // the update was manual.
                        CheckEstados(_estados, manualUpdate);
                    }

                }
                catch (Exception ex)
                {
                    // The exception text comes first, followed by the raw response saved earlier,
                    // if there was one.
                    errorString = "ex: " + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2; //no hay conexion a Internet
            }
            // Every path reaches this line, because the catch block handles all exceptions, so
            // isUpdating never stays true after Update returns.
            isUpdating = false;
        }

        /// <summary>
        /// Passes the keyword "delivered" to the base IsDelivered check.
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" });
        }

        /// <summary>
        /// Returns the first entry of estados, or null when there are none yet.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                return estados.First();
            }
            return null;
        }

        /// <summary>
        /// Maps a numeric status code to text from the label table. The culture chooses English
        /// ("en") or French (anything else), and isStatus chooses the short label (true) or the
        /// long label (false). For example, code 300 with "en" and isStatus true returns
        /// i300.short_label_en. A code with no case, such as 200, returns string.Empty.
        /// </summary>
        private string GetText(IntelComJSONCode JSONCode, string currentCulture, int code, bool isStatus = true)
        {
            string text = string.Empty;
            switch (code)
            {
                case 0:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i0.short_label_en : JSONCode.i0.long_label_en : isStatus ? JSONCode.i0.short_label_fr : JSONCode.i0.long_label_fr;
                    break;
                case 10:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i10.short_label_en : JSONCode.i10.long_label_en : isStatus ? JSONCode.i10.short_label_fr : JSONCode.i10.long_label_fr;
                    break;
                case 105:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i105.short_label_en : JSONCode.i105.long_label_en : isStatus ? JSONCode.i105.short_label_fr : JSONCode.i105.long_label_fr;
                    break;
                case 108:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i108.short_label_en : JSONCode.i108.long_label_en : isStatus ? JSONCode.i108.short_label_fr : JSONCode.i108.long_label_fr;
                    break;
                case 151:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i151.short_label_en : JSONCode.i151.long_label_en : isStatus ? JSONCode.i151.short_label_fr : JSONCode.i151.long_label_fr;
                    break;
                case 300:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i300.short_label_en : JSONCode.i300.long_label_en : isStatus ? JSONCode.i300.short_label_fr : JSONCode.i300.long_label_fr;
                    break;
                case 590:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i590.short_label_en : JSONCode.i590.long_label_en : isStatus ? JSONCode.i590.short_label_fr : JSONCode.i590.long_label_fr;
                    break;
                case 592:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i592.short_label_en : JSONCode.i592.long_label_en : isStatus ? JSONCode.i592.short_label_fr : JSONCode.i592.long_label_fr;
                    break;
                case 595:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i595.short_label_en : JSONCode.i595.long_label_en : isStatus ? JSONCode.i595.short_label_fr : JSONCode.i595.long_label_fr;
                    break;
                case 596:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i596.short_label_en : JSONCode.i596.long_label_en : isStatus ? JSONCode.i596.short_label_fr : JSONCode.i596.long_label_fr;
                    break;
                case 599:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i599.short_label_en : JSONCode.i599.long_label_en : isStatus ? JSONCode.i599.short_label_fr : JSONCode.i599.long_label_fr;
                    break;
                case 600:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i600.short_label_en : JSONCode.i600.long_label_en : isStatus ? JSONCode.i600.short_label_fr : JSONCode.i600.long_label_fr;
                    break;
                case 601:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i601.short_label_en : JSONCode.i601.long_label_en : isStatus ? JSONCode.i601.short_label_fr : JSONCode.i601.long_label_fr;
                    break;
                case 607:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i607.short_label_en : JSONCode.i607.long_label_en : isStatus ? JSONCode.i607.short_label_fr : JSONCode.i607.long_label_fr;
                    break;
                case 610:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i610.short_label_en : JSONCode.i610.long_label_en : isStatus ? JSONCode.i610.short_label_fr : JSONCode.i610.long_label_fr;
                    break;
                case 615:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i615.short_label_en : JSONCode.i615.long_label_en : isStatus ? JSONCode.i615.short_label_fr : JSONCode.i615.long_label_fr;
                    break;
                case 650:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i650.short_label_en : JSONCode.i650.long_label_en : isStatus ? JSONCode.i650.short_label_fr : JSONCode.i650.long_label_fr;
                    break;
                case 660:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i660.short_label_en : JSONCode.i660.long_label_en : isStatus ? JSONCode.i660.short_label_fr : JSONCode.i660.long_label_fr;
                    break;
                case 825:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i825.short_label_en : JSONCode.i825.long_label_en : isStatus ? JSONCode.i825.short_label_fr : JSONCode.i825.long_label_fr;
                    break;
                case 850:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i850.short_label_en : JSONCode.i850.long_label_en : isStatus ? JSONCode.i850.short_label_fr : JSONCode.i850.long_label_fr;
                    break;
                case 860:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i860.short_label_en : JSONCode.i860.long_label_en : isStatus ? JSONCode.i860.short_label_fr : JSONCode.i860.long_label_fr;
                    break;
                case 1000:
                    text = currentCulture == "en" ? isStatus ? JSONCode.i1000.short_label_en : JSONCode.i1000.long_label_en : isStatus ? JSONCode.i1000.short_label_fr : JSONCode.i1000.long_label_fr;
                    break;
            }
            return text;
        }
    }

    /// <summary>
    /// Root of the JSON tracking reply. Update reads data.result.status_list from it.
    /// </summary>
    public class PackageIntelCom
    {
        public IntelComData data { get; set; }
    }

    public class IntelComData
    {
        public IntelComResult result { get; set; }
    }

    public class IntelComResult
    {
        /// <summary>
        /// Overall progress of the parcel, kept as a string.
        /// </summary>
        public IntelComLastStatus last_status { get; set; }
        /// <summary>
        /// Tracking events in the order the reply lists them. Each one becomes a ClaseEstado.
        /// </summary>
        public List<IntelComStatusList> status_list { get; set; }
    }

    public class IntelComLastStatus
    {
        public string progress { get; set; }
    }

    public class IntelComStatusList
    {
        /// <summary>
        /// Numeric status code that GetText looks up, for example 600.
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// Time of the event as a string of an integer timestamp. Update converts it with
        /// Convert.ToInt64.
        /// </summary>
        public string timestamp { get; set; }
        public IntelComPackageLocation package_location { get; set; }
    }

    /// <summary>
    /// Optional location of an event. Update checks both this object and its address for null
    /// before use.
    /// </summary>
    public class IntelComPackageLocation
    {
        public IntelComAddress address { get; set; }
    }

    public class IntelComAddress
    {
        public string zip { get; set; }
        public string country_code { get; set; }
        public string address_line1 { get; set; }
        public string city { get; set; }
        public string state_province { get; set; }
    }

    /// <summary>
    /// Target of the embedded label table. Each property name matches a key such as "i600", so
    /// deserialization fills it by name.
    /// </summary>
    public class IntelComJSONCode
    {
        public IntelComJSONCodeInt i0 { get; set; }
        public IntelComJSONCodeInt i10 { get; set; }
        public IntelComJSONCodeInt i105 { get; set; }
        public IntelComJSONCodeInt i108 { get; set; }
        public IntelComJSONCodeInt i151 { get; set; }
        public IntelComJSONCodeInt i300 { get; set; }
        public IntelComJSONCodeInt i590 { get; set; }
        public IntelComJSONCodeInt i592 { get; set; }
        public IntelComJSONCodeInt i595 { get; set; }
        public IntelComJSONCodeInt i596 { get; set; }
        public IntelComJSONCodeInt i599 { get; set; }
        public IntelComJSONCodeInt i600 { get; set; }
        public IntelComJSONCodeInt i601 { get; set; }
        public IntelComJSONCodeInt i607 { get; set; }
        public IntelComJSONCodeInt i610 { get; set; }
        public IntelComJSONCodeInt i615 { get; set; }
        public IntelComJSONCodeInt i650 { get; set; }
        public IntelComJSONCodeInt i660 { get; set; }
        public IntelComJSONCodeInt i825 { get; set; }
        public IntelComJSONCodeInt i850 { get; set; }
        public IntelComJSONCodeInt i860 { get; set; }
        public IntelComJSONCodeInt i1000 { get; set; }
    }

    /// <summary>
    /// Labels for one status code. GetText reads the four short and long labels; label is the
    /// table's own name for the code.
    /// </summary>
    public class IntelComJSONCodeInt
    {
        public string label { get; set; }
        public string short_label_fr { get; set; }
        public string short_label_en { get; set; }
        public string long_label_fr { get; set; }
        public string long_label_en { get; set; }
    }
}
