/*
 * Tracks a parcel with two requests on one HttpClient. The first is a GET of the culture-specific
 * tracking page to read a verification token. The second is a GET to that site's JSON tracking API
 * with the tracking number, postal code and country code. The JSON is deserialized into the small
 * PackageMondialRelay classes, each event becomes a ClaseEstado without coordinates, and
 * CheckEstados receives the list. App.currentCulture selects one of six sites in Initialize,
 * ChangeDataURL and both request steps, so these four switches must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Packages_Tracker;
using static Android.Icu.Text.CaseMap;
using static Android.Provider.MediaStore;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverMondialRelay : ClaseDeliverParser
    {
        /// <summary>
        /// This constructor passes true as the first base flag where the other carrier classes pass
        /// false. The second constructor also takes a postal code, which is sent with the API
        /// request.
        /// </summary>
        public ClaseDeliverMondialRelay() : base(true, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverMondialRelay(string nombre, string numSeguimiento, string codPostal) : base(nombre, numSeguimiento, codPostal, "codPostal")
        {
            Initialize();
        }       

        private void Initialize()
        {
            // The culture match ignores case through ToLower, so "NL-be" picks the Belgian Dutch
            // page; any culture not listed falls to the default site.
            switch(App.currentCulture.ToLower())
            {
                case "es-es":
                    urlToNavigate = "https://www.inpost.es/seguimiento-del-envio/";
                    break;
                case "pt-pt":
                    urlToNavigate = "https://www.inpost.pt/seguimento-do-envio/";
                    break;
                case "fr-be":
                    urlToNavigate = "https://www.mondialrelay.be/fr-be/suivi-de-colis/";
                    break;
                case "nl-be":
                    urlToNavigate = "https://www.mondialrelay.be/nl-be/mijn-mondial-relay-pakje-opvolgen/";
                    break;
                case "nl-nl":
                    urlToNavigate = "https://www.mondialrelay.nl/mijn-mondial-relay-pakket-volgen/";
                    break;
                default:
                    urlToNavigate = "https://www.mondialrelay.fr/suivi-de-colis/";
                    break;
            }
            
            nombreProv = "Mondial Relay";
            pathImage = "ms-appx:///Assets/Icons/mondialrelay-icon.png";
            providerColorBackground = "#FFBB2A4B";
            providerColorForeground = "#FFFFFFFF"; 
        }

        public override void ChangeDataURL()
        {
            // Repeats the switch from Initialize; the URL holds no tracking number, so it changes
            // only when the app culture changes.
            switch (App.currentCulture.ToLower())
            {
                case "es-es":
                    urlToNavigate = "https://www.inpost.es/seguimiento-del-envio/";
                    break;
                case "pt-pt":
                    urlToNavigate = "https://www.inpost.pt/seguimento-do-envio/";
                    break;
                case "fr-be":
                    urlToNavigate = "https://www.mondialrelay.be/fr-be/suivi-de-colis/";
                    break;
                case "nl-be":
                    urlToNavigate = "https://www.mondialrelay.be/nl-be/mijn-mondial-relay-pakje-opvolgen/";
                    break;
                case "nl-nl":
                    urlToNavigate = "https://www.mondialrelay.nl/mijn-mondial-relay-pakket-volgen/";
                    break;
                default:
                    urlToNavigate = "https://www.mondialrelay.fr/suivi-de-colis/";
                    break;
            }
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                // Without a network the method returns at once with -2 and makes no request.
                error = -2;
                this.isUpdating = false;
                return;
            }

            try
            {
                error = 0;
                this.isUpdating = true;
                this.isUpdated = false;
                ChangeDataURL();

                // GET REQUEST FIRST TO OBTAIN AND TOKEN AND SET COOKIES
                HttpClientHandler handler = new HttpClientHandler
                {
                   AutomaticDecompression = DecompressionMethods.GZip
                };
                // Cookies set by the first response are held in the handler's cookie container,
                // which is on by default. They are sent again with the API call on the same
                // client.
                HttpClient client = new HttpClient(handler);                
                client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.7");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "document");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "navigate");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");

                // The culture is read once, so both requests use the same site even if
                // App.currentCulture changes during the awaits.
                string currentCulture = App.currentCulture;

                // FIRST REQUEST
                string firstRequestURL = string.Empty;
                // Each culture fetches its token from the same page as urlToNavigate, on the same
                // host as the API call. A culture outside the list uses the French site.
                switch (currentCulture.ToLower())
                {
                    case "es-es":
                        firstRequestURL = "https://www.inpost.es/seguimiento-del-envio/";
                        break;
                    case "pt-pt":
                        firstRequestURL = "https://www.inpost.pt/seguimento-do-envio/";
                        break;
                    case "fr-be":
                        firstRequestURL = "https://www.mondialrelay.be/fr-be/suivi-de-colis/";
                        break;
                    case "nl-be":
                        firstRequestURL = "https://www.mondialrelay.be/nl-be/mijn-mondial-relay-pakje-opvolgen/";
                        break;
                    case "nl-nl":
                        firstRequestURL = "https://www.mondialrelay.nl/mijn-mondial-relay-pakket-volgen/";
                        break;
                    default:
                        firstRequestURL = "https://www.mondialrelay.fr/suivi-de-colis/";
                        break;
                }
                HttpResponseMessage response = await client.GetAsync(firstRequestURL);               
                // The page is read as UTF-8 through GetContent; an empty page fails with -1 before
                // any token parsing.
                string resultado = await GetContent(response, false, "UTF-8");
                if(string.IsNullOrEmpty(resultado))
                {
                    this.isUpdating = false;
                    error = -1;
                    return;
                }

                // PROCESS RESULT AND GET TOKEN
                string token = resultado.Substring(resultado.IndexOf("\"tracking\" token"));
                // The value starts two characters past "=" (skipping "=" and the opening quote)
                // and ends at the next quote: for "tracking" token="abc" the result is abc. A
                // missing marker makes Substring(-1) throw, and the update ends in the catch.
                token = token.Substring(token.IndexOf("=") + 2);
                token = token.Substring(0, token.IndexOf("\""));
                // An empty token, meaning two adjacent quotes, stores the page in errorString and
                // fails with -1.
                if(string.IsNullOrEmpty(token))
                {
                    errorString = resultado;
                    this.isUpdating = false;
                    error = -1;
                    return;
                }

                // SECOND REQUEST
                client.DefaultRequestHeaders.Remove("Accept");
                // Default headers accumulate values on Add, so the page-navigation values are
                // removed before the API values are added; otherwise each header would carry both.
                client.DefaultRequestHeaders.Remove("Sec-Fetch-Dest");
                client.DefaultRequestHeaders.Remove("Sec-Fetch-Mode");
                client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
                client.DefaultRequestHeaders.Add("Referer", firstRequestURL);
                // The token read from the page is sent as a request header, with that page as
                // Referer; Sec-Fetch-Site keeps its earlier value.
                client.DefaultRequestHeaders.Add("RequestVerificationToken", token);
                
                string secondRequestURL = string.Empty;
                // Uses the same culture list as the first request; codePays is the site's country
                // code, and Belgian Dutch has its own value nlbe.
                switch (currentCulture.ToLower())
                {
                    case "es-es":
                        secondRequestURL = $"https://www.inpost.es/api/tracking?shipment={numSeguimiento}&postcode={codPostal}&brand=&codePays=es";
                        break;
                    case "pt-pt":
                        secondRequestURL = $"https://www.inpost.pt/api/tracking?shipment={numSeguimiento}&postcode={codPostal}&brand=&codePays=pt";
                        break;
                    case "fr-be":
                        secondRequestURL = $"https://www.mondialrelay.be/api/tracking?shipment={numSeguimiento}&postcode={codPostal}&brand=&codePays=be";
                        break;
                    case "nl-be":
                        secondRequestURL = $"https://www.mondialrelay.be/api/tracking?shipment={numSeguimiento}&postcode={codPostal}&brand=&codePays=nlbe";
                        break;
                    case "nl-nl":
                        secondRequestURL = $"https://www.mondialrelay.nl/api/tracking?shipment={numSeguimiento}&postcode={codPostal}&brand=&codePays=nl";
                        break;
                    default:
                        secondRequestURL = $"https://www.mondialrelay.fr/api/tracking?shipment={numSeguimiento}&postcode={codPostal}&brand=&codePays=fr";
                        break;
                }
                response = await client.GetAsync(secondRequestURL);

                // The body is again read through GetContent as UTF-8, this time with its flag set
                // to true; an empty body fails with -1.
                resultado = await GetContent(response, true, "UTF-8");
                if(string.IsNullOrEmpty(resultado))
                {
                    this.isUpdating = false;
                    error = -1;
                    return;
                }

                // PROCESS RESULT
                errorString = resultado;
                // errorString now holds the JSON, so an exception report includes the postal code
                // and the body that failed.
                List<ClaseEstado> _estados = new List<ClaseEstado>();

                DecodeFromUnicode(resultado);

                // Json.NET maps the Expedition, Evenements, Date and Libelle keys to the
                // properties below, matching names without regard to case by default; a body that
                // is not JSON throws inside the try.
                PackageMondialRelay? package = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageMondialRelay>(resultado);
                // A null result or a missing Expedition is turned into an exception, so it takes
                // the same -1 path as parse errors, with the body kept in errorString.
                if (package == null || package.Expedition == null)
                {
                    throw new Exception();
                }
                else
                {
                    // Events are added in the order the API lists them.
                    foreach (MondialRelayEvenements pasos in package.Expedition.Evenements)
                    {
                        DateTime fecha = new DateTime();
                        // Each event date is parsed with French culture rules; the Libelle text
                        // becomes the state, and no place lookup is made.
                        fecha = DateTimeOffset.Parse(pasos.Date, new CultureInfo("fr")).DateTime;

                        ClaseEstado nEstado = new ClaseEstado(pasos.Libelle, fecha);
                        nEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(nEstado);
                    }
                }

                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                // The report combines the exception, the postal code and the last response body.
                errorString = $"ex: {ex}{Environment.NewLine}Cod Postal: {codPostal}{Environment.NewLine}{errorString}";
                error = -1;
            }

            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is detected when IsDelivered matches any of these three keywords.
            return IsDelivered(new List<string>() { "livré", "entregado", "afgeleverd" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the last entry, or null when estados is null or empty.
            return estados?.LastOrDefault() ?? null;
        }
    }

    // To convert result
    public class PackageMondialRelay
    {
        /// <summary>
        /// Null when the JSON lacks this object, which Update treats as a failure.
        /// </summary>
        public MondialRelayExpedition? Expedition { get; set; }
    }    

    public class MondialRelayExpedition
    {
        /// <summary>
        /// The event list; each item becomes one ClaseEstado.
        /// </summary>
        public List<MondialRelayEvenements>? Evenements { get; set; }
    }

    public class MondialRelayEvenements
    {
        /// <summary>
        /// The date stays as text and is parsed with French culture in Update; Libelle is the event
        /// text used as the state.
        /// </summary>
        public string? Date { get; set; }
        public string? Libelle { get; set; }
    }  
}
