/*
 * Fetches a parcel's tracking history from the carrier's web services and turns it into a list of
 * ClaseEstado entries. Update picks one of two routes from the shape of numSeguimiento. Numbers of
 * two capital letters and 8 or 9 digits are posted as a form to the Italian endpoint, and its XML
 * answer is read through TNTitXML. Any other number is queried from the JSON shipment API and read
 * through PackageTNT, which needs a mapped locale and a CON or REF search type. Both routes set
 * timeEstimated, auxBool and errorString, then hand the collected entries to CheckEstados.
 * IsEntregado and GetClaseEstadoActual report from that state.
 */
using Newtonsoft.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Classes
{
    /// <summary>
    /// DataContract makes the class usable with DataContractSerializer; only members marked
    /// DataMember in the hierarchy take part in it.
    /// </summary>
    [DataContract]
    public class ClaseDeliverTNT : ClaseDeliverParser
    {
        /// <summary>
        /// Both constructors call Initialize after the base constructor runs, so the tracking URL
        /// is built from the numSeguimiento that the base has already stored.
        /// </summary>
        public ClaseDeliverTNT() : base()
        {
            Initialize();
        }
        public ClaseDeliverTNT(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Turns the app culture into the path form the site uses, for example "es-ES" becomes
            // "es_es".
            string locale = App.currentCulture.Replace("-", "_").ToLower();
            // This first URL always uses the consignment search type and the unmapped locale;
            // Update replaces it with the locale mapping and the CON/REF choice.
            urlToNavigate = "https://www.tnt.com/express/" + locale + "/site/shipping-tools/tracking.html?searchType=con&cons=" + numSeguimiento;
            nombreProv = "TNT";
 
            pathImage = "ms-appx:///Assets/Icons/tnt-icon.png";
            providerColorBackground = "#FFFF6600";
            providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Rebuilds the display URL from the current culture, for example after the app language
        /// changes; it skips the two-letter expansion and the locale mapping that Update applies.
        /// </summary>
        public override void ChangeDataURL()
        {
            string locale = App.currentCulture.Replace("-", "_").ToLower();
            urlToNavigate = "https://www.tnt.com/express/" + locale + "/site/shipping-tools/tracking.html?searchType=con&cons=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {

            // With no network nothing is requested and error becomes -2; the last line still
            // clears isUpdating.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Clears the error and marks the tracker as busy; isUpdated is only reset here
                    // and never set in this method.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    HttpClientHandler handler = new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip,
                    };
                    HttpClient client = new HttpClient(handler);
                    string currentCulture = App.currentCulture.Replace("-", "_").ToLower();
                    string currentCultureOrig;
                    // A bare language code is doubled into a language_region pair, so "fr" becomes
                    // "fr_fr"; currentCultureOrig keeps this value for the diagnostic text.
                    currentCulture = currentCulture.Length == 2 ? currentCulture + "_" + currentCulture : currentCulture;
                    currentCultureOrig = currentCulture;
                    
                    // Decides the route: two capital letters followed by 8 or 9 digits, such as
                    // "AB123456789", go to the Italian form post in the else branch; everything
                    // else uses the JSON API.
                    Regex regex = new Regex(@"^[A-Z]{2}[0-9]{8,9}$");
                    if (!regex.Match(numSeguimiento).Success)
                    {
                        // A reference number is three capital letters that do not start with any
                        // of the three excluded prefixes, followed by 6 to 13 digits. "ABC1234567"
                        // is searched as REF, while "UBY1234567" falls back to CON.
                        Regex regexReference = new Regex(@"^(?!UBY)(?!DPT)(?!KQX)[A-Z]{3}[0-9]{6,13}$");
                        Match matchReference = regexReference.Match(numSeguimiento);

                        // The checks test for substrings anywhere in the locale and run in order,
                        // so the first match wins. English and Greek map to "en_us", and "nb_no"
                        // becomes "no_no". Any other locale is sent unchanged.
                        if (currentCulture.ToLower().Contains("en"))
                        {
                            currentCulture = "en_us";
                        }
                        else if (currentCulture.ToLower().Contains("el"))
                        {
                            currentCulture = "en_us";
                        }
                        else if (currentCulture.ToLower().Contains("fi"))
                        {
                            currentCulture = "fi_fi";
                        }
                        else if (currentCulture.ToLower().Contains("no") || currentCulture.ToLower().Contains("nn") || currentCulture.ToLower().Contains("nb"))
                        {
                            currentCulture = "no_no";
                        }

                        string searchType = !matchReference.Success ? "CON" : "REF";
                        // This is the human-readable tracking page kept for the user; the data
                        // itself comes from the API call below.
                        urlToNavigate = "https://www.tnt.com/express/" + currentCulture + "/site/shipping-tools/tracking.html?searchType=" + searchType + "&cons=" + numSeguimiento;

                        // The body is read whatever HTTP status comes back. An empty body skips
                        // parsing and CheckEstados altogether.
                        HttpResponseMessage response = await client.GetAsync("https://www.tnt.com/api/v3/shipment?locale=" + currentCulture + "&searchType=" + searchType + "&con=" + numSeguimiento);
                        HttpContent thecontent = response.Content;
                        string responseString = null;
                        using (StreamReader reader = new StreamReader(await thecontent.ReadAsStreamAsync()))
                        {
                            responseString = await reader.ReadToEndAsync();
                        }

                        if (!string.IsNullOrEmpty(responseString))
                        {
                            // Keeps the raw body plus the URL and locales for diagnostics; the
                            // catch block puts any exception text in front of it.
                            errorString = responseString;
                            errorString += Environment.NewLine + "URL: " + urlToNavigate;
                            errorString += Environment.NewLine + "Locale: " + currentCulture;
                            errorString += Environment.NewLine + "Locale orig: " + currentCultureOrig;

                            List<ClaseEstado> _estados = new List<ClaseEstado>();

                            // Renames the key that contains a dot so Json.NET can bind it to
                            // PackageTNT.trackerOutput.
                            responseString = responseString.Replace("tracker.output", "trackerOutput");
                            PackageTNT package = JsonConvert.DeserializeObject<PackageTNT>(responseString);

                            if (package != null)
                            {
                                TNTTrackerOutput output = package.trackerOutput;
                                // A missing consignment list makes this line throw, and the outer
                                // catch then records error -1.
                                if (output.consignment.Count > 0)
                                {
                                    // Chooses the consignment whose destination date, or failing
                                    // that its last event date, is closest to now. For example, a
                                    // destination 7200 seconds ago beats a last event 86400
                                    // seconds ago. A date in the future gives a negative value,
                                    // which wins over any past date.
                                    int indexConsignment = 0;
                                    // Starts above any value Convert.ToInt32 can return, so the
                                    // first dated consignment always replaces it; when no
                                    // consignment has a date, index 0 is kept.
                                    long minSeconds = 9999999999999999L;
                                    for (int i = 0; i < output.consignment.Count; i++)
                                    {
                                        TNTConsignment consignment = output.consignment[i];
                                        if (!string.IsNullOrEmpty(consignment.destinationDate))
                                        {
                                            // Dates are parsed with the culture of the mapped
                                            // locale, so "en_us" parses as "en-US".
                                            DateTimeOffset destinationDate = DateTimeOffset.Parse(consignment.destinationDate, new CultureInfo(currentCulture.Replace("_", "-")));
                                            // Convert.ToInt32 throws OverflowException when the
                                            // gap is beyond the int range, and that aborts the
                                            // whole update through the catch.
                                            long seconds = Convert.ToInt32((DateTime.Now - destinationDate.DateTime).TotalSeconds);
                                            if (seconds < minSeconds)
                                            {
                                                minSeconds = seconds;
                                                indexConsignment = i;
                                            }
                                        }
                                        else if (consignment.events.Count > 0)
                                        {
                                            DateTimeOffset lastEventDate = DateTimeOffset.Parse(consignment.events.Last().date, new CultureInfo(currentCulture.Replace("_", "-")));
                                            long seconds = Convert.ToInt32((DateTime.Now - lastEventDate.DateTime).TotalSeconds);
                                            if (seconds < minSeconds)
                                            {
                                                minSeconds = seconds;
                                                indexConsignment = i;
                                            }
                                        }
                                    }

                                    TNTConsignment selected = output.consignment[indexConsignment];
                                    // The delivered flag is true only when the chosen
                                    // consignment's status group code equals this one literal.
                                    auxBool = selected.status.groupCode == "DELRED";

                                    // Without a destination date, timeEstimated keeps whatever
                                    // value it held before.
                                    if (!string.IsNullOrEmpty(selected.destinationDate))
                                    {
                                        DateTimeOffset time = DateTimeOffset.Parse(selected.destinationDate, new CultureInfo(currentCulture.Replace("_", "-")));
                                        timeEstimated = time.DateTime;
                                    }

                                    foreach (TNTEvents tntEvent in selected.events)
                                    {
                                        // Builds "city, country", for example "Madrid, ES"; only
                                        // the city is used when the country is empty, and a null
                                        // location gives an empty string.
                                        string lugar = tntEvent.location?.city + (!string.IsNullOrEmpty(tntEvent.location?.country) ? ", " + tntEvent.location.country : "");
                                        DateTime date = DateTimeOffset.Parse(tntEvent.date, new CultureInfo(currentCulture.Replace("_", "-"))).DateTime;

                                        // Coordinates are looked up for each event one after
                                        // another, and each lookup is awaited before the next
                                        // event is handled.
                                        ClaseEstado e = new ClaseEstado(tntEvent.statusDescription, date, await GetCoordinatesFromLugar(date, lugar));
                                        e.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                        _estados.Add(e);
                                    }
                                }
                            }
                            // Runs even when deserialization returned null, with an empty list in
                            // that case.
                            CheckEstados(_estados, manualUpdate);
                        }
                    }
                    else
                    {
                        // These headers apply to the single form post of the Italian route.
                        client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                        client.DefaultRequestHeaders.Add("Host", "www.tnt.it");
                        client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");


                        // The tracking number is sent twice, as consigNos and as numberText; the
                        // other fields are fixed values or empty.
                        FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
                        {
                            new KeyValuePair<string, string>("wt", "1"),
                            new KeyValuePair<string, string>("consigNos", numSeguimiento),
                            new KeyValuePair<string, string>("autoSearch", "1"),
                            new KeyValuePair<string, string>("searchMethod", ""),
                            new KeyValuePair<string, string>("pageNo", ""),
                            new KeyValuePair<string, string>("numberText", numSeguimiento),
                            new KeyValuePair<string, string>("numberTextArea", ""),
                            new KeyValuePair<string, string>("codCli", ""),
                            new KeyValuePair<string, string>("tpCod", "N"),
                        });

                        // The display URL points at the form page, not at the XML endpoint that is
                        // posted to.
                        urlToNavigate = "https://www.tnt.it/tracking/Tracking.do";
                        var response = await client.PostAsync("https://www.tnt.it/tracking/getTrackXML.html", content);
                        HttpContent thecontent = response.Content;
                        string responseString = null;

                        // Decodes with the charset the response declares. Without a declared
                        // charset, StreamReader's default detection is used, and a missing
                        // Content-Type header throws into the catch.
                        if (response.Content.Headers.ContentType.CharSet != null)
                        {
                            using (var receivedStream = await thecontent.ReadAsStreamAsync())
                            using (var reader = new StreamReader(receivedStream, global::System.Text.Encoding.GetEncoding(response.Content.Headers.ContentType.CharSet), true))
                            {
                                responseString = await reader.ReadToEndAsync();
                            }
                        }
                        else
                        {
                            using (var receivedStream = await thecontent.ReadAsStreamAsync())
                            using (var reader = new StreamReader(receivedStream))
                            {
                                responseString = await reader.ReadToEndAsync();
                            }
                        }

                        if (!string.IsNullOrEmpty(responseString))
                        {
                            errorString = responseString;
                            errorString += "URL Italy: " + urlToNavigate;
                            errorString += "Locale: " + currentCulture;

                            errorString += "Locale orig: " + currentCultureOrig;

                            List<ClaseEstado> _estados = new List<ClaseEstado>();

                            // The XML is expected to have a ResultSet root whose Consignment
                            // element holds StatusDetails and DueDate.
                            TNTitXML test = new TNTitXML();
                            XmlSerializer ser = new XmlSerializer(typeof(TNTitXML));

                            using (TextReader reader = new StringReader(responseString))
                            {
                                test = (TNTitXML)ser.Deserialize(reader);
                            }

                            if (test.consignment != null)
                            {
                                // Starts as false, and any single event that reports delivery sets
                                // it to true.
                                auxBool = false;

                                if (!string.IsNullOrEmpty(test.consignment.estimatedDate))
                                {
                                    // Italian culture reads dates day first.
                                    DateTimeOffset time = DateTimeOffset.Parse(test.consignment.estimatedDate, new CultureInfo("it"));
                                    timeEstimated = time.DateTime;
                                }

                                foreach (TNTitStatusDetails details in test.consignment.statusDetails)
                                {
                                    DateTime date;
                                    date = DateTime.MinValue;

                                    // A status date that cannot be parsed aborts the whole update,
                                    // and the events collected so far are lost.
                                    date = DateTimeOffset.Parse(details.date, new CultureInfo("it")).DateTime;

                                    // This route creates entries without a coordinate lookup.
                                    ClaseEstado e = new ClaseEstado(details.description, date);
                                    e.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                                    _estados.Add(e);
                                    // A description counts as delivery when it contains
                                    // "consegnata" but not the future-tense phrase "sara'
                                    // consegnata".
                                    auxBool = auxBool || (details.description.ToLower().Contains("consegnata") && !details.description.ToLower().Contains("sara' consegnata"));
                                }
                            }
                            CheckEstados(_estados, manualUpdate);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Puts the exception text in front of the diagnostics gathered so far; error
                    // -1 marks a failed update.
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }

            // Cleared on every path, because the catch block swallows all exceptions.
            isUpdating = false;
        }

        /// <summary>
        /// Returns the flag set by the last Update that parsed a consignment; until then it holds
        /// whatever auxBool already contained.
        /// </summary>
        public override bool IsEntregado()
        {
            return auxBool;
        }

        /// <summary>
        /// Returns the first entry of the base estados list, or null when the list is empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                return estados.First();
            }
            else
            {
                return null;
            }
        }
    }
}
