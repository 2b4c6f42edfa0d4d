/*
 * Three package-tracking providers share one pattern: each class fills in its provider's tracking
 * URL, display name, icon and colours, then its Update override downloads that provider's tracking
 * data and turns it into a list of ClaseEstado events for CheckEstados. UPS i-Parcel slices the
 * public results page apart with IndexOf/Substring. UPS Mail Innovations first loads an ASP.NET
 * form to get a session cookie and hidden fields, then posts them back with the tracking number
 * and slices the result tables. Urvaam posts the number to a JSON API and deserializes it into the
 * small classes at the end of the file. Every Update leaves error at 0 on success, -1 on an
 * exception or -2 without network, and always clears isUpdating at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Runtime.Serialization;
using Packages_Tracker;
using System.Net;
using System.Net.Http;
using System.IO;
using Newtonsoft.Json;
using System.Globalization;

namespace Classes
{
    // CLASE PARA ALMACENAR EL SEGUIMIENTO DE UN PAQUETE DE UPS i-PARCEL
    [DataContract]
    public class ClaseDeliverUPSiParcel : ClaseDeliverParser
    {
        /// <summary>
        /// The parameterless constructor passes six false flags to the base and then runs the same
        /// Initialize as the named constructor, so provider fields are set whichever constructor
        /// builds the object.
        /// </summary>
        public ClaseDeliverUPSiParcel() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverUPSiParcel(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Sets the per-provider presentation data; the URL depends on numSeguimiento, so it must
        /// run after the base constructor has stored the tracking number.
        /// </summary>
        void Initialize()
        {
            urlToNavigate = "https://tracking.i-parcel.com/?TrackingNumber=" + numSeguimiento;
            nombreProv = "UPS i-Parcel";
            pathImage = "ms-appx:///Assets/Icons/upsiparcel-icon.png";
            providerColorBackground = "#FF333366";
            providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Rebuilds the URL from the current numSeguimiento, so a changed tracking number is
        /// reflected; Update calls this before fetching.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://tracking.i-parcel.com/?TrackingNumber=" + numSeguimiento;
        }

        /// <summary>
        /// Scrapes the i-Parcel results page: each "row result" block yields one date, one status
        /// and one place, which become one ClaseEstado.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Reset the status flags first so a previous failure code does not survive a
                    // successful refresh.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();
                    HttpClient _client = new HttpClient();
                    HttpResponseMessage _response = await _client.GetAsync("https://tracking.i-parcel.com/?TrackingNumber=" + numSeguimiento);
                    HttpContent _content = _response.Content;
                    string data = null;
                    Stream _stream = await _content.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(_stream))
                    {
                        data = await reader.ReadToEndAsync();
                    }
                    // An empty body skips parsing and CheckEstados entirely, leaving the stored
                    // events untouched.
                    if (!string.IsNullOrEmpty(data))
                    {
                        // The raw page is kept in errorString so that, if parsing throws, the
                        // catch below can prepend the exception to the page that caused it.
                        errorString = data;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Declared outside the row loop, so a row whose date cannot be parsed by
                        // either path keeps the previous row's date, or the default DateTime on
                        // the first row.
                        DateTime fecha = new DateTime();
                        // If "trackingResults" is absent, IndexOf returns -1 and the +1 makes this
                        // Substring(0), so the search simply runs over the whole page.
                        string stringConsulta = data.Substring(data.IndexOf("trackingResults") + 1);
                        int i = stringConsulta.IndexOf("row result");
                        // Each pass consumes the current row's markup, so the next IndexOf("row
                        // result") at the bottom finds the following row; the loop ends when no
                        // marker is left.
                        while(i != -1)
                        {
                            stringConsulta = stringConsulta.Substring(i);
                            string estado = "";
                            string lugar = "";
                            string observacion = "";
                            string fechaString = "";

                            try
                            {
                                // Move to the row's first div, then past its "strong>" tag; the 7
                                // skips exactly the length of "strong>".
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("strong>") + 7);
                                // The date is in the strong element and the time follows a line
                                // break, so replacing "</strong><br />" with "-" turns them into
                                // one "date-time" string to split on the dash.
                                fechaString = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Replace("</strong><br />", "-").Trim();
                                // The part before the dash is parsed as a date with English
                                // culture; only its calendar day is kept.
                                DateTimeOffset primeraParacialDate = DateTimeOffset.Parse(fechaString.Substring(0, fechaString.IndexOf("-")), new CultureInfo("en"));
                                fecha = primeraParacialDate.DateTime;
                                DateTimeOffset segundaParcialDate = DateTimeOffset.Parse(fechaString.Substring(fechaString.IndexOf("-") + 1).Trim(), new CultureInfo("en"));
                                // The time part supplies hours, minutes and seconds; an exact
                                // midnight is bumped by one minute, e.g. 00:00:00 becomes
                                // 00:01:00, so the event never sits at the very start of its day.
                                TimeSpan segundaParcialTimeSpan = new TimeSpan(segundaParcialDate.Hour, segundaParcialDate.Hour == 0 && segundaParcialDate.Minute == 0 ? 1 : segundaParcialDate.Minute, segundaParcialDate.Second);
                                fecha = fecha.Date + segundaParcialTimeSpan;
                            }
                            catch(Exception pe)
                            {
                                #region BUSCAR DIA ANTERIOR
                                try
                                {
                                    // Fallback for dates that carry a weekday abbreviation, as in
                                    // the example below; it runs only for the specific HResult
                                    // checked here and when the text has a dot and is not just
                                    // "-".
                                    if (pe.HResult == -2146233033 && fechaString != "-" && fechaString.Contains("."))
                                    {
                                        //Parse partes errors
                                        //System.DateTimeFormatInfo Principal failed "Sat. 7 Jan. - 00:23"
                                        string diaSemana = fechaString.Substring(0, 3);
                                        // For "Sat. 7 Jan. - 00:23", diaSemana is "Sat" and the
                                        // remaining text is "7 Jan. - 00:23", whose date part has
                                        // no year and is parsed in English culture.
                                        fechaString = fechaString.Substring(4).Trim();
                                        DateTimeOffset primero = DateTimeOffset.Parse(fechaString.Substring(0, fechaString.IndexOf("-")), new CultureInfo("en"));
                                        DateTime _fecha = primero.DateTime;
                                        //Qutamos un año y egtonces
                                        bool found = false;
                                        // Steps back one to four years from the parsed date and
                                        // takes the first year in which that day falls on the
                                        // stated weekday; e.g. if 7 Jan of the parsed year is not
                                        // a Saturday, the year before is tried next.
                                        for (int i2 = 1; i2 < 5; i2++)
                                        {
                                            DateTime tempFecha = _fecha;
                                            tempFecha = tempFecha.AddYears(-i2);
                                            if (tempFecha.ToString("ddd", new CultureInfo("en")).ToLower() == diaSemana.ToLower())
                                            {
                                                fecha = tempFecha;
                                                found = true;
                                                break;
                                            }
                                        }
                                        // When no year in that range matches, the parsed date is
                                        // kept as it is.
                                        if (!found)
                                            fecha = _fecha;
                                        // The time is handled as in the main path, including the
                                        // one-minute bump for midnight; any failure here is
                                        // swallowed and fecha keeps its earlier value.
                                        DateTimeOffset segundo = DateTimeOffset.Parse(fechaString.Substring(fechaString.IndexOf("-") + 1).Trim(), new CultureInfo("en"));
                                        TimeSpan segundaParte = new TimeSpan(segundo.Hour, segundo.Hour == 0 && segundo.Minute == 0 ? 1 : segundo.Minute, segundo.Second);
                                        fecha = fecha.Date + segundaParte;
                                    }
                                }
                                catch
                                {
                                }
                                #endregion
                            }

                            // Skips to just past the "event" marker and then past the next
                            // "<span>" (6 characters); the status text runs up to the first "<br
                            // />".
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("event") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span>") + 6);
                            estado = stringConsulta.Substring(0, stringConsulta.IndexOf("<br />")).Trim();
                            // A status wrapped in a link loses its opening anchor tag, found as
                            // everything from "<a" to the next ">", and its closing "</a>",
                            // leaving only the visible text.
                            if (estado.Contains("<a"))
                            {
                                string rest = estado.Substring(estado.IndexOf("<a"));
                                rest = rest.Substring(0, rest.IndexOf(">") + 1);
                                estado = estado.Replace(rest, "").Replace("</a>", "").Trim();
                            }
                            // The place follows the line break: skip to the end of the "<br" tag,
                            // then read up to "</span>", dropping any "inner city" span opener
                            // left in the text.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<br") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Replace("<span class=\"inner city\">", "").Trim();

                            // Coordinates for the place are looked up per event, awaited before
                            // the event is added, so rows are resolved one after another.
                            ClaseEstado claseEstado = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            // i-Parcel rows provide no remark, so observacion is always empty
                            // here.
                            claseEstado.observacion = observacion;
                            _estados.Add(claseEstado);
                            i = stringConsulta.IndexOf("row result");
                        }

                        // The whole parsed list, possibly empty if no rows matched, is handed to
                        // the base class to merge with the stored events.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text goes in front of whatever errorString already holds,
                    // which after a fetch is the raw page.
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                // -2 marks a skipped refresh because no network was reported; nothing is fetched
                // and the stored events stay as they were.
                error = -2;
            }
            // Reached on every path, including after an exception, so the object never stays
            // marked as updating.
            isUpdating = false;
        }

        /// <summary>
        /// Delivery is decided by the base IsDelivered using the single keyword "delivered".
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" });
        }

        /// <summary>
        /// Returns the first element of estados, or null when no events have been stored yet.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
                return estados.First();
            else
                return null;
        }

    }

    // CLASE PARA ALMACENAR EL SEGUIMIENTO DE UN PAQUETE DE UPS MAIL INNOVATIONS
    [DataContract]
    public class ClaseDeliverUPSMailInnovations : ClaseDeliverParser
    {
        /// <summary>
        /// As with i-Parcel, both constructors end in Initialize so the provider fields are set
        /// either way.
        /// </summary>
        public ClaseDeliverUPSMailInnovations() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverUPSMailInnovations(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        void Initialize()
        {
            // The URL is the fixed search page, without the tracking number; the number is only
            // sent in the posted form.
            urlToNavigate = "https://www.ups-mi.net/packageID/";
            nombreProv = "UPS Mail Innovations";
            pathImage = "ms-appx:///Assets/Icons/ups-icon.png";
            providerColorBackground = "#FF3D1901";
            providerColorForeground = "#FFE29B2F";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.ups-mi.net/packageID/";
        }

        /// <summary>
        /// Two-step ASP.NET form flow: a GET obtains the session cookie and the hidden form fields,
        /// and a POST sends them back with the tracking number to get the results page.
        /// </summary>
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
                    string currentCulture = App.currentCulture.Substring(0, 2);

                    //PREPARAR HTTPCLIENT
                    HttpClientHandler handler = new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip,
                    };
                    // The cookie container is attached to the handler so the session cookie set by
                    // the GET response is captured and can be read back below.
                    CookieContainer cookies = new CookieContainer();
                    HttpClient client = new HttpClient(handler);
                    handler.CookieContainer = cookies;
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.ups-mi.net");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    //PREPARAR HTTPCLIENT

                    //LLAMAR A LA PAGINA
                    HttpResponseMessage response = await client.GetAsync("https://www.ups-mi.net/packageID/");
                    Uri _uri = new Uri("https://www.ups-mi.net/packageID/");
                    // Only the ASP.NET_SessionId cookie is kept; if several cookies share that
                    // name the last one wins, and if none exists the value stays empty.
                    IEnumerable<Cookie> responseCookies = cookies.GetCookies(_uri).Cast<Cookie>();
                    string cookieValue = "";
                    foreach (Cookie cookie in responseCookies)
                        if (cookie.Name == "ASP.NET_SessionId")
                            cookieValue = cookie.Value;
                    //LLAMAR A LA PAGINA

                    //OPTENER EL FORMULARIO DE ENVIO
                    HttpContent _content = response.Content;
                    string data = null;
                    Stream _stream = await _content.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(_stream))
                    {
                        data = await reader.ReadToEndAsync();
                    }
                    // The form region is cut from the "aspnetForm" marker up to the first
                    // "<table", which is where GetValueFromInput looks for the hidden inputs.
                    string formulario = data.Substring(data.IndexOf("aspnetForm"));
                    int tableIndex = formulario.IndexOf("<table");
                    formulario = formulario.Substring(0, tableIndex);
                    //OPTENER EL FORMULARIO DE ENVIO

                    //PREPARAR EL HTTPCLIENT PARA ENVIAR LOS DATOS
                    client.DefaultRequestHeaders.Add("Cookie", "ASP.NET_SessionId=" + cookieValue);
                    // The posted fields echo the page's validation and view-state values, with
                    // __EVENTVALIDATION passed through DecodeFromUnicode first, set __EVENTTARGET
                    // to the track button as if it had been clicked, and put the tracking number
                    // in the text box field.
                    FormUrlEncodedContent content = new FormUrlEncodedContent(new[]{
                        new KeyValuePair<string, string>("__EVENTVALIDATION", DecodeFromUnicode(GetValueFromInput(formulario, "__EVENTVALIDATION"))),
                        new KeyValuePair<string, string>("__VIEWSTATE", GetValueFromInput(formulario, "__VIEWSTATE")),
                        new KeyValuePair<string, string>("__VIEWSTATEGENERATOR", GetValueFromInput(formulario, "__VIEWSTATEGENERATOR")),
                        new KeyValuePair<string, string>("ctl00$refnum", "2.6.0.1"),
                        new KeyValuePair<string, string>("ctl00$mainContent$txtTrack1", numSeguimiento),
                        new KeyValuePair<string, string>("__LASTFOCUS", ""),
                        new KeyValuePair<string, string>("__EVENTTARGET", "ctl00$mainContent$btnTrack"),
                        new KeyValuePair<string, string>("__EVENTARGUMENT", "")
                    });
                    //PREPARAR EL HTTPCLIENT PARA ENVIAR LOS DATOS

                    //ENVIAR DATOS Y OBTENER PAGINA
                    HttpResponseMessage response2 = await client.PostAsync("https://www.ups-mi.net/packageID/", content);
                    // The POST reuses the same client, so the manually added Cookie header and the
                    // earlier default headers go with it.
                    HttpContent _content2 = response2.Content;
                    Stream _stream2 = await _content2.ReadAsStreamAsync();
                    string responseString;
                    using (StreamReader reader = new StreamReader(_stream2))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }
                    //ENVIAR DATOS Y OBTENER PAGINA

                    //PROCESAR RESPUESTA
                    if (!string.IsNullOrEmpty(responseString))
                    {
                        // As in the other providers, the raw result page is stored so an exception
                        // message can be shown together with it.
                        errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        string stringConsulta = "";

                        //AGREGAR SEGUIMIENTO USPS
                        if (responseString.Contains("ctl00_mainContent_ctl00_pnlUSPS"))
                        {
                            // The USPS panel is optional; LastIndexOf picks its last occurrence
                            // and the +1 starts just inside the marker so the row search runs from
                            // there.
                            stringConsulta = responseString.Substring(responseString.LastIndexOf("ctl00_mainContent_ctl00_pnlUSPS") + 1);
                            // Searching from the first "</tr>" skips the header row, so the first
                            // "<td" found afterwards belongs to the first data row.
                            int i_ = stringConsulta.IndexOf("</tr>");
                            while (i_ != -1)
                            {
                                stringConsulta = stringConsulta.Substring(i_);
                                DateTime fecha_ = new DateTime();
                                string estado_ = "";
                                string lugar_ = "";

                                //OBTENER FECHA
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                // The first cell holds the date, whose line break is turned into a
                                // space before parsing with English culture; a parse failure here
                                // aborts the whole update through the outer catch.
                                fecha_ = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("<br/>", " "), new CultureInfo("en")).DateTime;

                                //OBTENER ESTADO
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                estado_ = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("</a>", "");
                                // A linked status keeps only the text after the anchor's ">"; the
                                // closing "</a>" was already removed above.
                                if (estado_.Contains("<a"))
                                {
                                    estado_ = estado_.Substring(estado_.IndexOf(">") + 1);
                                }

                                //OBTENER LUGAR
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                lugar_ = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                                //ADD ESTADO
                                ClaseEstado claseEstado = new ClaseEstado(estado_, fecha_, await GetCoordinatesFromLugar(fecha_, lugar_));
                                claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(claseEstado);

                                // The next row is the next "<tr"; if "</table" comes first, or is
                                // absent so IndexOf gives -1, the loop stops, which keeps parsing
                                // inside this panel's table.
                                i_ = stringConsulta.IndexOf("<tr");
                                if (stringConsulta.IndexOf("</table") < i_)
                                    i_ = -1;
                            }
                        }

                        //AGREGAR SEGUIMIENTO INNOVATIONS
                        stringConsulta = responseString.Substring(responseString.IndexOf("ctl00_mainContent_ctl00_pnlMI") + 1);
                        // The Mail Innovations panel is always parsed; if its marker is missing,
                        // IndexOf gives -1 and the +1 makes the search start at the beginning of
                        // the page.
                        int i = stringConsulta.IndexOf("</tr>");
                        while (i != -1)
                        {
                            stringConsulta = stringConsulta.Substring(i);
                            DateTime fecha = new DateTime();
                            string estado = "";
                            string lugar = "";

                            //OBTENER FECHA
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Same three-cell layout as the USPS rows: date, then status, then
                            // place, each read up to its "</td>".
                            fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("<br/>", " "), new CultureInfo("en")).DateTime;

                            //OBTENER ESTADO
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Unlike the USPS rows, only the closing anchor tag is removed here;
                            // an opening "<a" stays in the status text.
                            estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("</a>", "");

                            //OBTENER LUGAR
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            //ADD ESTADO
                            ClaseEstado claseEstado = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha,lugar));
                            claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(claseEstado);

                            // Same end-of-table check as in the USPS loop; events from both panels
                            // end up in one list in page order.
                            i = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < i)
                                i = -1;
                        }

                        //VOLCAR ESTADOS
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

        /// <summary>
        /// Delivery is decided by the base IsDelivered using the keyword "delivered".
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
                return estados.First();
            else
                return null;
        }

    }

    // CLASE PARA ALMACENAR EL SEGUIMIENTO DE UN PAQUETE DE URVAAM
    [DataContract]
    public class ClaseDeliverUrvaam : ClaseDeliverParser
    {
        public ClaseDeliverUrvaam() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverUrvaam(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        void Initialize()
        {
            // The browser URL embeds the tracking number in the query string, while Update itself
            // calls the JSON API instead.
            urlToNavigate = "https://www.urvaam.es/track/result?no=" + numSeguimiento;
            nombreProv = "Urvaam";
            pathImage = "ms-appx:///Assets/Icons/urvaam-icon.png";
            providerColorBackground = "#FF000000";
            providerColorForeground = "#FFFF8647";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.urvaam.es/track/result?no=" + numSeguimiento;
        }

        /// <summary>
        /// Posts the tracking number to the batch tracking API and builds events from the first
        /// result's event list, choosing the caption language from the app culture.
        /// </summary>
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
                    // Only the two-letter language prefix is used, e.g. "pt-BR" becomes "pt".
                    string currentCulture = App.currentCulture.Substring(0, 2);

                    HttpMessageHandler handler = new HttpClientHandler()
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip,
                    };
                    HttpClient _client = new HttpClient(handler);
                    _client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                    _client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    _client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    _client.DefaultRequestHeaders.Add("Referer", "https://www.tracker.example/");
                    _client.DefaultRequestHeaders.Add("Origin", "https://www.tracker.example");
                    _client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
                    _client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
                    _client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");
                    _client.DefaultRequestHeaders.Add("Host", "urvaam-c-api.youjiyouni.com");
                    // The API takes the number in a form field named line_nos; only one number is
                    // sent, so only the first result is read.
                    FormUrlEncodedContent postContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("line_nos", numSeguimiento)
                    });
                    var response = await _client.PostAsync("https://urvaam-c-api.youjiyouni.com/track/batch", postContent);
                    // The body is read through the base GetContent as UTF-8.
                    string responseString = await GetContent(response, false, "UTF-8", false);
                    if (!string.IsNullOrEmpty(responseString))
                    {
                        errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // Each level of the JSON is checked before use; a missing level leaves
                        // _estados empty, which is still passed to CheckEstados.
                        PackageUrvaam jsonRespuesta = JsonConvert.DeserializeObject<PackageUrvaam>(responseString);
                        if (jsonRespuesta != null && jsonRespuesta.response != null)
                        {
                            if (jsonRespuesta.response.data != null && jsonRespuesta.response.data.Count > 0)
                            {
                                if (jsonRespuesta.response.data.First().data != null)
                                {
                                    foreach (UrvaamData estado in jsonRespuesta.response.data.First().data)
                                    {
                                        DateTime fecha = new DateTime();
                                        string estadoString = string.Empty;

                                        // update_time is parsed with English culture; a value that
                                        // cannot be parsed throws and ends the update with error
                                        // -1.
                                        fecha = DateTimeOffset.Parse(estado.update_time, new CultureInfo("en")).DateTime;
                                        // es and pt get their own caption and every other language
                                        // falls back to the English one.
                                        switch (currentCulture)
                                        {
                                            case "es":
                                                estadoString = estado.caption_es;
                                                break;
                                            case "pt":
                                                estadoString = estado.caption_pt;
                                                break;
                                            default:
                                                estadoString = estado.caption_en;
                                                break;
                                        }

                                        // Urvaam events are built without coordinates, unlike the
                                        // UPS classes which call GetCoordinatesFromLugar.
                                        ClaseEstado claseEstado = new ClaseEstado(estadoString, fecha);
                                        claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                        _estados.Add(claseEstado);
                                    }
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
            else
            {
                error = -2;
            }
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // The keywords cover the three caption languages used by Update: English, Spanish and
            // Portuguese.
            return IsDelivered(new List<string>() { "delivered", "entregado", "assinado" });
        }

        /// <summary>
        /// Returns the first element of estados, or null when the list is empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if(estados.Count > 0)
                return estados.First();
            else
                return null;
        }

        /// <summary>
        /// Exposes the base GetLocations overload with its flag fixed to false for this provider.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(false);
        }
    }

    /// <summary>
    /// Root of the Urvaam JSON reply; the property names match the JSON keys, giving the path
    /// response.data[0].data[] that Update walks.
    /// </summary>
    public class PackageUrvaam
    {
        public UrvaamResponse response { get; set; }
    }
    public class UrvaamResponse
    {
        public List<UrvaamDataExt> data { get; set; }
    }
    public class UrvaamDataExt
    {
        public List<UrvaamData> data { get; set; }
    }
    /// <summary>
    /// One tracking event; Update reads the time and the three captions, while sign and
    /// track_status are only carried along.
    /// </summary>
    public class UrvaamData
    {
        public string update_time { get; set; }
        public string caption_es { get; set; }
        public string caption_pt { get; set; }
        public string caption_en { get; set; }
        public string sign { get; set; }
        public string track_status { get; set; }
    }
}
