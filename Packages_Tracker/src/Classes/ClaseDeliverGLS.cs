/*
 * Tracks a parcel by number against one of four carrier endpoints and turns each answer into a
 * list of ClaseEstado entries. Update picks the endpoint by matching the tracking number against
 * three regular expressions, and anything that matches none of them goes to the generic JSON
 * service. Each private branch method adds its own headers to a fresh HttpClient, parses HTML or
 * JSON and returns the states, which Update passes to CheckEstados. The methods share inherited
 * fields: urlToNavigate, errorString (which holds the raw response), timeEstimated, and auxBool,
 * the delivered flag that IsEntregado returns. The small classes at the end are the JSON shapes
 * that Newtonsoft fills.
 */
using Android.OS;
using Android.Views;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Classes
{
    /// <summary>
    /// Both constructors end in Initialize, so the provider name, icon, colours and default web URL
    /// are set whichever constructor builds the object.
    /// </summary>
    [DataContract]
    public class ClaseDeliverGLS : ClaseDeliverParser
    {
        public ClaseDeliverGLS() : base(true, false, false, false,
            false, false)
        {
            Initialize();
        }

        public ClaseDeliverGLS(string nombre, string numSeguimiento, string codPostal) : base(nombre,
            numSeguimiento, codPostal, "codPostal")
        {
            Initialize();
        }

        /// <summary>
        /// Sets the fixed provider data. The URL built here uses numSeguimiento as it is at
        /// construction time, and ChangeDataURL rebuilds it later from the current value.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://gls-group.eu/EU/en/parcel-tracking?match=" + numSeguimiento;
            nombreProv = "GLS";
            nombreProvFix = "ClaseDeliverGLS";
            pathImage = "ms-appx:///Assets/Icons/gls-icon.png";
            providerColorBackground = "#FF1520AB";
            providerColorForeground = "#FFF8B514";
        }

        /// <summary>
        /// Rebuilds the public tracking URL from the current numSeguimiento. Update calls this
        /// first, and the branch methods may then replace urlToNavigate with their own site's page.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://gls-group.eu/EU/en/parcel-tracking?match=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network the update ends at once with error -2, and isUpdated and the
            // stored states are left untouched.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                error = -2;
                isUpdating = false;
                return;
            }

            try
            {
                // Status is reset before any request: error stays 0 unless the catch below sets it
                // to -1.
                error = 0;
                isUpdating = true;
                isUpdated = false;

                ChangeDataURL();

                // A new handler and client are built on every update, so the headers each branch
                // adds to DefaultRequestHeaders never pile up from an earlier call. Gzip responses
                // are decompressed by the handler.
                HttpClientHandler handlerRedirect = new HttpClientHandler
                {
                    AllowAutoRedirect = true,
                    AutomaticDecompression = System.Net.DecompressionMethods.GZip,
                };

                HttpClient client = new HttpClient(handlerRedirect);
                
                // Patterns (https://gls-group.eu/GROUP/images/eu_overview_tcm102-1075099.pdf)
                Regex regex = new Regex(@"^[A-Z][A-Z][0-9]{9}$|^[A-Z][0-9]{10}$");
                Regex regex2 = new Regex(@"^[A-Z]{2}[0-9]{7}-[0-9]{5}$|^[A-Z]{2}[0-9][A-Z][0-9]{6}$");
                Regex regex3 = new Regex(@"^GLS[0-9]{17}$");
                // The patterns are anchored and choose the branch. Two letters and nine digits, or
                // one letter and ten digits (AB123456789, A1234567890), go to UpdateGLSItaly. Two
                // letters, seven digits, a dash and five digits, or two letters, a digit, a letter
                // and six digits (AB1234567-12345, AB1C123456), go to UpdateGSO. GLS followed by
                // seventeen digits goes to UpdateGLSUS, and anything else goes to UpdateGLS.
                Match match = regex.Match(numSeguimiento);
                Match match2 = regex2.Match(numSeguimiento);
                Match match3 = regex3.Match(numSeguimiento);

                List<ClaseEstado> _estados = new List<ClaseEstado>();

                // Parcels from Italy
                if (match.Success)
                    _estados = await UpdateGLSItaly(client);
                else if (match2.Success)
                    _estados = await UpdateGSO(client);
                else if (match3.Success)
                    _estados = await UpdateGLSUS(client);
                else
                    _estados = await UpdateGLS(client);

                // This line is reached only when the branch returned without throwing, and
                // CheckEstados receives the new list together with manualUpdate.
                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                // The exception text is put in front of errorString, which the branch methods set
                // to the raw response before parsing, so the exception and the response end up
                // stored together.
                errorString = "ex: " + ex.ToString() + Environment.NewLine + errorString;
                error = -1;
            }

            // This runs after success and after a caught exception alike, so isUpdating never
            // stays true once Update returns.
            isUpdating = false;
        }

        private async Task<List<ClaseEstado>> UpdateGLSItaly(HttpClient client)
        {
            // For these numbers the browser URL becomes the Italian search page for the same
            // tracking number.
            urlToNavigate = "https://www.gls-italy.com/?option=com_gls&view=track_e_trace&mode=search&numero_spedizione=" + numSeguimiento + "&tipo_codice=nazionale";

            client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
            client.DefaultRequestHeaders.Add("User-Agent", App.agent);
            client.DefaultRequestHeaders.Add("Host", "www.gls-italy.com");
            client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

            HttpResponseMessage response = await client.GetAsync("https://www.gls-italy.com/?option=com_gls&view=track_e_trace&mode=search&numero_spedizione=" + numSeguimiento + "&tipo_codice=nazionale");
            string responseString = await GetContent(response, false);

            // An empty body is treated as a failure and surfaces in the catch in Update as error
            // -1.
            if (String.IsNullOrEmpty(responseString))
                throw new Exception();

            errorString = responseString;

            List<ClaseEstado> _estados = new List<ClaseEstado>();
            // auxBool starts false and becomes true as soon as any row's state contains
            // consegnata.
            auxBool = false;

            // Everything up to and including the first character of the esitoSpedizioneRS marker
            // is dropped. The rows are then read by cutting the string forward one cell at a time.
            string stringConsulta = responseString.Substring(responseString.IndexOf("esitoSpedizioneRS") + 1);
            // Let's iterate
            int indexEstado = stringConsulta.IndexOf("</tr");

            while (indexEstado != -1)
            {
                stringConsulta = stringConsulta.Substring(indexEstado);

                // The date stays the default DateTime when the first cell is empty.
                DateTime fecha = new DateTime();

                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                string dateString = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                // Times use dots, so 14.30 becomes 14:30 before parsing with Italian culture.
                if (!String.IsNullOrEmpty(dateString))
                    fecha = DateTimeOffset.Parse(dateString.Replace(".", ":"), new System.Globalization.CultureInfo("it")).DateTime;

                // The next three cells are the place (with &nbsp; turned into spaces), the state
                // and the remark. Each is read as the text between the cell's first '>' and its
                // '</td>'.
                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                string lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");

                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                string estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                string observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                // A remark that contains an anchor tag is replaced by an empty string.
                if (observacion.Contains("<a"))
                    observacion = string.Empty;

                auxBool = auxBool || estado.ToLower().Contains("consegnata");

                ClaseEstado claseEstado = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                claseEstado.observacion = observacion;
                _estados.Add(claseEstado);


                // The next row starts at the next '<tr'. If '</table>' comes before it, or is not
                // found at all (-1 is smaller than any real index), the loop ends.
                indexEstado = stringConsulta.IndexOf("<tr");

                if (stringConsulta.IndexOf("</table>") < indexEstado)
                    indexEstado = -1;
            }

            return _estados;
        }

        private async Task<List<ClaseEstado>> UpdateGSO(HttpClient client)
        {
            // The browser URL stays on the generic page while the data below comes from two other
            // sites.
            urlToNavigate = "https://gls-group.eu/EU/en/parcel-tracking?match=" + numSeguimiento;

            client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
            client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
            client.DefaultRequestHeaders.Add("User-Agent", App.agent);

            // First request to get characteristics
            HttpResponseMessage response = await client.GetAsync("https://www.gso.com/Trackshipment?TrackingNumbers=" + numSeguimiento);
            string responseFirstString = await GetContent(response, false);

            // The same client is reused for the second request, so its Accept header is swapped
            // for a JSON one and AJAX-style headers are added.
            client.DefaultRequestHeaders.Remove("Accept");
            client.DefaultRequestHeaders.Add("Accept", "application/json, text/javascript, */*; q=0.01");
            client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
            client.DefaultRequestHeaders.Add("Referer", "https://www.gls-us.com/Tracking/PackageDetail");

            // Second request to get array of package notes

            // To generate unique numbers
            string numRandom = Converters.GetTimeStampFromDateTime(DateTime.UtcNow, false).ToString();

            // The form asks for page 1 with at most 8 rows in ascending order, and nd carries the
            // current UTC timestamp so that each request differs.
            FormUrlEncodedContent content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("_search", "false"),
                new KeyValuePair<string, string>("nd", numRandom),
                new KeyValuePair<string, string>("rows", "8"),
                new KeyValuePair<string, string>("page", "1"),
                new KeyValuePair<string, string>("sidx", ""),
                new KeyValuePair<string, string>("sord", "asc"),
            });

            response = await client.PostAsync("https://www.gls-us.com/Tracking/TrasitNotes", content);
            string responseString = await GetContent(response, false);

            // The first response is checked only after both requests have been made. errorString
            // then keeps both bodies, joined by a separator line.
            if (String.IsNullOrEmpty(responseFirstString))
                throw new Exception();

            errorString = responseFirstString + Environment.NewLine + Environment.NewLine +
                "GSO ----------------------" + Environment.NewLine + responseString;

            List<ClaseEstado> _estados = new List<ClaseEstado>();
            auxBool = false;

            // First Request

            string stringConsulta = responseFirstString.Substring(responseFirstString.IndexOf("Shipment Tracking Information") + 1);

            // The status is the text of the first span after the Delivery Status label. The parcel
            // counts as delivered only if that text, trimmed and lowercased, is exactly delivered.
            if (stringConsulta.Contains("Delivery Status"))
            {
                // Get Delivery
                string stringStatus = stringConsulta.Substring(stringConsulta.IndexOf("Delivery Status") + 1);
                stringStatus = stringStatus.Substring(stringStatus.IndexOf("<span"));
                stringStatus = stringStatus.Substring(stringStatus.IndexOf(">") + 1);
                string strDelivery = stringStatus.Substring(0, stringStatus.IndexOf("</span>")).Trim().ToLower();

                auxBool = strDelivery == "delivered";
            }
            // The Delivery Date span is parsed with English culture. If the span is missing or the
            // parse fails, timeEstimated keeps its previous value.
            if (stringConsulta.Contains("Delivery Date"))
            {
                try
                {
                    // Get estimated time
                    string stringDate = stringConsulta.Substring(stringConsulta.IndexOf("Delivery Date") + 1);
                    stringDate = stringDate.Substring(stringDate.IndexOf("<span"));
                    stringDate = stringDate.Substring(stringDate.IndexOf(">") + 1);
                    string strDelivery = stringDate.Substring(0, stringDate.IndexOf("</span>")).Trim().ToLower();
                    DateTimeOffset date = DateTimeOffset.Parse(strDelivery, new System.Globalization.CultureInfo("en"));
                    timeEstimated = date.DateTime;
                }
                catch { }
            }

            // Second Request

            if (String.IsNullOrEmpty(responseString))
                throw new Exception();

            PackageGSO packageGSO = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageGSO>(responseString);

            // A null body, null rows or an empty row list all throw, which Update turns into error
            // -1.
            if (packageGSO == null || packageGSO.rows == null || packageGSO.rows.Count == 0)
                throw new Exception();

            // Each row's cells are positional: 0 is the time, 1 the place and 2 the state. The
            // entry is created when cell 2 is reached, so a row with fewer than three cells adds
            // nothing, and cells after the third are ignored.
            foreach (GSORows row in packageGSO.rows)
            {
                if (row.cell == null)
                    continue;

                int counter = 0;
                DateTime fecha = new DateTime();
                string estado = "";
                string lugar = "";

                foreach (string str in row.cell)
                {
                    switch (counter)
                    {
                        // Time
                        case 0:
                            fecha = DateTimeOffset.Parse(str, new System.Globalization.CultureInfo("en")).DateTime;
                            break;

                        // Location
                        case 1:
                            lugar = str;
                            break;

                        // State
                        case 2:
                            estado = str;
                            ClaseEstado claseEstado = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(claseEstado);

                            break;
                    }

                    counter++;
                }
            }
            
            return _estados;
        }

        private async Task<List<ClaseEstado>> UpdateGLSUS(HttpClient client)
        {
            urlToNavigate = "https://www.gls-us.com/Tracking";

            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
            client.DefaultRequestHeaders.Add("User-Agent", App.agent);
            client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
            client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
            client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
            client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");
            client.DefaultRequestHeaders.Add("Referer", "https://www.gls-us.com/track-and-trace");
            client.DefaultRequestHeaders.Add("Origin", "https://www.gls-us.com");

            // The JSON body is built by putting the tracking number into a fixed template string.
            StringContent content = new StringContent("{\"trackingNumbers\":\"" + numSeguimiento + "\",\"isFreight\":false}", Encoding.UTF8, "application/json");

            HttpResponseMessage response = await client.PostAsync("https://www.gls-us.com/api/tracking/trackshipmentsbytrackingnumbers", content);
            string responseString = await GetContent(response, false);

            if (String.IsNullOrEmpty(responseString))
                throw new Exception();

            errorString = responseString;

            List<ClaseEstado> _estados = new List<ClaseEstado>();
            auxBool = false;
            
            PackageGLSUS packageGLS = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageGLSUS>(responseString);

            // Only the first shipment is read. Its status decides delivery, its estimated date
            // sets timeEstimated if it parses, and each of its transit details becomes one state.
            if (packageGLS == null || packageGLS.shipments == null || packageGLS.shipments.Count == 0)
                throw new Exception();

            auxBool = packageGLS.shipments.First().status.ToLower() == "delivered";

            // Get estimated time
            try
            {
                DateTimeOffset date = DateTimeOffset.Parse(packageGLS.shipments.First().estimatedDeliveryDate, new System.Globalization.CultureInfo("en"));
                timeEstimated = date.DateTime;
            }
            catch { }

            // Each event time is parsed with English culture, and a failed parse here throws and
            // ends the whole update with error -1.
            foreach (GLSUSTransitDetails transitDetails in packageGLS.shipments.First().transitDetails)
            {
                string estado = transitDetails.eventDetails;

                DateTimeOffset date = DateTimeOffset.Parse(transitDetails.eventDateTime, new System.Globalization.CultureInfo("en"));
                DateTime fecha = date.DateTime;

                ClaseEstado claseEstado = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, transitDetails.location));
                claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                _estados.Add(claseEstado);
            }

            return _estados;
        }

        private async Task<List<ClaseEstado>> UpdateGLS(HttpClient client)
        {
            // The first two letters of the app culture choose the browser page (German for de,
            // English otherwise). They are also the culture for every date parse below.
            string locale = App.currentCulture.Substring(0, 2);

            if (locale == "de")
                urlToNavigate = "https://gls-group.eu/DE/de/paketverfolgung?match=" + numSeguimiento;
            else
                urlToNavigate = "https://gls-group.eu/EU/en/parcel-tracking?match=" + numSeguimiento;

            client.DefaultRequestHeaders.Add("Accept", "application/json");
            client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
            client.DefaultRequestHeaders.Add("User-Agent", App.agent);
            client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
            client.DefaultRequestHeaders.Add("Referer", "https://gls-group.com/GROUP/en/parcel-tracking");
            client.DefaultRequestHeaders.Add("Set-Fetch-Dest", "empty");
            client.DefaultRequestHeaders.Add("Set-Fetch-Mode", "cors");
            client.DefaultRequestHeaders.Add("Set-Fetch-Site", "same-origin");

            string numRandom = (Converters.GetTimeStampFromDateTime(DateTime.Now, false)).ToString();

            // Only the first 11 characters of a longer number are sent, so a 12-character number
            // loses its last character, while shorter numbers go as they are. The current
            // timestamp goes in millis, and the postal code is sent alongside.
            HttpResponseMessage response = await client.GetAsync("https://gls-group.com/app/service/open/rest/GROUP/en/rstt028/" + (numSeguimiento.Length >= 11 ? numSeguimiento.Substring(0, 11) : numSeguimiento) + "?caller=witt002&millis=" + numRandom + "&postalCode=" + codPostal);
            string responseString = await GetContent(response, false);

            if (String.IsNullOrEmpty(responseString))
                throw new Exception();

            errorString = responseString;

            List<ClaseEstado> _estados = new List<ClaseEstado>();

            PackageGLS packageGLS = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageGLS>(responseString);

            if (packageGLS == null)
                throw new Exception();

            // The parcel counts as delivered when the progress bar reaches level 100 or its status
            // text reads delivered in any letter case.
            auxBool = (packageGLS.progressBar.level == 100) || packageGLS.progressBar.statusText.ToLower() == "delivered";

            if (packageGLS.arrivalTime != null && !String.IsNullOrEmpty(packageGLS.arrivalTime.value))
            {
                // Get estimated time
                try
                {
                    // '#' is removed and 'at' becomes a space before parsing. A failed parse
                    // leaves timeEstimated unchanged.
                    DateTimeOffset date = DateTimeOffset.Parse(packageGLS.arrivalTime.value.Replace("#", "").Replace("at", " "), new System.Globalization.CultureInfo(locale));
                    timeEstimated = date.DateTime;
                }
                catch { }
            }

            foreach (GLSHistory gLSData in packageGLS.history)
            {
                string estado = gLSData.evtDscr;

                // Date and time arrive as separate strings, so the date part of the first parse is
                // combined with the hour, minute and second of the second parse.
                DateTimeOffset date = DateTimeOffset.Parse(gLSData.date, new System.Globalization.CultureInfo(locale));
                DateTime fecha = date.DateTime;
                date = DateTimeOffset.Parse(gLSData.time, new System.Globalization.CultureInfo(locale));
                // An event at hour 0 and minute 0 gets minute 1, so 00:00:20 becomes 00:01:20; any
                // other time is kept as it is.
                TimeSpan timeSpan = new TimeSpan(date.Hour, date.Hour == 0 && date.Minute == 0 ? 1 : date.Minute, date.Second);
                fecha = new DateTime(fecha.Year, fecha.Month, fecha.Day) + timeSpan;
                
                // The description read above is replaced by the decoded form of the same field.
                estado = DecodeFromUnicodeBytes(gLSData.evtDscr);

                // The place used for coordinates is the city and the country code joined by a
                // space.
                ClaseEstado claseEstado = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, gLSData.address.city + " " + gLSData.address.countryCode));
                claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                _estados.Add(claseEstado);
            }

            return _estados;
        }

        /// <summary>
        /// Returns the delivered flag left by the most recent branch method that set it.
        /// </summary>
        public override bool IsEntregado()
        {
            return auxBool;
        }

        /// <summary>
        /// This uses the same second pattern as Update: numbers of that shape take the last stored
        /// state, and all others take the first.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            // Package type
            Regex regex2 = new Regex(@"^[A-Z]{2}[0-9]{7}-[0-9]{5}$|^[A-Z]{2}[0-9][A-Z][0-9]{6}$");
            Match match2 = regex2.Match(numSeguimiento);

            if (!match2.Success)
                return estados?.FirstOrDefault();
            else
                return estados?.LastOrDefault();
        }
    }

    /// <summary>
    /// JSON shape of the generic service. Property names match the JSON keys that Newtonsoft maps
    /// them from.
    /// </summary>
    public class PackageGLS
    {
        public GLSProgressBar progressBar { get; set; }
        public List<GLSHistory> history { get; set; }
        public GLSArrivalTime arrivalTime { get; set; }
    }

    public class GLSArrivalTime
    {
        public string value { get; set; }
        public string name { get; set; }
    }

    public class GLSProgressBar
    {
        public int level { get; set; }
        public string statusText { get; set; }
    }

    public class GLSHistory
    {
        public string date { get; set; }
        public string time { get; set; }
        public string evtDscr { get; set; }
        public GLSAddress address { get; set; }
    }

    public class GLSAddress
    {
        public string city { get; set; }
        public string countryCode { get; set; }
        public string countryName { get; set; }
    }

    /// <summary>
    /// JSON shape of the US tracking API, of which only the first shipment is read.
    /// </summary>
    public class PackageGLSUS
    {
        public List<GLSUSShipments> shipments { get; set; }
    }

    public class GLSUSShipments
    {
        public List<GLSUSTransitDetails> transitDetails { get; set; }
        public string status { get; set; }
        public string estimatedDeliveryDate { get; set; }
    }

    public class GLSUSTransitDetails
    {
        public string eventDateTime { get; set; }
        public string eventDetails { get; set; }
        public string location { get; set; }
    }

    /// <summary>
    /// JSON shape of the transit notes: rows of positional string cells.
    /// </summary>
    public class PackageGSO
    {
        public List<GSORows> rows { get; set; }
    }

    public class GSORows
    {
        public List<string> cell { get; set; }
    }
}
