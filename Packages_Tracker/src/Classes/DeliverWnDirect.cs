/*
 * Three tracking parsers, each following the same Update pattern. Update checks the network,
 * resets error and isUpdating, fetches a page or API response, and builds a fresh list of
 * ClaseEstado. That list goes to CheckEstados, and any exception sets error to -1 with the text
 * prepended to errorString. WnDirect scrapes HTML by cutting the string at text markers and can
 * point the app to a DHL parser through AddNewParserProvider and AddNewParserNumSeg. WowExpress
 * scrapes checkpoint blocks and derives a location from the description. XDE Logistics reads a
 * JSON history endpoint into PackageXDELogistics.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Packages_Tracker;

namespace Classes
{
    /// <summary>
    /// Parser for WnDirect numbers. Its page is HTML, so every field is found by searching for
    /// fixed marker strings.
    /// </summary>
    [DataContract]
    public class ClaseDeliverWnDirect : ClaseDeliverParser
    {
        public ClaseDeliverWnDirect() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverWnDirect(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The same URL is used for the GET in Update.
            urlToNavigate = "http://wndirect.com/tracking.php?type=OR&ref=" + numSeguimiento + "&submit=";
            nombreProv = "WnDirect";
            pathImage = "ms-appx:///Assets/Icons/asendia-icon.png";
            providerColorBackground = "#FF424243";
            providerColorForeground = "#FF42A68C";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://wndirect.com/tracking.php?type=OR&ref=" + numSeguimiento + "&submit=";
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    // A plain client with no custom headers or decompression, unlike the other
                    // parsers in this file.
                    HttpClient client = new();
                    var sender = await client.GetAsync("http://wndirect.com/tracking.php?type=OR&ref=" + numSeguimiento + "&submit=");
                    HttpContent myContent = sender.Content;

                    string myContentString = null;
                    Stream streamToReadFrom = await myContent.ReadAsStreamAsync();
                    using (StreamReader reader = new(streamToReadFrom))
                    {
                        myContentString = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(myContentString))
                    {
                        // The whole HTML page is kept so the catch block can report it with the
                        // exception.
                        errorString = myContentString;

                        List<ClaseEstado> _estados = new();

                        // Optional block: a missing marker makes Substring throw, and the empty
                        // catch below skips only this block, leaving the redirect fields unset.
                        if (myContentString.Contains("order-data"))
                        {
                            try
                            {
                                string carrierReference = "";
                                string carrierService = "";

                                // Each Substring moves the start forward, so later markers are
                                // searched only after earlier ones.
                                string stringConsulta = myContentString.Substring(myContentString.IndexOf("order-data"));


                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("Carrier:"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                // carrierService is the text inside the first span after
                                // "Carrier:".
                                carrierService = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>"));

                                // The search continues from the carrier name, so "Carrier
                                // Reference:" must appear after "Carrier:" in the page.
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("Carrier Reference:"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                carrierReference = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>"));

                                // Only an exact "DHL Paket" carrier sets the redirect. The DHL
                                // parser type name and the carrier's own reference are stored for
                                // the code that reads AddNewParserProvider.
                                if (!string.IsNullOrEmpty(carrierService) && carrierService == "DHL Paket")
                                {
                                    AddNewParserProvider = nameof(ClaseDeliverDHL);
                                    AddNewParserNumSeg = carrierReference;
                                }
                            }
                            catch { }
                        }

                        // The latest status is read from the last "parcel-status-message" on the
                        // page. Any missing marker throws into the empty catch and skips only this
                        // state.
                        if (myContentString.Contains("class=\"parcel\""))
                        {
                            try
                            {
                                string stringConsulta = myContentString.Substring(myContentString.LastIndexOf("parcel-status-message"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                // Keeps the text after the marker's ">" up to "</b>", so it still
                                // holds the description, its closing span and the opening "<b>" of
                                // the date.
                                stringConsulta = stringConsulta.Substring(0, stringConsulta.IndexOf("</b>")).Trim();

                                if (!string.IsNullOrEmpty(stringConsulta))
                                {
                                    // For a cut like "X</span> <b>D", the description is "X" and
                                    // the date text below is "D".
                                    string eventDescription = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>"));

                                    DateTime eventDate = new();                        
                                    string dateString = stringConsulta.Substring(stringConsulta.IndexOf("<b>") + 3);
                                    if (!string.IsNullOrEmpty(dateString))
                                    {
                                        // Parsed with the "en" culture; if the date text is empty,
                                        // the date stays DateTime's default value.
                                        eventDate = DateTimeOffset.Parse(dateString, new CultureInfo("en")).DateTime;
                                    }

                                    DateTime tmpDate = eventDate;

                                    ClaseEstado currentEstado = new(eventDescription, tmpDate);
                                    currentEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                    _estados.Add(currentEstado);
                                }
                            }
                            catch { }
                        }

                        string myContentCurrentString;
                        // Without "history-data", IndexOf returns -1 and +1 gives 0, and index below
                        // is -1, so the loop is skipped. The +1 skips the first character so the
                        // marker is not matched again at offset 0.
                        myContentCurrentString = myContentString.Substring(myContentString.IndexOf("history-data") + 1);
                        int index = myContentString.IndexOf("history-data") != -1 ? 0 : -1;

                        // Each pass uses two "history-data" markers in order: the first holds the
                        // event text and the second holds its date.
                        while (index != -1)
                        {
                            myContentCurrentString = myContentCurrentString.Substring(index);
                            DateTime eventDate = new();
                            string dateString = "";

                            myContentCurrentString = myContentCurrentString.Substring(myContentCurrentString.IndexOf(">") + 1);
                            string eventDescription = myContentCurrentString.Substring(0, myContentCurrentString.IndexOf("</span>")).Trim();
                            // If the date marker is missing, IndexOf returns -1 and Substring
                            // throws. The outer catch then sets error to -1, and CheckEstados is
                            // not called even for states already parsed.
                            myContentCurrentString = myContentCurrentString.Substring(myContentCurrentString.IndexOf("history-data"));

                            myContentCurrentString = myContentCurrentString.Substring(myContentCurrentString.IndexOf(">") + 1);
                            dateString = myContentCurrentString.Substring(0, myContentCurrentString.IndexOf("</span>")).Trim();

                            if (!string.IsNullOrEmpty(dateString))
                            {
                                eventDate = DateTimeOffset.Parse(dateString, new CultureInfo("en")).DateTime;
                            }

                            ClaseEstado addEstado = new(eventDescription, eventDate);
                            addEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(addEstado);

                            // Searched in the text after the date just read, so the next pass
                            // starts at the next event's marker.
                            index = myContentCurrentString.IndexOf("history-data");
                        }

                        // The list holds the parcel status first, if found, then the history
                        // entries in page order.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;
            // Takes the first element of estados as the current state; null when there are none.
            return estados.First();
        }
    }

    /// <summary>
    /// Parser for Wow Express numbers, scraping the tracking page's checkpoint list.
    /// </summary>
    [DataContract]
    public class ClaseDeliverWowExpress : ClaseDeliverParser
    {
        public ClaseDeliverWowExpress() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverWowExpress(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://wowship.wowexpress.in/index.php/tracking/tracking/web_tracking?airwaybilno=" + numSeguimiento;
            nombreProv = "Wow Express";
            pathImage = "ms-appx:///Assets/Icons/wowexpress-icon.png";
            providerColorBackground = "#FFA8CF45";
            providerColorForeground = "#FF0077BD";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://wowship.wowexpress.in/index.php/tracking/tracking/web_tracking?airwaybilno=" + numSeguimiento;
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    HttpClientHandler httpClientHandler = new();
                    // Gzip and deflate responses are decompressed by the handler before they are
                    // read as text.
                    httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                    HttpClient client = new(httpClientHandler);
                    // Only the encodings the handler decompresses are advertised.
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip, deflate");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "wowship.wowexpress.in");
                    client.DefaultRequestHeaders.Add("Origin", "https://www.wowexpress.in");
                    client.DefaultRequestHeaders.Add("Referer", "https://www.wowexpress.in/");
                    client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
                    client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-site");
                    client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    var sender = await client.GetAsync("https://wowship.wowexpress.in/index.php/tracking/tracking/web_tracking?airwaybilno=" + numSeguimiento);
                    HttpContent myContent = sender.Content;

                    string myContentString = null;
                    Stream streamToReadFrom = await myContent.ReadAsStreamAsync();
                    using (StreamReader reader = new(streamToReadFrom))
                    {
                        myContentString = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(myContentString))
                    {
                        errorString = myContentString;

                        List<ClaseEstado> _estados = new();

                        // Starts one character after the last "checkpoints__list"; if that marker
                        // is absent, LastIndexOf gives -1 and the whole page is scanned.
                        string stringConsulta = myContentString.Substring(myContentString.LastIndexOf("checkpoints__list") + 1);

                        // One loop pass per "checkpoint__time" block; no block means no states and
                        // an empty list for CheckEstados.
                        int index = stringConsulta.IndexOf("checkpoint__time");
                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);
                            DateTime eventDate = new();
                            string eventDescription = "";
                            string eventLocation = "";
                            string dateString = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<strong"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The first strong element after the marker holds the day, parsed
                            // below with the "en" culture.
                            dateString = stringConsulta.Substring(0, stringConsulta.IndexOf("</strong>")).Trim();

                            if (!string.IsNullOrEmpty(dateString))
                            {
                                eventDate = DateTimeOffset.Parse(dateString, new CultureInfo("en")).DateTime;
                            }

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The next div holds the time of day; a parse failure throws to the
                            // outer catch and ends the whole update with error -1.
                            DateTimeOffset time = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim(), new CultureInfo("en"));
                            // A time of exactly hh 0 and mm 0 gets minute 1, so 00:00:30 becomes
                            // 00:01:30; other times are kept as they are.
                            TimeSpan ts = new(time.Hour, time.Hour == 0 && time.Minute == 0 ? 1 : time.Minute, time.Second);
                            // Only the date part of the day value is kept, and the time from the
                            // div is added to it.
                            eventDate = eventDate.Date + ts;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("checkpoint__content") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<strong") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The description runs from the strong tag's ">" up to the next
                            // "<span", trimmed.
                            eventDescription = stringConsulta.Substring(0, stringConsulta.IndexOf("<span")).Trim();

                            // Location is the text after the first "from", or else after the first
                            // "at". Matching is by substring, so "at" inside a word also counts.
                            // "Reached at HUB" gives "HUB".
                            if (eventDescription.Contains("from") || eventDescription.Contains("at"))
                            {
                                if (eventDescription.Contains("from"))
                                {
                                    eventLocation = eventDescription.Substring(eventDescription.IndexOf("from") + 4).Trim();
                                }
                                else if (eventDescription.Contains("at"))
                                {
                                    eventLocation = eventDescription.Substring(eventDescription.IndexOf("at") + 2).Trim();
                                }
                            }

                            var tmpDescription = eventDescription;
                            var currentDate = eventDate;
                            // An empty location is passed through as is when no "from" or "at" is
                            // found.
                            var coordinateLocation = await GetCoordinatesFromLugar(eventDate, eventLocation);

                            ClaseEstado currentEstado = new(tmpDescription, currentDate, coordinateLocation);
                            currentEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(currentEstado);

                            // Searched in the remaining text, which now starts inside the current
                            // checkpoint's content.
                            index = stringConsulta.IndexOf("checkpoint__time");
                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;
            // The first element of estados is the current state; an empty list gives null.
            return estados.First();
        }

        /// <summary>
        /// Delegates to the base with includeLastLocation set to false.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(includeLastLocation: false);
        }
    }

    /// <summary>
    /// Parser for XDE Logistics numbers; the history comes as JSON from an API, not from scraping
    /// the page.
    /// </summary>
    [DataContract]
    public class ClaseDeliverXDELogistics : ClaseDeliverParser
    {
        public ClaseDeliverXDELogistics() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverXDELogistics(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The navigation URL is a generic tracking page; the number is used only in the API
            // request.
            urlToNavigate = "https://www.xde.com.ph/track-trace";
            nombreProv = "XDE Logistics";
            pathImage = "ms-appx:///Assets/Icons/xde-icon.png";
            providerColorBackground = "#FF181818";
            providerColorForeground = "#FFF46322";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.xde.com.ph/track-trace";
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    string currentCulture = App.currentCulture.Replace("-", "_");
                    HttpClientHandler httpClientHandler = new();
                    httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                    HttpClient client = new(httpClientHandler);
                    // Accept, Referer, Host and Sec-Fetch headers describe a same-origin JSON
                    // request on xdelogistics.com.
                    client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip, deflate");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Referer", "https://xdelogistics.com/");
                    client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
                    client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
                    client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");
                    client.DefaultRequestHeaders.Add("Host", "xdelogistics.com");

                    // The history endpoint takes the tracking number as a path segment.
                    var sender = await client.GetAsync("https://xdelogistics.com/api/v2/client/public/services/shipment/" + numSeguimiento + "/history");
                    HttpContent myContent = sender.Content;

                    string myContentString = null;
                    Stream streamToReadFrom = await myContent.ReadAsStreamAsync();
                    using (StreamReader reader = new(streamToReadFrom))
                    {
                        myContentString = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(myContentString))
                    {
                        errorString = myContentString;

                        List<ClaseEstado> _estados = new();

                        PackageXDELogistics package = JsonConvert.DeserializeObject<PackageXDELogistics>(myContentString);
                        // A null or missing history list makes the foreach throw, which ends in
                        // the catch with error -1.
                        if (package != null)
                        {
                            DateTime eventDate = new();
                            foreach (XDELogisticsHistory item in package.history)
                            {
                                string dateString = item.created_at;
                                string eventDescription = item.reference;
                                // created_at is parsed with the "en" culture, and its offset is
                                // dropped through .DateTime.
                                DateTimeOffset time = DateTimeOffset.Parse(dateString, new CultureInfo("en"));
                                eventDate = time.DateTime;

                                // The item's description becomes the state text and its reference
                                // goes into observacion; the status field is not used.
                                ClaseEstado currentEstado = new(item.description, eventDate);
                                currentEstado.observacion = eventDescription;
                                currentEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(currentEstado);
                            }
                        }

                        // Called with an empty list when the body deserializes to null.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Passes "be delivered" as a second list next to "delivered"; IsDelivered decides how
            // the two lists are applied.
            return IsDelivered(new List<string> { "delivered" }, new List<string> { "be delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;
            // The first element of estados is the current state; an empty list gives null.
            return estados.First();
        }

        public List<ClaseLocation> GetLocations()
        {
            // Delegates to the base with includeLastLocation set to false.
            return base.GetLocations(includeLastLocation: false);
        }
    }
    /// <summary>
    /// Root of the history JSON; each entry's property names match the keys status, description,
    /// created_at and reference.
    /// </summary>
    public class PackageXDELogistics
    {
        public List<XDELogisticsHistory> history { get; set; }
    }
    public class XDELogisticsHistory
    {
        public string status { get; set; }
        public string description { get; set; }
        public string created_at { get; set; }
        public string reference { get; set; }
    }
}
