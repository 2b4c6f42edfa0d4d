/*
 * Tracks a DHL Parcel Netherlands shipment. The constructors set the provider name, icon, colours
 * and a language-specific web URL. Update downloads a translation table and the track-and-trace
 * JSON from api-gw.dhlparcel.nl. It looks up each event's status code in the translation JSON to
 * get its display text, builds a ClaseEstado with the event's local time, and hands the list to
 * CheckEstados. Results go into shared fields: error is 0 on success, -1 on any failure and -2
 * without network, and isUpdating is cleared on every exit path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;
using System.Runtime.Serialization;
using Newtonsoft.Json.Linq;
using Packages_Tracker;

namespace Classes
{
    [DataContractAttribute]
    public class ClaseDeliverDHLParcelNL : ClaseDeliverParser
    {
        /// <summary>
        /// The parameterless constructor passes six false flags to the base. Both constructors then
        /// run Initialize; if numSeguimiento is null, string concatenation leaves an empty tracking
        /// code in the URL.
        /// </summary>
        public ClaseDeliverDHLParcelNL()
             : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDHLParcelNL(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        void Initialize()
        {
            // Only the first two letters of App.currentCulture matter, compared
            // case-insensitively: "nl-BE" and "NL" give the Dutch page, "de-DE" gives the English
            // one. A culture string shorter than two characters makes Substring throw, here
            // outside any try.
            if (Packages_Tracker.App.currentCulture.Substring(0, 2).ToLower() == "nl")
            {
                urlToNavigate = "https://www.dhlparcel.nl/nl/consument/volg-je-pakket?tc=" + numSeguimiento + "&lc=nl-NL";
            }
            else
            {
                urlToNavigate = "https://www.dhlparcel.nl/en/follow-your-shipment?tc=" + numSeguimiento + "&lc=en-NL";
            }

            nombreProv = "DHL Parcel NL";
            pathImage = "ms-appx:///Assets/Icons/dhl-icon.png";
            providerColorBackground = "#FFFFCC00";
            providerColorForeground = "#FFD40511";
        }

        /// <summary>
        /// Rebuilds the same URL as Initialize. Update calls it first, so a changed tracking number
        /// or app culture is reflected before fetching.
        /// </summary>
        public override void ChangeDataURL()
        {
            if (Packages_Tracker.App.currentCulture.Substring(0, 2).ToLower() == "nl")
            {
                urlToNavigate = "https://www.dhlparcel.nl/nl/consument/volg-je-pakket?tc=" + numSeguimiento + "&lc=nl-NL";
            }
            else
            {
                urlToNavigate = "https://www.dhlparcel.nl/en/follow-your-shipment?tc=" + numSeguimiento + "&lc=en-NL";
            }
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
                error = 0;
                isUpdating = true;
                isUpdated = false;

                ChangeDataURL();
                string lang = Packages_Tracker.App.currentCulture.Substring(0, 2);

                HttpClientHandler handler = new HttpClientHandler
                {
                    AutomaticDecompression = System.Net.DecompressionMethods.GZip
                };
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                // Host is set explicitly to the API gateway that both requests below target.
                client.DefaultRequestHeaders.Add("Host", "api-gw.dhlparcel.nl");
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                HttpResponseMessage responseTrans;

                // The translation file follows the same two-letter rule as the URL: nl_NL for
                // Dutch, en_NL for every other language.
                if (lang.ToLower() == "nl")
                {
                    responseTrans = await client.GetAsync(new Uri("https://api-gw.dhlparcel.nl/translations/nl_NL.json"));
                }
                else
                {
                    responseTrans = await client.GetAsync(new Uri("https://api-gw.dhlparcel.nl/translations/en_NL.json"));

                }
                string responseStringTrans = await GetContent(responseTrans, false);
                // The tracking code is followed by "%2B", which percent-decodes to a plus sign,
                // and by a fixed "_" query value.
                HttpResponseMessage response = await client.GetAsync(new Uri("https://api-gw.dhlparcel.nl/track-trace?key=" + numSeguimiento + "%2B&_=1496862298166"));
                string responseString = await GetContent(response, false);


                // An empty tracking body ends the update with error -1 without calling
                // CheckEstados. An empty translation body is not checked here; it would make
                // JObject.Parse throw inside the loop and land in the catch.
                if (string.IsNullOrEmpty(responseString))
                {
                    isUpdating = false;
                    error = -1;
                    return;
                }
                else
                {
                    // The raw response is kept in errorString before parsing, so if anything below
                    // throws, the catch block puts the exception text in front of this body.
                    errorString = responseString;
                    List<ClaseEstado> _estados = new List<ClaseEstado>();

                    List<PackageDHLParcelNL> package = JsonConvert.DeserializeObject<List<PackageDHLParcelNL>>(responseString);
                    if (package == null && package.Count == 0 && package.First().events.Count == 0) throw new Exception();

                    // Only the first package in the array is read, and each of its events yields
                    // at most one state.
                    foreach (DHLParcelNLEvents estado in package[0].events)
                    {
                        DateTime timestamp = new DateTime();

                        // Parsed with Dutch culture; taking DateTime drops the offset, so the
                        // stored value is the clock time written in the string.
                        DateTimeOffset dateTime = DateTimeOffset.Parse(estado.localTimestamp, CultureInfo.GetCultureInfo("nl"));
                        timestamp = dateTime.DateTime;

                        // The translation JSON is reparsed for every event and searched at any
                        // depth for properties whose name equals the status code. The value of the
                        // first match becomes the state text.
                        var strArr = JObject.Parse(responseStringTrans).Descendants()
                       .Where(t => t.Type == JTokenType.Property && ((JProperty)t).Name == estado.status)
                       .Select(p => ((JProperty)p).Value).ToList();

                        // Events whose status has no translation are skipped instead of being
                        // shown as raw codes.
                        if (strArr.Count > 0)
                        {
                            ClaseEstado estadoParse = new ClaseEstado(strArr[0].Value<string>(), timestamp);
                            estadoParse.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                            _estados.Add(estadoParse);
                        }
                    }

                    // This method passes a list to CheckEstados only on this path; after an
                    // exception it hands nothing to the base.
                    CheckEstados(_estados, manualUpdate);
                }
            }
            catch (Exception ex)
            {
                errorString = "ex: " + ex.ToString() + Environment.NewLine + errorString;
                error = -1;
            }

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // "delivered" and its Dutch form are the delivery keywords; a second word list is
            // passed to IsDelivered alongside them.
            return IsDelivered(new List<string> { "delivered", "bezorgd" },
                new List<string> { "bezorgdag", "bezorgdatum" });
        }

        /// <summary>
        /// Returns the last entry of the base estados list, or null when that list is empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Update deserializes the response as a JSON array of these and reads only the first element's
    /// events.
    /// </summary>
    public class PackageDHLParcelNL
    {
        public List<DHLParcelNLEvents> events { get; set; }
    }

    /// <summary>
    /// localTimestamp is parsed with Dutch culture, and status is the key looked up in the
    /// translation JSON; type is not read by Update.
    /// </summary>
    public class DHLParcelNLEvents
    {
        public string localTimestamp { get; set; }
        public string status { get; set; }
        public string type { get; set; }
    }
}
