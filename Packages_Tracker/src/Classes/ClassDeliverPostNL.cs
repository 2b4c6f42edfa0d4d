/*
 * Fetches one parcel's tracking history from two different endpoints, chosen by the shape of the
 * tracking number. Numbers like AB123456789NL go to an international API that needs a bearer
 * token. All other numbers go to a domestic API keyed by number, country and, for listed
 * countries, postal code. The international token and its expiry are cached as JSON in auxString
 * and reused until they lapse. Both paths build ClaseEstado lists for CheckEstados, and the same
 * regex later decides how the current state and the delivered flag are read.
 */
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
using Microsoft.Maui.ApplicationModel;
using Newtonsoft.Json;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverPostNL : ClaseDeliverParser
    {
        public ClaseDeliverPostNL() : base(false, false, true, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverPostNL(string nombre, string numSeguimiento, string codeCountry, bool needCodPostal, string codPostal = "") : base(nombre, numSeguimiento, codeCountry, needCodPostal, codPostal)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The page path is number-country, plus -postalcode when IsNeededCodePostalForCountry
            // accepts the country: number 3SABC, country NL and code 1234AB give
            // .../3SABC-NL-1234AB, while country IE gives .../3SABC-IE.
            urlToNavigate = $"https://jouw.postnl.nl/track-and-trace/{numSeguimiento}-{codeCountry}{((IsNeededCodePostalForCountry(codeCountry)) ? "-" + codPostal : "")}";
            nombreProv = "PostNL";
            pathImage = "ms-appx:///Assets/Icons/postnl-icon.png";
            providerColorBackground = "#FFF6891F";
            providerColorForeground = "#FF17469E";
        }

        /// <summary>
        /// Rebuilds the URL from the current fields; CallPostNLInternational later replaces it with
        /// the international page for matching numbers.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = $"https://jouw.postnl.nl/track-and-trace/{numSeguimiento}-{codeCountry}{((IsNeededCodePostalForCountry(codeCountry)) ? "-" + codPostal : "")}";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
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

                // The pattern is two capital letters, nine digits, then NL. AB123456789NL matches,
                // while AB12345678NL (eight digits) goes to the domestic path.
                // GetClaseEstadoActual and IsEntregado repeat this pattern, so all three copies
                // must stay the same.
                Regex regexInternacional = new Regex(@"^[A-Z]{2}[0-9]{9}NL$");
                if (regexInternacional.Match(numSeguimiento).Success)
                {
                    await CallPostNLInternational(manualUpdate);
                }
                else
                {
                    await CallPostNL(manualUpdate);
                }
            }
            catch (Exception ex)
            {
                errorString = $"ex: {ex}{Environment.NewLine}{errorString}";
                error = -1;
            }

            isUpdating = false;
        }

        private async Task CallPostNL (bool manualUpdate)
        {
            // A new client is made for each call. Its headers describe a same-origin request that
            // has the tracking page as Referer.
            HttpClientHandler handler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip };
            HttpClient httpClient = new HttpClient(handler);
            httpClient.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
            httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
            httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
            httpClient.DefaultRequestHeaders.Add("Referer", urlToNavigate);
            httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
            httpClient.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
            httpClient.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
            httpClient.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");

            // Dutch cultures ask for nl; any other culture asks for English, e.g. es-ES gives en.
            string auxLang = App.currentCulture.Substring(0, 2);
            if (auxLang != "nl")
            {
                auxLang = "en";
            }

            // The API path uses the same number-country[-postalcode] rule as the page path.
            HttpResponseMessage response = await httpClient.GetAsync("https://jouw.postnl.nl/track-and-trace/api/trackAndTrace/" + numSeguimiento + "-" + codeCountry + ((IsNeededCodePostalForCountry(codeCountry)) ? "-" + codPostal : "") + $"?language={auxLang}");
            string responseString = await GetContent(response, false);

            // An empty body sets error to -1 and returns without changing the states.
            if (String.IsNullOrEmpty(responseString))
            {
                isUpdating = false;
                error = -1;
                return;
            }

            // For diagnosis, errorString ends up holding the postal code, the country and the raw
            // body, in that order.
            errorString = "CodeCountry: " + codeCountry + Environment.NewLine + responseString;
            errorString = "PostalCode: " + codPostal + Environment.NewLine + errorString;

            // The response keys the parcel object by the tracking number itself, so renaming that
            // key lets it bind to PostNLColli.details. For example, "3SABC": {...} becomes
            // "details": {...}. Every other quoted occurrence of the exact number is renamed as
            // well.
            responseString = responseString.Replace("\"" + numSeguimiento + "\"", "\"details\"");

            List<ClaseEstado> _estados = new List<ClaseEstado>();

            PackagePostNL packages = JsonConvert.DeserializeObject<PackagePostNL>(responseString);

            // A response without the parcel object is treated as a failure by throwing a bare
            // exception.
            if (packages == null || packages.colli == null || packages.colli.details == null)
            {
                throw new Exception();
            }

            // For domestic numbers, delivery comes straight from the API flag, and IsEntregado
            // returns it.
            auxBool = packages.colli.details.isDelivered;

            // Estimated time, recipient and sender are optional. Each block has its own empty
            // catch, so a missing nested object leaves that field as it was and parsing continues.
            // Both eta types parse start the same way, with Dutch culture.
            try
            {
                if (packages.colli.details.eta != null)
                {
                    if (packages.colli.details.eta.type == "MultipleDaySpan")
                    {
                        timeEstimated = DateTimeOffset.Parse(packages.colli.details.eta.start, new CultureInfo("nl")).DateTime;
                    }
                    else
                    {
                        timeEstimated = DateTimeOffset.Parse(packages.colli.details.eta.start, new CultureInfo("nl")).DateTime;
                    }
                }
            }
            catch { }

            try
            {
                // A person name takes precedence over the company name when present.
                receiver = (!String.IsNullOrEmpty(packages.colli.details.recipient.names.personName)) ? packages.colli.details.recipient.names.personName : packages.colli.details.recipient.names.companyName;

                String auxAddress = String.Empty;
                // The address parts go to the base helper in this order: house number, street,
                // town, postal code with the separator " (" and closing ")", then country.
                auxAddress = AddNewStringToLocation(auxAddress, packages.colli.details.recipient.address.houseNumber, ", ");
                auxAddress = AddNewStringToLocation(auxAddress, packages.colli.details.recipient.address.street, " ");
                auxAddress = AddNewStringToLocation(auxAddress, packages.colli.details.recipient.address.town, ", ");
                auxAddress = AddNewStringToLocation(auxAddress, packages.colli.details.recipient.address.postalCode, " (", ")");
                auxAddress = AddNewStringToLocation(auxAddress, packages.colli.details.recipient.address.country);

                receiverAddress = auxAddress;
            }
            catch { }

            try
            {
                sender = (!String.IsNullOrEmpty(packages.colli.details.sender.names.personName)) ? packages.colli.details.sender.names.personName : packages.colli.details.sender.names.companyName;

                String auxAddress = String.Empty;
                auxAddress = AddNewStringToLocation(auxAddress, packages.colli.details.sender.address.houseNumber, ", ");
                auxAddress = AddNewStringToLocation(auxAddress, packages.colli.details.sender.address.street, " ");
                auxAddress = AddNewStringToLocation(auxAddress, packages.colli.details.sender.address.town, ", ");
                auxAddress = AddNewStringToLocation(auxAddress, packages.colli.details.sender.address.postalCode, " (", ")");
                auxAddress = AddNewStringToLocation(auxAddress, packages.colli.details.sender.address.country);

                senderAddress = auxAddress;
            }
            catch { }

            // This loop has no guard: a missing analyticsInfo or observation list throws, and
            // Update reports error -1. Observations are added in API order and without
            // coordinates.
            foreach (PostNLAllObservations observation in packages.colli.details.analyticsInfo.allObservations)
            {
                String descripcion = observation.description;
                // Parsed with Dutch culture; the clock time is kept as written and any offset is
                // dropped.
                DateTime fecha = DateTimeOffset.Parse(observation.observationDate, new CultureInfo("nl")).DateTime;
                ClaseEstado estado = new ClaseEstado(descripcion, fecha);
                estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                _estados.Add(estado);
            }

            CheckEstados(_estados, manualUpdate);

        }
        
        private async Task CallPostNLInternational(bool manualUpdate)
        {
            urlToNavigate = "https://postnl.post/track?barcodes=" + numSeguimiento;

            // auxString holds the cached token as JSON; a null auxString is read as an empty
            // string.
            PackagePostNLInternationalAuxString preFetch = JsonConvert.DeserializeObject<PackagePostNLInternationalAuxString>(auxString ?? string.Empty);
            string token = preFetch?.access_token;

            HttpClientHandler handler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip } ;
            HttpClient httpClient = new HttpClient(handler);

            // A new token is fetched when none is cached, when its access_token is empty, or when
            // now is more than ten seconds past the stored expiry. The stored expires_in is
            // absolute DateTime ticks, so adding it to DateTime.MinValue (tick 0) gives back the
            // expiry moment.
            if (preFetch == null || string.IsNullOrEmpty(token) || DateTime.Now > DateTime.MinValue.AddTicks(preFetch.expires_in).AddSeconds(10))
            {
                token = await GetAccessToken(httpClient);
            }

            // When a token was just fetched, the client also carries the browser-style headers
            // that GetAccessToken added; with a cached token, only this header is sent.
            httpClient.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);

            // The body asks for one item in English, e.g.
            // {"items":["AB123456789NL"],"language_code":"en"}.
            string barcode = "{\"items\":[\"" + numSeguimiento + "\"],\"language_code\":\"en\"}";

            StringContent content = new StringContent(barcode, Encoding.UTF8, "application/json");
            HttpResponseMessage response = await httpClient.PostAsync("https://postnl.post/api/v1/tracking-items", content);

            string responseString = await GetContent(response, false);

            if (String.IsNullOrEmpty(responseString))
            {
                isUpdating = false;
                error = -1;
                return;
            }

            errorString = responseString;
            // International delivery is judged by IsDelivered instead, so this flag is cleared.
            auxBool = false;


            List<ClaseEstado> _estados = new List<ClaseEstado>();

            PackagePostNLInternational packages = JsonConvert.DeserializeObject<PackagePostNLInternational>(responseString);

            // A missing or empty item list is a failure; only the first item is read.
            if (packages == null || packages.data == null || packages.data.items == null || packages.data?.items?.Count == 0)
            {
                throw new Exception();
            }

            receiverAddress = packages.data.items.First().destination_name;

            foreach (PostNLInternationalEvent observation in packages.data.items.First().events)
            {
                String descripcion = observation.status_description;
                // Local event times are parsed with German culture, and each event's country name
                // is geocoded.
                DateTime fecha = DateTimeOffset.Parse(observation.datetime_local, new CultureInfo("de")).DateTime;
                ClaseEstado estado = new ClaseEstado(descripcion, fecha, await GetCoordinatesFromLugar(fecha, observation.country_name));
                estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                _estados.Add(estado);
            }

            CheckEstados(_estados, manualUpdate);
        }
        
        /// <summary>
        /// Adds browser-style headers to the caller's client, then posts an empty body to the token
        /// endpoint. The result is cached before the token is returned.
        /// </summary>
        private async Task<string> GetAccessToken(HttpClient client)
        {
            client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
            client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
            client.DefaultRequestHeaders.Add("User-Agent", App.agent);
            client.DefaultRequestHeaders.Add("Referer", "https://postnl.post/track?barcodes=" + numSeguimiento);
            client.DefaultRequestHeaders.Add("Origin", "https://postnl.post");
            client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
            client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
            client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");
            client.DefaultRequestHeaders.Add("Connection", "keep-alive");

            HttpResponseMessage response = await client.PostAsync("https://postnl.post/api/v1/auth/token", null);
            string responseString = await GetContent(response, false);

            PackagePostNLInternationalToken token = JsonConvert.DeserializeObject<PackagePostNLInternationalToken>(responseString);
            // Without a usable token, a bare exception is thrown, which Update turns into error
            // -1.
            if (token == null || string.IsNullOrEmpty(token.access_token)) {
                throw new Exception();
            }

            // The lifetime in seconds becomes an absolute expiry in ticks: a 3600-second token
            // fetched now is stored as now plus one hour.
            PackagePostNLInternationalAuxString preFetch = new PackagePostNLInternationalAuxString
            {
                access_token = token.access_token,
                expires_in = DateTime.Now.AddSeconds(token.expires_in).Ticks,
                token_type = token.token_type
            };

            auxString = JsonConvert.SerializeObject(preFetch);
            
            return token.access_token;
        }

        /// <summary>
        /// International numbers take the first stored state and domestic numbers the last; the
        /// result is null when the list is null or empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            Regex regexInternacional = new Regex(@"^[A-Z]{2}[0-9]{9}NL$");
            if (regexInternacional.Match(numSeguimiento).Success)
            {
                return estados?.FirstOrDefault();
            }

            return estados?.LastOrDefault();
        }

        /// <summary>
        /// International numbers use the base keyword check; domestic numbers use the isDelivered
        /// flag saved by CallPostNL.
        /// </summary>
        public override bool IsEntregado()
        {
            Regex regexInternacional = new Regex(@"^[A-Z]{2}[0-9]{9}NL$");
            if (regexInternacional.Match(numSeguimiento).Success) {
                return IsDelivered(new List<string> { "delivered" });
            }

            return auxBool;
        }

        /// <summary>
        /// The answer is also stored in needCodPostal, so every URL build overwrites that field.
        /// Matching is exact and case-sensitive: NL needs a postal code, while nl and IE do not.
        /// </summary>
        public override bool IsNeededCodePostalForCountry(string countryCode)
        {
            switch (countryCode)
            {
                case "NL":
                case "PL":
                case "DE":
                case "BE":
                case "EE":
                case "SE":
                case "AU":
                case "HU":
                case "LU":
                case "RU":
                case "AT":
                case "IT":
                case "LT":
                case "PT":
                case "BR":
                case "FR":
                case "GR":
                case "TR":
                case "BG":
                case "SG":
                case "CA":
                case "ZA":
                case "UA":
                case "CN":
                case "CZ":
                case "FI":
                case "SI":
                case "ID":
                case "JP":
                case "LV":
                case "NO":
                case "RO":
                case "SK":
                case "ES":
                case "US":
                case "X1":
                case "CH":
                case "TH":
                case "GB":
                case "RUA":
                case "GBR":
                    {
                        needCodPostal = true;
                        break;
                    }
                default:
                    {
                        needCodPostal = false;
                        break;
                    }
            }

            return needCodPostal;
        }
    }
    
    /// <summary>
    /// The cached token form kept in auxString; here expires_in is absolute DateTime ticks, not
    /// seconds.
    /// </summary>
    public class PackagePostNLInternationalAuxString {
        public string access_token { get; set; }
        public long expires_in { get; set; }
        public string token_type { get; set; }
    }
    
    /// <summary>
    /// The token response as received; expires_in is a lifetime in seconds, fed to AddSeconds.
    /// </summary>
    public class PackagePostNLInternationalToken {
        public string access_token { get; set; }
        public double expires_in { get; set; }
        public string token_type { get; set; }
    }
    
    /// <summary>
    /// These classes mirror the international tracking JSON. Newtonsoft binds by property name, so
    /// renaming a property leaves it null.
    /// </summary>
    public class PackagePostNLInternational
    {
        public PostNLInternationalData data { get; set; }
    }

    public class PostNLInternationalData
    {
        public List<PostNLInternationalItem> items { get; set; }
    }

    public class PostNLInternationalItem
    {
        public string destination_name { get; set; }
        public List<PostNLInternationalEvent> events { get; set; }
    }

    public class PostNLInternationalEvent
    {
        public string datetime_local { get; set; }
        public string status_description { get; set; }
        public string country_name { get; set; }
    }
    
    /// <summary>
    /// The domestic response; details only binds after CallPostNL renames the tracking-number key.
    /// </summary>
    public class PackagePostNL
    {
        public PostNLColli colli { get; set; }
    }

    public class PostNLColli
    {
        public PostNLDetails details { get; set; }
    }

    public class PostNLDetails
    {
        public PostNLEta eta { get; set; }
        public bool isDelivered { get; set; }
        public PostNLAnalyticsInfo analyticsInfo { get; set; }
        public PostNLRecipientSender recipient { get; set; }
        public PostNLRecipientSender sender { get; set; }
    }

    public class PostNLEta
    {
        public String type { get; set; }
        public String start { get; set; }
    }

    public class PostNLAnalyticsInfo
    {
        public List<PostNLAllObservations> allObservations { get; set; }
    }

    public class PostNLAllObservations
    {
        public String observationDate { get; set; }
        public String description { get; set; }
    }

    /// <summary>
    /// Recipient and sender both use this class.
    /// </summary>
    public class PostNLRecipientSender
    {
        public PostNLNames names { get; set; }
        public PostNLAddress address { get; set; }
    }

    public class PostNLNames
    {
        public String companyName { get; set; }
        public String personName { get; set; }
    }

    public class PostNLAddress
    {
        public String street { get; set; }
        public String houseNumber { get; set; }
        public String houseNumberSuffix { get; set; }
        public String postalCode { get; set; }
        public String town { get; set; }
        public String country { get; set; }
    }
}
