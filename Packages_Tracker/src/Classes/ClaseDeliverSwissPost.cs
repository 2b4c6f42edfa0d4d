/*
 * Tracks Swiss Post parcels through a fixed chain of JSON calls that share one HttpClient and one
 * cookie container. The chain fetches the user, which yields a CSRF token and a user id, then
 * posts the tracking number to get a search hash. It then lists the shipments for that hash,
 * fetches the first shipment's details, and fetches the German text messages used to turn event
 * codes into readable text. Each event becomes a ClaseEstado that carries a geocoded location, and
 * the list goes to CheckEstados. The delivered flag comes from the shipment's globalStatus kept in
 * auxBool, not from event texts. A failure sets error -1 and no network sets -2.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Android.Accounts;
using Android.Speech;
using Android.Webkit;
using Newtonsoft.Json;
using Packages_Tracker;
using Plugin.InAppBilling;
using static System.Net.WebRequestMethods;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using File = Java.IO.File;



namespace Classes
{
    [DataContract]
    public class ClaseDeliverSwissPost : ClaseDeliverParser
    {

        /// <summary>
        /// Both constructors run Initialize, so the tracking URL and the provider branding are set
        /// however the object is created.
        /// </summary>
        public ClaseDeliverSwissPost() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverSwissPost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        private void Initialize()
        {
            // Takes the two-letter language prefix of the app culture, for example "de-CH" gives
            // "de"; App.currentCulture needs at least two characters.
            string language = App.currentCulture.Substring(0, 2);
            urlToNavigate = $"https://service.post.ch/EasyTrack/submitParcelData.do?formattedParcelCodes={numSeguimiento}&from_directentry=True&directSearch=false&p_language={language}&VTI-GROUP=1&lang={language}&service=ttb";
            nombreProv = "Swiss Post";
            pathImage = "ms-appx:///Assets/Icons/swisspost-icon.png";
            providerColorBackground = "#FFFFD401";
            providerColorForeground = "#FF323236";
        }
        /// <summary>
        /// Rebuilds the same URL as Initialize, so it follows the current tracking number and
        /// culture.
        /// </summary>
        public override void ChangeDataURL()
        {
            string language = App.currentCulture.Substring(0, 2);
            urlToNavigate = $"https://service.post.ch/EasyTrack/submitParcelData.do?formattedParcelCodes={numSeguimiento}&from_directentry=True&directSearch=false&p_language={language}&VTI-GROUP=1&lang={language}&service=ttb";

        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network the method returns at once with error -2 and leaves the stored
            // states untouched.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())  // not network
            {
                error = -2;
                isUpdating = false;
                return;
            }

            try
            {
                isUpdating = true;
                error = 0;
                isUpdated = false;
                ChangeDataURL();
                var language = App.currentCulture.Substring(0, 2);
                if (language != "de" && language != "fr" && language != "it") language = "en";


                //GET user
                var cookieContainer = new CookieContainer();
                var handler = new HttpClientHandler()
                {
                    AutomaticDecompression = DecompressionMethods.GZip,
                    CookieContainer = cookieContainer
                };
                var client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                client.DefaultRequestHeaders.Add("Referer", "https://service.post.ch/");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");
                client.DefaultRequestHeaders.Add("Host", "service.post.ch");


                var responseUser = await client.GetAsync("https://service.post.ch/ekp-web/api/user");
                var responseUserString = await GetContent(responseUser);
                // Reads the CSRF token from the user response headers, matching the header name
                // case-insensitively; when the header is absent the token becomes an empty string.
                string xCsrfToken = responseUser.Headers
                    .FirstOrDefault(p => p.Key.ToLower() == "x-csrf-token").Value
                    ?.FirstOrDefault() ?? string.Empty;

                // Check for empty or null response early
                if (string.IsNullOrEmpty(responseUserString))
                {
                    // Every empty or incomplete step throws a bare exception, so the catch below
                    // turns it into error -1.
                    throw new Exception();
                }

                var userJSON = JsonConvert.DeserializeObject<SwissPostUserResponse>(responseUserString);

                // Check if userJSON is null or doesn't have the required information
                if (userJSON == null || string.IsNullOrEmpty(userJSON.userIdentifier))
                {
                    throw new Exception();
                }


                // The token is added only for the history POST and removed before the later GET
                // requests.
                client.DefaultRequestHeaders.Add("x-csrf-token", xCsrfToken);

                // The request body is {"searchQuery":"<tracking number>"}.
                var content = new StringContent("{\"searchQuery\":\"" + numSeguimiento + "\"}", Encoding.UTF8, "application/json");
                // Square brackets in the user id are percent-encoded for the query string, for
                // example "[abc]" becomes "%5Babc%5D".
                var response = await client.PostAsync("https://service.post.ch/ekp-web/api/history?userId=" + userJSON.userIdentifier.Replace("[", "%5B").Replace("]", "%5D"), content);
                var responseString = await GetContent(response);

                if (string.IsNullOrEmpty(responseString))
                {
                    throw new Exception();
                }
                var hashResponse = JsonConvert.DeserializeObject<SwissPostHashResponse>(responseString);
                // Check if hashResponse is null or doesn't have the required information
                if (hashResponse == null || string.IsNullOrEmpty(hashResponse.hash))
                {
                    throw new Exception();
                }

                client.DefaultRequestHeaders.Remove("x-csrf-token");


                // Lists the shipments found for the search hash; only the identity of the first
                // one is used for the detail request.
                var responseIdentityParcel = await client.GetAsync("https://service.post.ch/ekp-web/api/history/not-included/" + hashResponse.hash + "?userId=" + userJSON.userIdentifier.Replace("[", "%5B").Replace("]", "%5D"));
                var responseIdentityParcelString = await GetContent(responseIdentityParcel);

                if (string.IsNullOrEmpty(responseIdentityParcelString))
                {
                    throw new Exception();
                }
                var packages = JsonConvert.DeserializeObject<List<PackageSwissPost>>(responseIdentityParcelString);
                // Check if packages is null or doesn't have the required information
                if (packages == null || packages.Count == 0 || string.IsNullOrEmpty(packages.First().identity))
                {
                    throw new Exception();
                }

                var response2 = await client.GetAsync("https://service.post.ch/ekp-web/api/shipment/id/" + packages.First().identity);
                var response2String = await GetContent(response2);

                if (string.IsNullOrEmpty(response2String))
                {
                    throw new Exception();
                }
                // The raw detail JSON is kept in errorString, so a later failure reports the
                // exception above the response that caused it.
                errorString = response2String;
                List<ClaseEstado> _estados = new List<ClaseEstado>();
                var packageDetail = JsonConvert.DeserializeObject<PackageSwissPost>(response2String);
                // Check if packageDetail is null or doesn't have the required information
                if (packageDetail == null || packageDetail.events == null)
                {
                    throw new Exception();
                }

                // The estimated delivery date is parsed with German culture; if parsing fails, the
                // exception is ignored and timeEstimated keeps its earlier value.
                if (!string.IsNullOrEmpty(packageDetail.calculatedDeliveryDate))
                {
                    try
                    {
                        DateTimeOffset dateOffset = DateTimeOffset.Parse(packageDetail.calculatedDeliveryDate, new CultureInfo("de"));
                        timeEstimated = dateOffset.DateTime;
                    }
                    catch { }
                }
                // Delivery is decided here by an exact match of globalStatus with "DELIVERED", and
                // IsEntregado returns this flag.
                auxBool = packageDetail.globalStatus == "DELIVERED";

                // The text messages are always fetched in German, whatever the app language. If
                // the body is empty, GetStatus returns the raw event code.
                var responseMessages = await client.GetAsync("https://service.post.ch/ekp-web/core/rest/translations/de/shipment-text-messages");
                var responseMessagesString = await GetContent(responseMessages);

                foreach (var evento in packageDetail.events)
                {
                    // Unlike the delivery date, a timestamp that can't be parsed aborts the whole
                    // update with error -1.
                    DateTimeOffset dateOffset = DateTimeOffset.Parse(evento.timestamp, new CultureInfo("de"));
                    DateTime fecha = dateOffset.DateTime;

                    var localidad = evento.city;
                    // The location starts as the city; the zip is appended with ", " before it,
                    // and then the country with " (" before it and ")" after it.
                    localidad = AddNewStringToLocation(localidad, evento.zip, ", ", "");
                    localidad = AddNewStringToLocation(localidad, evento.country, " (", ")");

                    var temp = GetStatus(evento.eventCode, responseMessagesString);

                    ClaseEstado clase;
                    DateTime ds = fecha;
                    // Geocoding is awaited once per event, one after another.
                    ClaseLocation cl = await GetCoordinatesFromLugar(fecha, localidad);

                    clase = new ClaseEstado(temp, fecha, cl);
                    clase.AddCaracteristics(nombreProv, pathImage, providerColorBackground,
                        providerColorForeground, numSeguimiento);
                    _estados.Add(clase);
                }
                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception e)
            {
                // The exception text goes in front of whatever errorString already held, often the
                // raw detail JSON.
                errorString = "ex: " + e + Environment.NewLine + errorString;
                error = -1;
            }

            // Reached after success and after a caught failure, so isUpdating is always cleared at
            // the end.
            isUpdating = false;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The current state is the one with the latest fecha, whatever the list order.
            if (estados == null) return null;
            else return estados.OrderByDescending(p => p.fecha).FirstOrDefault();
        }

        public override bool IsEntregado()
        {
            return auxBool;
        }

        public List<ClaseLocation> GetLocations()
        {
            return GetLocations(false);
        }
        /// <summary>
        /// Maps an event code to its text. A code found anywhere in the JSON is read as a top-level
        /// key, which gives the raw code when it only appears nested. Otherwise it tries the wildcard key
        /// under "shipment-text--". Example: "A.B.C.D" gives "A.*.*.D.*". A code without a dot
        /// throws.
        /// </summary>
        public string GetStatus(string status, string messagesJSON)
        {
            if (string.IsNullOrEmpty(messagesJSON) || string.IsNullOrEmpty(status)) return status;

            if (messagesJSON.Contains(status))
            {
                return (string)Newtonsoft.Json.Linq.JObject.Parse(messagesJSON)[status] ?? status;
            }
            else
            {
                string mainCode = status.Substring(0, status.IndexOf("."));
                string eventCode = status.Substring(status.LastIndexOf(".") + ".".Length);
                string codeToTry = $"{mainCode}.*.*.{eventCode}.*";
                return (string)Newtonsoft.Json.Linq.JObject.Parse(messagesJSON)["shipment-text--"][codeToTry] ?? status;
            }
        }
    }
    /// <summary>
    /// Used for two responses: the shipment list, where only identity is read, and the shipment
    /// detail, which supplies events, calculatedDeliveryDate and globalStatus.
    /// </summary>
    public class PackageSwissPost
    {
        public List<SwissPostEvents> events { get; set; }
        public string calculatedDeliveryDate { get; set; }
        public string globalStatus { get; set; }
        public string identity { get; set; }
    }
    public class SwissPostEvents
    {
        public string timestamp { get; set; }
        public string zip { get; set; }
        public string country { get; set; }
        public string city { get; set; }
        public string eventCode { get; set; }
    }

    /// <summary>
    /// Only userIdentifier is read from the user response; it is sent as the userId query value.
    /// </summary>
    public class SwissPostUserResponse
    {
        public string userIdentifier { get; set; }
    }
    public class SwissPostHashResponse
    {
        public string hash { get; set; }
    }
}
