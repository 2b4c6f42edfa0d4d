/*
 * Fetches the tracking history from the carrier's Australian site, which works through ASP.NET
 * postback forms instead of a query URL. Update makes three requests on one HttpClient that shares
 * a cookie container. First a GET of the form page collects its hidden state fields. Then a POST
 * sends the tracking number and yields a link to the result page, along with an estimated delivery
 * date. A second POST, using hidden fields from that answer, returns the page with the events
 * table. Each table row is split into description, date and place and passed on to CheckEstados.
 * Delivery detection and location listing are left to base-class methods.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    /// <summary>
    /// Serializable through DataContract like the other trackers; the tracking URL stays fixed and
    /// does not depend on the tracking number.
    /// </summary>
    [DataContract]
    public class ClaseDeliverTNTau : ClaseDeliverParser
    {
        /// <summary>
        /// Both constructors call Initialize after the base constructor has stored the name and
        /// number.
        /// </summary>
        public ClaseDeliverTNTau() : base()
        {
            Initialize();
        }
        public ClaseDeliverTNTau(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The page cannot be reached with a URL per parcel, so the display URL is only the
            // entry form.
            urlToNavigate = "http://www.tntexpress.com.au/interaction/trackntrace.aspx";
            nombreProv = "TNT.au";
            pathImage = "ms-appx:///Assets/Icons/tnt-icon.png";
            providerColorBackground = "#FFF57B20";
            providerColorForeground = "#FF7E8083";
        }

        /// <summary>
        /// Resets the display URL to the fixed form page; Update calls this on every run.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.tntexpress.com.au/interaction/trackntrace.aspx";
        }

        public override async Task Update(bool manualUpdate = false)
        {

            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();
                    // Takes the first two letters of the app culture; this assumes the culture
                    // string is at least two characters long.
                    string codigo = App.currentCulture.Substring(0, 2);

                    HttpClientHandler handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    CookieContainer cookies = new CookieContainer();

                    HttpClient client = new HttpClient(handler);
                    // The cookie container is attached before the first request, since handler
                    // settings cannot change once a request has been sent. This lets the session
                    // cookies from the GET reach both POSTs.
                    handler.CookieContainer = cookies;
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.tntexpress.com.au");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // Step one: this page is fetched only so its hidden postback fields can be
                    // copied into the next form.
                    HttpResponseMessage response = await client.GetAsync("https://www.tntexpress.com.au/interaction/trackntrace.aspx");

                    HttpContent content = response.Content;
                    string responseString = null;
                    using (StreamReader reader = new StreamReader(await content.ReadAsStreamAsync()))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }

                    // Step two: triggers the submit button's postback with the number in TextArea
                    // and search method CON. The view-state values come from the page fetched in
                    // step one.
                    PTFormUrlEncodedContent contentAux = new PTFormUrlEncodedContent(new[]
                    {
                            new KeyValuePair<string, string>("__EVENTTARGET", "ctl00$bodycontent$btnSubmit"),
                            new KeyValuePair<string, string>("__EVENTARGUMENT", ""),
                            new KeyValuePair<string, string>("__VIEWSTATEGENERATOR", GetValueFromInput(responseString, "__VIEWSTATEGENERATOR")),
                            new KeyValuePair<string, string>("__VIEWSTATE", GetValueFromInput(responseString, "__VIEWSTATE")),
                            new KeyValuePair<string, string>("__EVENTVALIDATION",GetValueFromInput(responseString, "__EVENTVALIDATION")),
                            new KeyValuePair<string, string>("username", ""),
                            new KeyValuePair<string, string>("password", ""),
                            new KeyValuePair<string, string>("txtProcessingMode", "1"),
                            new KeyValuePair<string, string>("Navigation", "1"),
                            new KeyValuePair<string, string>("method", "CON"),
                            new KeyValuePair<string, string>("TextArea", numSeguimiento),
                            new KeyValuePair<string, string>("ctl00$bodycontent$hdninpTextArea", ""),
                    });

                    HttpResponseMessage response2 = await client.PostAsync("https://www.tntexpress.com.au/interaction/trackntrace.aspx", contentAux);

                    StreamReader reader2;
                    Stream receivedStream2;
                    HttpContent thecontent2 = response2.Content;
                    string responseString2 = null;

                    using (receivedStream2 = await thecontent2.ReadAsStreamAsync())
                    using (reader2 = new StreamReader(receivedStream2))
                    {
                        responseString2 = await reader2.ReadToEndAsync();
                    }

                    string urlFinal = string.Empty;

                    if (!string.IsNullOrEmpty(responseString2))
                    {
                        try
                        {
                            // Takes the relative link from the marker up to the next double quote,
                            // for example 'trackntraceResult.aspx?id=1"' gives
                            // "trackntraceResult.aspx?id=1". If the marker is missing,
                            // Substring(-1) throws, the exception is swallowed, and urlFinal stays
                            // empty, so step three posts to the bare interaction path.
                            string urlParcial = responseString2.Substring(responseString2.IndexOf("trackntraceResult.aspx"));
                            urlParcial = urlParcial.Substring(0, urlParcial.IndexOf("\""));
                            urlFinal = urlParcial;
                        }
                        catch
                        {
                        }
                        try
                        {
                            // Reads the label text after the marker up to "</label>" and parses it
                            // day first with French culture. On any failure timeEstimated keeps
                            // its previous value.
                            string _estimatedDate = responseString2.Substring(responseString2.IndexOf("ESTIMATED DELIVERY BY"));
                            _estimatedDate = _estimatedDate.Substring(_estimatedDate.IndexOf(">") + 1);
                            DateTimeOffset estimatedDate = DateTimeOffset.Parse(_estimatedDate.Substring(0, _estimatedDate.IndexOf("</label>")).Trim(), new CultureInfo("fr"));
                            timeEstimated = estimatedDate.DateTime;
                        }
                        catch
                        {
                        }
                    }

                    // Step three: posts back to a different control, using the hidden state from
                    // the step-two answer plus two hidden inputs that only that page carries.
                    PTFormUrlEncodedContent contentAux2 = new PTFormUrlEncodedContent(new[]
                    {
                            new KeyValuePair<string, string>("__EVENTTARGET", "ctl00$bodycontent$A1"),
                            new KeyValuePair<string, string>("__EVENTARGUMENT", ""),
                            new KeyValuePair<string, string>("__VIEWSTATEGENERATOR",GetValueFromInput(responseString2, "__VIEWSTATEGENERATOR")),
                            new KeyValuePair<string, string>("__VIEWSTATE", GetValueFromInput(responseString2, "__VIEWSTATE")),
                            new KeyValuePair<string, string>("__EVENTVALIDATION", GetValueFromInput(responseString2, "__EVENTVALIDATION")),
                            new KeyValuePair<string, string>("username", ""),
                            new KeyValuePair<string, string>("password", ""),
                            new KeyValuePair<string, string>("txtProcessingMode", "1"),
                            new KeyValuePair<string, string>("Navigation", "1"),
                            new KeyValuePair<string, string>("ctl00$bodycontent$hdnSingletfuid", GetValueFromInput(responseString2, "ctl00$bodycontent$hdnSingletfuid")),
                            new KeyValuePair<string, string>("ctl00$bodycontent$hdnSingleDs", GetValueFromInput(responseString2, "ctl00$bodycontent$hdnSingleDs"))
                    });

                    HttpResponseMessage response3 = await client.PostAsync("https://www.tntexpress.com.au/interaction/" + urlFinal, contentAux2);

                    HttpContent thecontent = response3.Content;
                    string responseString3 = null;

                    Stream receivedStream;
                    StreamReader reader3;
                    using (receivedStream = await thecontent.ReadAsStreamAsync())
                    using (reader3 = new StreamReader(receivedStream))
                    {
                        responseString3 = await reader3.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(responseString3))
                    {
                        // Only the final page is kept for diagnostics.
                        errorString = responseString3;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // Starts one character past the header-row marker; if the marker is
                        // missing, IndexOf gives -1 and the scan starts at position 0.
                        string stringConsulta = responseString3.Substring(responseString3.IndexOf("table--row__header") + 1);
                        // The end of the header row marks where the first data row begins.
                        int _flag = stringConsulta.IndexOf("</tr");

                        // Each pass reads one row of three cells in order: description, date and
                        // place.
                        while (_flag != -1)
                        {
                            stringConsulta = stringConsulta.Substring(_flag);

                            DateTime date;
                            date = DateTime.MinValue;
                            string description = "";
                            string lugar = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            description = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Dates are parsed with French culture, day first. A failure aborts
                            // the update before CheckEstados, so none of the rows read so far are
                            // kept.
                            date = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("fr")).DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Non-breaking space entities in the place cell become ordinary spaces
                            // before the geocoding lookup.
                            lugar = (stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim()).Replace("&nbsp;", " ");

                            ClaseEstado e = new ClaseEstado(description, date, await GetCoordinatesFromLugar(date, lugar));
                            e.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(e);

                            // Stops when "</table" comes before the next row. It also stops when
                            // "</table" is missing, because its -1 is smaller than any row index.
                            _flag = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < _flag)
                            {
                                _flag = -1;
                            }
                        }

                        // Hands the rows to the base in page order; GetClaseEstadoActual treats
                        // the last one as current.
                        CheckEstados(_estados, manualUpdate);
                    }

                }
                catch (Exception ex)
                {
                    // Puts the exception text in front of the last page kept for diagnostics;
                    // error -1 marks a failed update.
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

        /// <summary>
        /// Delivery is decided by the base IsDelivered using the single keyword "delivered".
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "delivered" });
        }

        /// <summary>
        /// Unlike the other trackers here, this one treats the last stored entry as the current
        /// one, and returns null when there are none.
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

        /// <summary>
        /// Declared with new, not override, so it only runs when called through a ClaseDeliverTNTau
        /// reference. Calls made through the base type reach the base method instead.
        /// </summary>
        public new List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(false);
        }
    }

}
