/*
 * Tracks a Singapore Airlines Cargo shipment by replaying the site's ASP.NET tracking form. A GET
 * fetches the page and its hidden form state, then a partial-postback POST submits the tracking
 * number and gets back the status table as HTML. Update walks that HTML row by row with string
 * searches and turns each row into a ClaseEstado with an airport name, a flight note, a date and a
 * time. It hands the list to CheckEstados, and failures set error to -1 and keep the exception
 * text in errorString. IsEntregado and GetClaseEstadoActual read the stored estados list
 * afterwards.
 */
using Android.Content;
using Android.Net;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using Java.Nio;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Org.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSIACargo : ClaseDeliverParser
    {
        /// <summary>
        /// Used when no name or tracking number is supplied; the six false flags go to
        /// ClaseDeliverParser unchanged, and Initialize still fills in the provider constants.
        /// </summary>
        public ClaseDeliverSIACargo() : base(false, false, false, false, false, false)
        {
            this.Initialize();
        }

        public ClaseDeliverSIACargo(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            this.Initialize();
        }
        
        /// <summary>
        /// Sets the fixed provider fields that every state built by Update copies through
        /// AddCaracteristics; both constructors call it, so either path gives the same values.
        /// </summary>
        private void Initialize()
        {
            this.urlToNavigate = "http://www.siacargo.com/ccn/ShipmentTrack.aspx";
            this.nombreProv = "Singapore Airlines Cargo";
            this.pathImage = "ms-appx:///Assets/Icons/siacargo-icon.png";
            this.providerColorBackground = "#FF1D4886";
            this.providerColorForeground = "#FFFCB130";
        }

        /// <summary>
        /// The address does not depend on the tracking number, so this only resets the same page;
        /// Update calls it before each request.
        /// </summary>
        public override void ChangeDataURL()
        {
            this.urlToNavigate = "http://www.siacargo.com/ccn/ShipmentTrack.aspx";

        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network the run ends at once with error -2, and the stored states are left
            // unchanged.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
                this.isUpdating = false;
                return;
            }
            try
            {
                // Flags are reset before any request, so callers see a run in progress and no
                // leftover success flag.
                this.error = 0;
                this.isUpdating = true;
                this.isUpdated = false;

                this.ChangeDataURL();

                // The handler decompresses gzip bodies, matching the Accept-Encoding header sent
                // below; the client lives only for this run.
                var handler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip };
                var client = new System.Net.Http.HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Host", "www.siacargo.com");
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                // This GET is needed only for the hidden ASP.NET fields (__VIEWSTATE and the two
                // related ones) that GetValueFromInput reads below; the POST echoes them back as a
                // postback of this exact page.
                var responseFirst = await client.GetAsync("http://www.siacargo.com/ccn/ShipmentTrack.aspx");
                HttpContent contenido = responseFirst.Content;
                string responseString = null;

                Stream stream = await contenido.ReadAsStreamAsync();
                using (StreamReader reader = new StreamReader(stream))
                {
                    responseString = await reader.ReadToEndAsync();
                }

                // These two headers are added after the GET, so only the POST carries them,
                // marking it as an asynchronous request.
                client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
                client.DefaultRequestHeaders.Add("Referer", "http://www.siacargo.com/ccn/ShipmentTrack.aspx");

                // Only the part after the first hyphen is sent as the suffix, e.g. "ABC-12345678"
                // gives "12345678"; a number without a hyphen is sent whole.
                var suffix = this.numSeguimiento.Contains("-") ? this.numSeguimiento.Substring(this.numSeguimiento.IndexOf("-") + 1) : this.numSeguimiento;
                // The form mirrors the page's five prefix/suffix pairs, but only the first suffix
                // is filled; ScriptManager1, __ASYNCPOST and btnQuery ask for an UpdatePanel
                // partial response.
                var values_ = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("ScriptManager1", "UpdatePanel1|btnQuery"),
                    new KeyValuePair<string, string>("__EVENTTARGET", ""),
                    new KeyValuePair<string, string>("__EVENTARGUMENT", ""),
                    new KeyValuePair<string, string>("__VIEWSTATE", GetValueFromInput(responseString, "__VIEWSTATE")),
                    new KeyValuePair<string, string>("__VIEWSTATEGENERATOR", GetValueFromInput(responseString, "__VIEWSTATEGENERATOR")),
                    new KeyValuePair<string, string>("__EVENTVALIDATION", GetValueFromInput(responseString, "__EVENTVALIDATION")),
                    new KeyValuePair<string, string>("Prefix1", "618"),
                    new KeyValuePair<string, string>("Suffix1", suffix),
                    new KeyValuePair<string, string>("Prefix2", "618"),
                    new KeyValuePair<string, string>("Suffix2", ""),
                    new KeyValuePair<string, string>("Prefix3", "618"),
                    new KeyValuePair<string, string>("Suffix3", ""),
                    new KeyValuePair<string, string>("Prefix4", "618"),
                    new KeyValuePair<string, string>("Suffix4", ""),
                    new KeyValuePair<string, string>("Prefix5", "618"),
                    new KeyValuePair<string, string>("Suffix5", ""),
                    new KeyValuePair<string, string>("hiddenTxt", ""),
                    new KeyValuePair<string, string>("Email1", ""),
                    new KeyValuePair<string, string>("Email2", ""),
                    new KeyValuePair<string, string>("Email3", ""),
                    new KeyValuePair<string, string>("hdTransformSource", "FSUTop.xsl"),
                    new KeyValuePair<string, string>("__ASYNCPOST", "true"),
                    new KeyValuePair<string, string>("btnQuery", "Submit"),
                };
                var content = new FormUrlEncodedContent(values_);

                var httpResponse = await client.PostAsync("http://www.siacargo.com/ccn/ShipmentTrack.aspx", content);
                HttpContent contenidoFinal = httpResponse.Content;

                responseString = null;

                stream = await contenidoFinal.ReadAsStreamAsync();
                using (StreamReader reader = new StreamReader(stream))
                {
                    responseString = await reader.ReadToEndAsync();
                }

                // An empty body skips parsing entirely, so estados stays as it was and error stays
                // 0.
                if (!string.IsNullOrEmpty(responseString))
                {
                    // The raw response is kept so that a later exception message can be put in
                    // front of it.
                    this.errorString = responseString;
                    List<ClaseEstado> _estados = new List<ClaseEstado>();
                    // Parsing starts at the "Shipment Status" heading; if it is missing, IndexOf
                    // returns -1, Substring throws, and the catch turns that into error -1.
                    string stringConsulta = responseString.Substring(responseString.IndexOf("Shipment Status"));
                    // Cuts one character past the first "</tr>" after the heading, so that tag is
                    // not found again by the next search.
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("</tr>") + 1);
                    int nextPosition = stringConsulta.IndexOf("</tr>");
                    // Each pass consumes one table row of five cells, in the order location,
                    // flight, status, date and time; stringConsulta is trimmed forward after every
                    // cell, so each IndexOf starts in the next one.
                    while (nextPosition != -1)
                    {
                        stringConsulta = stringConsulta.Substring(nextPosition);
                        DateTime datetime_ = new DateTime();
                        string tipoEstado = "";
                        string location = "";
                        string observacion = "";
                        // Searching from one character past "<td" and then past its ">" skips any
                        // attributes on the cell.
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        // The airport cell text, with &nbsp; turned into spaces, is mapped to a
                        // readable name by ClaseAirport and geocoded later.
                        location = ClaseAirport.GetAirportName(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " "));

                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        
                        observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                        // A cell holding a <center> element counts as having no flight, so the
                        // note stays empty; any other text is labelled as a flight number.
                        if (observacion.Contains("<center"))
                        {
                            observacion = string.Empty;
                        }
                        else
                        {
                            observacion = "Flight nº: " + observacion;
                        }

                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        tipoEstado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        // The date and the time come from separate cells and are parsed with
                        // English culture after DecodeFromUnicode; only the date part of this
                        // value survives the next step.
                        DateTimeOffset dtoffset = DateTimeOffset.Parse(DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim()), new CultureInfo("en"));
                        
                        datetime_ = dtoffset.DateTime;

                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        DateTimeOffset dtoffsetTime = DateTimeOffset.Parse(DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim()), new CultureInfo("en"));
                        
                        // Builds the time of day from the second cell; an exact midnight hour and
                        // minute becomes one minute past, e.g. 00:00:30 turns into 00:01:30, while
                        // 00:05:00 stays unchanged.
                        TimeSpan timeOf = new TimeSpan(dtoffsetTime.Hour, dtoffsetTime.Hour == 0 && dtoffsetTime.Minute == 0 ? 1 : dtoffsetTime.Minute, dtoffsetTime.Second);
                        datetime_ = datetime_.Date + timeOf;

                        // Each state is geocoded from its date and airport name before it is
                        // stored, which costs one awaited lookup per row.
                        ClaseLocation d = await GetCoordinatesFromLugar(datetime_, location);
                        ClaseEstado _estado = new ClaseEstado(tipoEstado, datetime_, d);
                        _estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                        _estado.observacion = observacion;
                        _estados.Add(_estado);
                        // The loop goes on only if another "<tr" appears before "</div"; when
                        // "</div" is absent, its -1 is also smaller, so parsing stops there too.
                        nextPosition = stringConsulta.IndexOf("<tr");
                        if (stringConsulta.IndexOf("</div") < nextPosition)
                            nextPosition = -1;
                    }
                    CheckEstados(_estados, manualUpdate);
                }
            }
            catch (System.Exception e)
            {
                // The exception text goes in front of the saved response so both can be read
                // together.
                this.errorString = "ex:" + e.ToString()+ Environment.NewLine + this.errorString;
                this.error = -1;
            }
            // Reached after success and after a caught failure alike, so isUpdating is cleared on
            // both paths.
            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delegates to IsDelivered with the single keyword "delivered"; the base class decides
            // how it is matched.
            return this.IsDelivered(new List<string>() { "delivered" });
        }

        /// <summary>
        /// Returns null when nothing has been parsed, otherwise the last stored state.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (this.estados.Count <= 0)
                return null;
            else
                return this.estados.Last();
        }
    }

}
