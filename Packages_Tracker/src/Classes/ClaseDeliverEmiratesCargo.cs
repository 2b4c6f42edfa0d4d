/*
 * Holds five tracking parsers built on ClaseDeliverParser, plus the small classes that receive
 * their JSON. Each parser's Initialize sets the page URL, provider name, icon and colors, and
 * ChangeDataURL sets the URL again from the current tracking number. Update checks the network
 * first, then downloads the carrier's data and scrapes HTML or deserializes JSON into a list of
 * ClaseEstado. Every event is tagged through AddCaracteristics, and the list is handed to
 * CheckEstados. Update uses the shared state fields: error is 0 when the run started normally, -1
 * after an exception, and -2 when there is no network; isUpdating is true while a run is in
 * progress; errorString keeps the last raw response.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.Globalization;
using Packages_Tracker;

namespace Classes
{
    /// <summary>
    /// Tracks an air waybill in two requests. A GET of the tracking page supplies a request
    /// verification token, and a form POST then returns an HTML fragment whose header and event
    /// table are scraped by string searches.
    /// </summary>
    [DataContract]
    public class ClaseDeliverEmiratesCargo : ClaseDeliverParser
    {
        /// <summary>
        /// Passes six false flags to the base constructor. Initialize still runs, so the provider
        /// name, icon and colors are set even when no tracking number was given.
        /// </summary>
        public ClaseDeliverEmiratesCargo() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        /// <summary>
        /// The base constructor runs before this body, so numSeguimiento is already stored when
        /// Initialize runs.
        /// </summary>
        public ClaseDeliverEmiratesCargo(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// This URL does not depend on the tracking number, so Initialize and ChangeDataURL give
        /// the same value.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://www.skycargo.com/shipping-services/track-shipments/";
            nombreProv = "Emirates Cargo"; pathImage = "ms-appx:///Assets/Icons/emiratescargo-icon.png";
            providerColorBackground = "#FFD51920"; providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.skycargo.com/shipping-services/track-shipments/";
        }

        /// <summary>
        /// Returns after one full pass. isUpdating is cleared at the end on every path, because the
        /// catch absorbs exceptions instead of letting them escape. An empty POST body leaves error
        /// at 0 and does not call CheckEstados.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0; isUpdating = true; isUpdated = false;
                    ChangeDataURL();

                    // Decompression is enabled here to match the Accept-Encoding gzip header added
                    // below, so GetContent receives plain text.
                    HttpClientHandler hc = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    HttpClient client = new HttpClient(hc);
                    client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.skycargo.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // This GET is only needed for its HTML. The __RequestVerificationToken hidden
                    // input is read from it by GetValueFromInput and sent back in the form POST.
                    HttpResponseMessage response = await client.GetAsync("https://www.skycargo.com/shipping-services/track-shipments/");
                    string stringRespuesta = await GetContent(response, false, "UTF-8", false);
                    // Splits the number at its first dash: "176-12345678" gives airCode "176" and
                    // shippingNum "12345678". Without a dash, the whole number becomes shippingNum
                    // and the prefix falls back to "176".
                    string airCode = numSeguimiento.Contains("-") ? numSeguimiento.Substring(0, numSeguimiento.IndexOf("-")) : "176";
                    string shippingNum = numSeguimiento.Contains("-") ? numSeguimiento.Substring(numSeguimiento.IndexOf("-") + 1) : numSeguimiento;

                    // search-opt is fixed to "AWB", awbpre carries the prefix and docNumber the
                    // rest of the number. The other fields are sent with constant values.
                    PTFormUrlEncodedContent formContent = new PTFormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("__RequestVerificationToken", GetValueFromInput(stringRespuesta, "__RequestVerificationToken")),
                        new KeyValuePair<string, string>("search-opt", "AWB"),
                        new KeyValuePair<string, string>("awbpre", airCode),
                        new KeyValuePair<string, string>("docNumber", shippingNum),
                        new KeyValuePair<string, string>("jrnNumber", ""),
                        new KeyValuePair<string, string>("pageid", "19386"),
                        new KeyValuePair<string, string>("TrackShip", "false"),
                        new KeyValuePair<string, string>("X-Requested-With", "XMLHttpRequest")
                    });

                    HttpResponseMessage result = await client.PostAsync("https://www.skycargo.com/eksc/Surface/TrackShipment/TrackShipmentResult", formContent);
                    string stringResult = await GetContent(result, false, "UTF-8", false);

                    if (!string.IsNullOrEmpty(stringResult))
                    {
                        // The raw body is kept so that, if parsing later throws, the catch can
                        // prepend the exception text to it.
                        errorString = stringResult;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // If "results-block" is absent, IndexOf returns -1 and the +1 makes it 0,
                        // so the whole response is kept.
                        string stringConsulta = stringResult.Substring(stringResult.IndexOf("results-block") + 1);

                        // The origin and destination have their own try with an empty catch. A
                        // malformed header block then leaves senderAddress and receiverAddress
                        // unchanged and does not stop the event table from being read.
                        try
                        {
                            if (stringConsulta.Contains("Origin:"))
                            {
                                // Moves past the label, the next "<span" and its closing ">", then
                                // cuts at "</span>". For example, a label followed by a span with
                                // text " ABC " yields "ABC".
                                string _aux = stringConsulta.Substring(stringConsulta.IndexOf("Origin:"));
                                _aux = _aux.Substring(_aux.IndexOf("<span") + 1);
                                _aux = _aux.Substring(_aux.IndexOf(">") + 1);
                                _aux = _aux.Substring(0, _aux.IndexOf("</span>")).Trim();
                                // The airport name from ClaseAirport.GetAirportName and the raw
                                // code are passed to AddNewStringToLocation with " (" and ")" as
                                // the joining strings.
                                senderAddress = AddNewStringToLocation(ClaseAirport.GetAirportName(_aux), _aux, " (", ")");
                            }

                            if (stringConsulta.Contains("Destination:"))
                            {
                                string _aux = stringConsulta.Substring(stringConsulta.IndexOf("Destination:"));
                                _aux = _aux.Substring(_aux.IndexOf("<span") + 1);
                                _aux = _aux.Substring(_aux.IndexOf(">") + 1);
                                _aux = _aux.Substring(0, _aux.IndexOf("</span>")).Trim();
                                receiverAddress = AddNewStringToLocation(ClaseAirport.GetAirportName(_aux), _aux, " (", ")");
                            }
                        }
                        catch {}

                        // If "right-box" is missing, Substring(-1) throws. The outer catch then
                        // sets error to -1 and no events are stored.
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("right-box"));
                        int index = stringConsulta.IndexOf("<tr");
                        // Each pass consumes one table row and moves stringConsulta forward. index
                        // is the position of the next "<tr", or -1 to stop.
                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);

                            DateTime estadoTime = new DateTime();
                            string estado = string.Empty;
                            string sucursal = string.Empty;
                            string observacion = string.Empty;

                            // The first cell holds the status text inside a span.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                            // The first search moves into the second cell, and the second search
                            // stops at the start of the third cell, which holds the location div.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            sucursal = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();
                            // The location becomes "name (code)", with the name taken from
                            // ClaseAirport.GetAirportName.
                            sucursal = ClaseAirport.GetAirportName(sucursal) + " (" + sucursal + ")";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("date-time") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The text after the "date-time" marker is parsed with the English
                            // culture. .DateTime keeps the written clock time and drops any
                            // offset.
                            estadoTime = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim(), new CultureInfo("en")).DateTime;

                            // The "src-destn" span is read only when it appears before this row's
                            // "</tr". Otherwise a span from a later row would be taken. When
                            // "</tr" is missing, IndexOf returns -1 and the check fails.
                            if (stringConsulta.IndexOf("src-destn") != -1 && stringConsulta.IndexOf("src-destn") < stringConsulta.IndexOf("</tr"))
                            {
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("src-destn") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();
                            }

                            // Each event awaits GetCoordinatesFromLugar with its time and location
                            // in turn. The result is passed as the third ClaseEstado argument.
                            ClaseEstado estadoActual = new ClaseEstado(estado, estadoTime, await GetCoordinatesFromLugar(estadoTime, sucursal)) { observacion = observacion };
                            // Every event carries the provider name, icon, colors and tracking
                            // number, so it can be shown on its own later.
                            estadoActual.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estadoActual);

                            // Stops when the table's closing tag comes before the next "<tr", so
                            // rows after the table are not read.
                            index = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < index)
                            {
                                index = -1;
                            }
                        }

                        // The events go in the order they appear on the page, together with
                        // manualUpdate.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text goes in front of the response that was kept, so both can
                    // be read from errorString.
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else error = -2;

            isUpdating = false;
        }

        /// <summary>
        /// Delivery is decided by the base IsDelivered with the keyword "delivered" and null as the
        /// second argument.
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" }, null);
        }

        /// <summary>
        /// The first stored event counts as current; an empty list gives null. ClaseDeliverEmons
        /// uses the last event instead.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0) return estados.First();
            else return null;
        }

        /// <summary>
        /// Adds a parameterless GetLocations that calls the base overload with false.
        /// </summary>
        public List<ClaseLocation> GetLocations() { return base.GetLocations(false); }
    }

    /// <summary>
    /// Looks up the tracking number in two steps. A GET of the tracking page comes first, then a
    /// JSON POST whose reply is deserialized into PackageEmiratesPost and turned into one
    /// ClaseEstado per data entry.
    /// </summary>
    [DataContract]
    public class ClaseDeliverEmiratesPost : ClaseDeliverParser
    {
        public ClaseDeliverEmiratesPost() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverEmiratesPost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.epg.ae/esvc/services/track/index.xhtml?lang=en";
            nombreProv = "Emirates Post"; pathImage = "ms-appx:///Assets/Icons/emiratespost-icon.png";
            providerColorBackground = "#FF1B539E"; providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.epg.ae/esvc/services/track/index.xhtml?lang=en";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0; isUpdating = true; isUpdated = false;
                    ChangeDataURL();

                    HttpClientHandler hc = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    HttpClient client = new HttpClient(hc);
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.epg.ae");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The response to this GET is not read. The Referer header is added only after
                    // it, so only the POST below carries it.
                    HttpResponseMessage response = await client.GetAsync("https://www.epg.ae/esvc/services/track/index.xhtml?lang=en ");
                    client.DefaultRequestHeaders.Add("Referer", "https://www.epg.ae/web_track/?lang=en&_tknum=");

                    // The body is built by concatenation, so a number X is sent as {"track":"X"}.
                    StringContent httpContent = new StringContent("{\"track\":\"" + numSeguimiento + "\"}", Encoding.UTF8, "application/json");
                    HttpResponseMessage result = await client.PostAsync("https://www.epg.ae/web_track/api/post/tracking/getdetails", httpContent);
                    var content = result.Content;
                    string stringResult = null;
                    // The body is read straight from the stream with StreamReader rather than
                    // through GetContent. StreamReader's default UTF-8 decoding, with
                    // byte-order-mark detection, applies.
                    Stream responseStream = await content.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(responseStream))
                    {
                        stringResult = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(stringResult))
                    {
                        errorString = stringResult;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // If the reply has no data array, package.data is null. The foreach then
                        // throws and the catch sets error to -1.
                        PackageEmiratesPost package = JsonConvert.DeserializeObject<PackageEmiratesPost>(stringResult);

                        if (package != null)
                        {
                            foreach (var estado in package.data)
                            {
                                DateTime estadoTime = new DateTime();
                                string address = "";

                                // Dates are parsed with the English culture, and .DateTime keeps
                                // the written clock time.
                                estadoTime = DateTimeOffset.Parse(estado.date, new CultureInfo("en")).DateTime;
                                // Location and country are joined with ", " only when country is
                                // not empty. Location "A" with country "B" gives "A, B"; with an
                                // empty country it gives just "A".
                                address = estado.location + (string.IsNullOrEmpty(estado.country) ? "" : ", " + estado.country);

                                // remarks becomes the status text, and the joined address is used
                                // to look up coordinates.
                                ClaseEstado estadoActual = new ClaseEstado(estado.remarks, estadoTime, await GetCoordinatesFromLugar(estadoTime, address));
                                estadoActual.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(estadoActual);
                            }
                        }

                        // CheckEstados is called even when deserialization gave null, and then it
                        // gets an empty list.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else error = -2;

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" }, null);
        }

        /// <summary>
        /// The first stored event counts as current; an empty list gives null.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0) return estados.First();
            else return null;
        }
    }

    /// <summary>
    /// Receives the POST reply: a single "data" array whose elements map to EmiratesPostData.
    /// </summary>
    public class PackageEmiratesPost
    {
        public List<EmiratesPostData> data { get; set; }
    }

    /// <summary>
    /// All fields stay strings. Update parses date itself and joins location and country into one
    /// address.
    /// </summary>
    public class EmiratesPostData
    {
        public string date { get; set; }
        public string remarks { get; set; }
        public string country { get; set; }
        public string location { get; set; }
    }

    /// <summary>
    /// Unlike the other parsers here, this one passes true as the first base flag, and its
    /// constructor also takes a postal code. The code is forwarded under the name "codPostal" and
    /// posted as editempf_plz. Events come from an HTML history table, and sender and receiver are
    /// read from input values.
    /// </summary>
    [DataContract]
    public class ClaseDeliverEmons : ClaseDeliverParser
    {
        public ClaseDeliverEmons() : base(true, false, false, false, false, false)
        {
            Initialize();
        }

        /// <summary>
        /// The base constructor stores the number before Initialize builds the URL, which ends with
        /// numSeguimiento.
        /// </summary>
        public ClaseDeliverEmons(string nombre, string numSeguimiento, string codPostal) : base(nombre, numSeguimiento, codPostal, "codPostal")
        {
            Initialize();
        }

        private void Initialize()
        {
            // The tracking number is appended to the query, which is why ChangeDataURL rebuilds
            // the URL to follow a changed numSeguimiento.
            urlToNavigate = "https://tracking.emons.de/inform/WRGenServlet?WrORDER=DRILLDOWNJOB&WrJOB=TrackAndTrace.Sendungsverfolgung&NVE=" + numSeguimiento;
            nombreProv = "Emons"; pathImage = "ms-appx:///Assets/Icons/emons-icon.png";
            providerColorBackground = "#FFCC0000"; providerColorForeground = "#FFFFFCE8";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://tracking.emons.de/inform/WRGenServlet?WrORDER=DRILLDOWNJOB&WrJOB=TrackAndTrace.Sendungsverfolgung&NVE=" + numSeguimiento;
        }

        /// <summary>
        /// Uses early returns instead of nesting. No network gives error -2, and an empty reply
        /// gives error -1; the other parsers leave error at 0 for an empty reply.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                error = -2;
                isUpdating = false;
                return;
            }

            try
            {
                error = 0; isUpdating = true; isUpdated = false;
                ChangeDataURL();

                HttpClientHandler hc = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                HttpClient client = new HttpClient(hc);
                // The headers imitate a browser form submission from the same page. Referer and
                // Origin point at the tracking site.
                client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.7");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Referer", "https://tracking.emons.de/inform/WRGenServlet?WrORDER=DRILLDOWNJOB&WrJOB=TrackAndTrace.Sendungsverfolgung&NVE=" + numSeguimiento);
                client.DefaultRequestHeaders.Add("Origin", "https://tracking.emons.de");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "document");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "navigate");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");
                client.DefaultRequestHeaders.Add("Sec-Fetch-User", "?1");
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                // Only editNVE, which is the tracking number, and editempf_plz, which is the
                // postal code, carry values. The other form fields are sent empty.
                FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("Button", "form"),
                    new KeyValuePair<string, string>("editKundennummer", ""),
                    new KeyValuePair<string, string>("editVers_Auftragsnummer_1", ""),
                    new KeyValuePair<string, string>("editProjektnummer", ""),
                    new KeyValuePair<string, string>("editVers_Auftragsnummer_2", ""),
                    new KeyValuePair<string, string>("editNVE", numSeguimiento),
                    new KeyValuePair<string, string>("editempf_plz", codPostal)
                });

                HttpResponseMessage result = await client.PostAsync("https://tracking.emons.de/inform/WRGenServlet?WrORDER=DRILLDOWNJOB&WrJOB=TrackAndTrace.Sendungsverfolgung&NVE=" + numSeguimiento, formContent);
                string stringResult = await GetContent(result, false, "UTF-8", false);

                if (string.IsNullOrEmpty(stringResult))
                {
                    isUpdating = false;
                    error = -1;
                    return;
                }

                errorString = stringResult;
                List<ClaseEstado> _estados = new List<ClaseEstado>();

                // Each of the four header fields is found by its key, then the next "value", then
                // the text between the following pair of quotes. For example,
                // name="gVersender_Name" value="X" gives "X". Each has its own try, so a broken
                // field only leaves that one property unchanged.
                string palabraClave = "gVersender_Name";
                if (stringResult.Contains(palabraClave))
                {
                    try
                    {
                        string _aux = stringResult.Substring(stringResult.IndexOf(palabraClave));
                        _aux = _aux.Substring(_aux.IndexOf("value"));
                        _aux = _aux.Substring(_aux.IndexOf("\"") + 1);
                        sender = _aux.Substring(0, _aux.IndexOf("\""));
                    }
                    catch {}
                }

                palabraClave = "Versender_ORT";
                if (stringResult.Contains(palabraClave))
                {
                    try
                    {
                        string _aux = stringResult.Substring(stringResult.IndexOf(palabraClave));
                        _aux = _aux.Substring(_aux.IndexOf("value"));
                        _aux = _aux.Substring(_aux.IndexOf("\"") + 1);
                        senderAddress = _aux.Substring(0, _aux.IndexOf("\""));
                    }
                    catch {}
                }

                palabraClave = "gEmpf_Name";
                if (stringResult.Contains(palabraClave))
                {
                    try
                    {
                        string _aux = stringResult.Substring(stringResult.IndexOf(palabraClave));
                        _aux = _aux.Substring(_aux.IndexOf("value"));
                        _aux = _aux.Substring(_aux.IndexOf("\"") + 1);
                        receiver = _aux.Substring(0, _aux.IndexOf("\""));
                    }
                    catch {}
                }

                palabraClave = "gEmpf_Ort";
                if (stringResult.Contains(palabraClave))
                {
                    try
                    {
                        string _aux = stringResult.Substring(stringResult.IndexOf(palabraClave));
                        _aux = _aux.Substring(_aux.IndexOf("value"));
                        _aux = _aux.Substring(_aux.IndexOf("\"") + 1);
                        receiverAddress = _aux.Substring(0, _aux.IndexOf("\""));
                    }
                    catch {}
                }

                // The last "resultBodyHistory" is used. If it is absent, -1 + 1 gives 0 and the
                // whole reply is kept.
                stringResult = stringResult.Substring(stringResult.LastIndexOf("resultBodyHistory") + 1);
                // The loop starts at the first "</tr", so the cells read next belong to the row
                // after it, and the first row is skipped.
                int index = stringResult.IndexOf("</tr");

                while (index != -1)
                {
                    stringResult = stringResult.Substring(index);

                    DateTime estadoTime = new DateTime();
                    string estado = string.Empty;
                    string subEstado = string.Empty;
                    string sucursal = string.Empty;

                    // Each cell is read by moving past "<td", then ">", then cutting at "</td>".
                    stringResult = stringResult.Substring(stringResult.IndexOf("<td") + 1);
                    stringResult = stringResult.Substring(stringResult.IndexOf(">") + 1);
                    subEstado = stringResult.Substring(0, stringResult.IndexOf("</td>")).Trim();

                    stringResult = stringResult.Substring(stringResult.IndexOf("<td") + 1);
                    stringResult = stringResult.Substring(stringResult.IndexOf(">") + 1);
                    sucursal = stringResult.Substring(0, stringResult.IndexOf("</td>")).Trim();

                    stringResult = stringResult.Substring(stringResult.IndexOf("<td") + 1);
                    stringResult = stringResult.Substring(stringResult.IndexOf(">") + 1);
                    // The third cell becomes the status text.
                    estado = stringResult.Substring(0, stringResult.IndexOf("</td>")).Trim();

                    stringResult = stringResult.Substring(stringResult.IndexOf("<td"));
                    stringResult = stringResult.Substring(stringResult.IndexOf(">") + 1);
                    sucursal = stringResult.Substring(0, stringResult.IndexOf("</td>")).Trim();

                    stringResult = stringResult.Substring(stringResult.IndexOf("<td"));
                    stringResult = stringResult.Substring(stringResult.IndexOf(">") + 1);
                    // The fifth cell is the date, parsed with the French culture, so a dd/MM/yyyy
                    // value is read day first.
                    estadoTime = DateTimeOffset.Parse(stringResult.Substring(0, stringResult.IndexOf("</td>")).Trim().Trim(), new CultureInfo("fr")).DateTime;

                    // No coordinate lookup is made here, unlike the other parsers, so the event is
                    // built with status and time only.
                    ClaseEstado estadoActual = new ClaseEstado(estado, estadoTime);
                    estadoActual.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                    _estados.Add(estadoActual);

                    // The loop stops once "</table" comes before the next "<tr", or when there is
                    // no further "<tr".
                    index = stringResult.IndexOf("<tr");
                    if (stringResult.IndexOf("</table") < index)
                    {
                        index = -1;
                    }
                }

                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                errorString = $"ex: {ex}{Environment.NewLine}{errorString}";
                error = -1;
            }
            isUpdating = false;
        }

        /// <summary>
        /// The last stored event counts as current, the opposite of the other parsers here; an
        /// empty list gives null.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0) return estados.Last();
            else return null;
        }

        /// <summary>
        /// Delivery is decided by the base IsDelivered matching the keyword "zugestellt".
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "zugestellt" }, null);
        }
    }

    /// <summary>
    /// Scrapes one HTML page fetched with the tracking number in the query. When the destination
    /// country is Brazil, it also records ClaseDeliverCorreios and the same number in
    /// AddNewParserProvider and AddNewParserNumSeg.
    /// </summary>
    [DataContract]
    public class ClaseDeliverEMPS : ClaseDeliverParser
    {
        public ClaseDeliverEMPS() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverEMPS(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "http://www.empsexpress.com/IrobotBox/TrackingNoSerach/Index.aspx?TrackingNo=" + numSeguimiento;
            nombreProv = "EMPS"; pathImage = "ms-appx:///Assets/Icons/emps-icon.png";
            providerColorBackground = "#FF333776"; providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.empsexpress.com/IrobotBox/TrackingNoSerach/Index.aspx?TrackingNo=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0; isUpdating = true; isUpdated = false;
                    ChangeDataURL();

                    HttpClientHandler hc = new HttpClientHandler();
                    hc.AutomaticDecompression = DecompressionMethods.GZip;
                    // The collection initializer adds these headers to DefaultRequestHeaders,
                    // which has the same effect as calling Add for each one.
                    HttpClient client = new HttpClient(hc)
                    {
                        DefaultRequestHeaders =
                    {
                        { "Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8" },
                        { "Accept-Encoding", "gzip" },
                        { "User-Agent", App.agent },
                        { "Host", "www.empsexpress.com" },
                        { "Connection", "Keep-Alive" }
                    }
                    };

                    HttpResponseMessage response = await client.GetAsync("http://www.empsexpress.com/IrobotBox/TrackingNoSerach/Index.aspx?TrackingNo=" + numSeguimiento);
                    string stringRespuesta = await GetContent(response, false, "UTF-8", false);

                    if (!string.IsNullOrEmpty(stringRespuesta))
                    {
                        errorString = stringRespuesta;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        string stringConsulta;

                        // Parsing starts just after the last "delivery_track". If that marker is
                        // absent, -1 + 1 gives 0 and the whole page is kept.
                        stringConsulta = stringRespuesta.Substring(stringRespuesta.LastIndexOf("delivery_track") + 1);
                        if (stringConsulta.Contains("Destination Country"))
                        {
                            // The country is the text after the label's next ">" up to "</span".
                            // It is compared in lower case, so "Brazil" and "BRAZIL" both match.
                            string pais = stringConsulta.Substring(stringConsulta.IndexOf("Destination Country"));
                            pais = pais.Substring(pais.IndexOf(">") + 1);
                            pais = pais.Substring(0, pais.IndexOf("</span"));
                            if (pais.ToLower() == "brazil")
                            {
                                AddNewParserProvider = nameof(ClaseDeliverCorreios);
                                AddNewParserNumSeg = numSeguimiento;
                            }
                        }

                        // Each event block begins with "delivery_p6". Its first div holds the time
                        // and its second div the description.
                        int index = stringConsulta.IndexOf("delivery_p6");
                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);
                            DateTime estadoTime = new DateTime();
                            string horaUTC = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Any <i> and </i> tags are removed before parsing. An empty time
                            // leaves estadoTime at default(DateTime), which is year 1.
                            horaUTC = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Replace("<i>", "").Replace("</i>", "").Trim();
                            if (!string.IsNullOrEmpty(horaUTC))
                            {
                                // The time is parsed with the "zh" culture, and .DateTime keeps
                                // the written clock time.
                                estadoTime = DateTimeOffset.Parse(horaUTC, new CultureInfo("zh")).DateTime;
                            }
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            // The text of the second div becomes the status text.
                            ClaseEstado estadoActual = new ClaseEstado(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim(), estadoTime);
                            estadoActual.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estadoActual);

                            // Unlike the table parsers, there is no end-of-table check. The loop
                            // runs until no further "delivery_p6" follows.
                            index = stringConsulta.IndexOf("delivery_p6");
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
            else error = -2;

            isUpdating = false;
        }

        /// <summary>
        /// Delivery is decided by the base IsDelivered with the keyword "delivered".
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" }, null);
        }

        /// <summary>
        /// The first stored event counts as current; an empty list gives null.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0) return estados.First();
            else return null;
        }
    }

    /// <summary>
    /// Reads a JSON order list from an API. The reply's object key is the tracking number itself,
    /// so the text is rewritten before deserialization. Delivery is judged from a DELIVERED history
    /// entry rather than a keyword.
    /// </summary>
    [DataContract]
    public class ClaseDeliverEntrego : ClaseDeliverParser
    {
        public ClaseDeliverEntrego() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverEntrego(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://track.entrego.org/search?q=" + numSeguimiento;
            nombreProv = "Entrego"; pathImage = "ms-appx:///Assets/Icons/entrego-icon.png";
            providerColorBackground = "#FF044F7C"; providerColorForeground = "#FFEF7724";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://track.entrego.org/search?q=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0; isUpdating = true; isUpdated = false;
                    ChangeDataURL();

                    HttpClientHandler hc = new HttpClientHandler();
                    hc.AutomaticDecompression = DecompressionMethods.GZip;
                    // The Host header names the API server, while Referer and Origin name the
                    // tracking site.
                    HttpClient client = new HttpClient(hc)
                    {
                        DefaultRequestHeaders =
                    {
                        { "Accept", "application/json" },
                        { "Accept-Encoding", "gzip" },
                        { "User-Agent", App.agent },
                        { "Host", "294yl0uj6j.execute-api.ap-southeast-1.amazonaws.com" },
                        { "Referer", "https://track.entrego.org/" },
                        { "Origin", "https://track.entrego.org" },
                        { "Connection", "Keep-Alive" }
                    }
                    };

                    HttpResponseMessage response = await client.GetAsync("https://294yl0uj6j.execute-api.ap-southeast-1.amazonaws.com/live/v1/orders?tracking_numbers=" + numSeguimiento);
                    string stringRespuesta = await GetContent(response, false, "UTF-8", false);

                    if (!string.IsNullOrEmpty(stringRespuesta))
                    {
                        errorString = stringRespuesta;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // The number is replaced with "EVENTS" so that the per-order key matches
                        // PackageEntrego.EVENTS; for example, [{"X1":{...}}] becomes
                        // [{"EVENTS":{...}}]. The hyphenated keys are renamed to underscores so
                        // they match the C# property names.
                        stringRespuesta = stringRespuesta.Replace(numSeguimiento, "EVENTS").Replace("expected-delivery-date", "expected_delivery_date").Replace("last-updated", "last_updated").Replace("event-message", "event_message");
                        List<PackageEntrego> entregos = JsonConvert.DeserializeObject<List<PackageEntrego>>(stringRespuesta);
                        // Only the first order is used. A null or empty list gives no events, and
                        // CheckEstados then gets an empty list.
                        if (entregos != null && entregos.Count > 0)
                        {
                            EntregoEvents events = entregos.First().EVENTS;

                            // auxBool is cleared for each non-empty reply and set again only if a
                            // DELIVERED entry is found. IsEntregado returns this flag.
                            auxBool = false;
                            // timeEstimated is changed only when the reply has an expected
                            // delivery date, which is parsed with the English culture.
                            if (!string.IsNullOrEmpty(events.info.expected_delivery_date))
                            {
                                DateTimeOffset aux = DateTimeOffset.Parse(events.info.expected_delivery_date, new CultureInfo("en"));
                                timeEstimated = aux.DateTime;
                            }

                            // Each history entry is checked for the keys NEW, RECEIVED_AT_HUB,
                            // IN_TRANSIT, DELIVERY_PENDING and DELIVERED, in that order. The first
                            // key found is used, so an entry holding two of them gives only the
                            // earlier one.
                            foreach (var history in events.history)
                            {
                                DateTime estadoTime = new DateTime();
                                string estado = string.Empty;

                                bool gotData = false;

                                if (history.NEW != null)
                                {
                                    gotData = true;
                                    estadoTime = DateTimeOffset.Parse(history.NEW.last_updated, new CultureInfo("en")).DateTime;
                                    estado = history.NEW.event_message;
                                }
                                else if (history.RECEIVED_AT_HUB != null)
                                {
                                    gotData = true;
                                    estadoTime = DateTimeOffset.Parse(history.RECEIVED_AT_HUB.last_updated, new CultureInfo("en")).DateTime;
                                    estado = history.RECEIVED_AT_HUB.event_message;
                                }
                                else if (history.IN_TRANSIT != null)
                                {
                                    gotData = true;
                                    estadoTime = DateTimeOffset.Parse(history.IN_TRANSIT.last_updated, new CultureInfo("en")).DateTime;
                                    estado = history.IN_TRANSIT.event_message;
                                }
                                else if (history.DELIVERY_PENDING != null)
                                {
                                    gotData = true;
                                    estadoTime = DateTimeOffset.Parse(history.DELIVERY_PENDING.last_updated, new CultureInfo("en")).DateTime;
                                    estado = history.DELIVERY_PENDING.event_message;
                                }
                                else if (history.DELIVERED != null)
                                {
                                    gotData = true;
                                    auxBool = true;
                                    estadoTime = DateTimeOffset.Parse(history.DELIVERED.last_updated, new CultureInfo("en")).DateTime;
                                    estado = history.DELIVERED.event_message;
                                }

                                // gotData is false when none of the five keys is present, and such
                                // an entry adds no event.
                                if (gotData)
                                {
                                    ClaseEstado estadoActual = new ClaseEstado(estado, estadoTime);
                                    estadoActual.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                    _estados.Add(estadoActual);
                                }
                            }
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
            else error = -2;

            isUpdating = false;
        }

        /// <summary>
        /// Returns the flag set during the last Update with a non-empty reply, not a keyword match
        /// on the stored events.
        /// </summary>
        public override bool IsEntregado()
        {
            return auxBool;
        }

        /// <summary>
        /// The first stored event counts as current; an empty list gives null.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0) return estados.First();
            else return null;
        }
    }

    /// <summary>
    /// EVENTS only exists after Update has replaced the tracking-number key with "EVENTS".
    /// </summary>
    public class PackageEntrego
    {
        public EntregoEvents EVENTS { get; set; }
    }

    /// <summary>
    /// info holds the expected delivery date, and history holds one entry per status change.
    /// </summary>
    public class EntregoEvents
    {
        public EntregoInfo info { get; set; }
        public List<EntregoHistory> history { get; set; }
    }

    /// <summary>
    /// The date stays a string until Update parses it with the English culture.
    /// </summary>
    public class EntregoInfo
    {
        public string expected_delivery_date { get; set; }
    }
}
