/*
 * Scrapes EasFlex's tracking page, which answers a form post. Update loads the page once to read
 * the track_shipment_nonce form value, then posts that nonce and the tracking number back to the
 * same address. It parses the history table in the reply, where each row holds date, time,
 * location, status, piece number and observation cells. Date, time, location and status build a
 * ClaseEstado, and the collected list goes to CheckEstados.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverEasFlex : ClaseDeliverParser
    { 
        public ClaseDeliverEasFlex() : base(false, false, false, false, false, false)
        {
            Initialize();

        }

        public ClaseDeliverEasFlex(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://easflex.com/track/";
            nombreProv = "EasFlex";
            pathImage = "ms-appx:///Assets/Icons/easflex-icon.png";
            providerColorBackground = "#FF64A9DE";
            providerColorForeground = "#FF9EC54D";
        }

        public override void ChangeDataURL()
        {
            // The address is fixed, so this only restores the same tracking page URL.
            urlToNavigate = "https://easflex.com/track/";
            
        }
        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network the method reports error -2 and returns before any request.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable()) { error = -2; isUpdating = false; return; }
            try
            {
                error = 0;
                isUpdating = true;
                isUpdated = false;

                string currentLanguage = App.currentCulture.Substring(0, 2);
                HttpClientHandler handler = new HttpClientHandler
                {
                    AutomaticDecompression = DecompressionMethods.GZip
                };
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Host", "easflex.com");
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                // The first GET fetches the form page whose hidden fields hold the nonce needed by
                // the post below.
                HttpResponseMessage response1 = await client.GetAsync("https://easflex.com/track/");
                HttpContent contentResponse1 = response1.Content;

                // cookie holds the full HTML of the form page, from which GetValueFromInput reads
                // the track_shipment_nonce value.
                string cookie = null;
                using (Stream stream = await contentResponse1.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    cookie = await reader.ReadToEndAsync();
                }
                // Form fields are sent URL-encoded: the nonce read above, a fixed referer path,
                // the tracking number and the submit button's text.
                FormUrlEncodedContent data = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("track_shipment_nonce", GetValueFromInput(cookie, "track_shipment_nonce")),
                    new KeyValuePair<string, string>("_wp_http_referer", "/track/"),
                    new KeyValuePair<string, string>("wpcargo_tracking_number", numSeguimiento),
                    new KeyValuePair<string, string>("wpcargo-submit", "TRACK RESULT"),
                });
                // Referer and Origin are added only now, so the first GET goes out without them.
                client.DefaultRequestHeaders.Add("Referer", "https://easflex.com/track/");
                client.DefaultRequestHeaders.Add("Origin", "https://easflex.com");
                HttpResponseMessage response = await client.PostAsync("https://easflex.com/track/", data);
                HttpContent contentResponse = response.Content;

                string src = null;
                using (Stream stream = await contentResponse.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    src = await reader.ReadToEndAsync();
                }

                if (!string.IsNullOrEmpty(src))
                {
                    // The raw reply is stored before parsing so a later exception can be reported
                    // together with it.
                    errorString = src;
                    // Creamos listado de estados util para los tracking de estado
                    List<ClaseEstado> _estados = new List<ClaseEstado>();

                    // LastIndexOf makes parsing begin at the last "wpcargo-history-details"; if it
                    // is absent, -1 plus 1 gives 0 and the whole page is scanned.
                    string stringConsulta = src.Substring(src.LastIndexOf("wpcargo-history-details") + 1);
                    int indice = stringConsulta.IndexOf("</tr");
                    // Each pass reads one row; a cell's text runs from the ">" after "<td" to the
                    // next "</th>", and a missing marker makes Substring throw and ends the update
                    // with error -1.
                    while (indice != -1)
                    {
                        stringConsulta = stringConsulta.Substring(indice);
                        System.DateTime fecha = new System.DateTime();
                        string lugar = "";
                        string codigoEstado = "";
                        string numPieza = string.Empty;
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        // Bold tags are stripped so a date wrapped in <b> and </b> still parses.
                        System.DateTimeOffset dateit = System.DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</th>")).Replace("<b>", "").Replace("</b>", "").Trim(), new System.Globalization.CultureInfo("en"));
                        fecha = dateit.DateTime;
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        System.DateTimeOffset dateit2 = System.DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</th>")).Trim(), new System.Globalization.CultureInfo("en"));
                        // A time of exactly midnight is moved one minute later, so 00:00 becomes
                        // 00:01 while 14:30 is kept; the result is added to the date from the
                        // first cell.
                        System.TimeSpan timeSpan = new System.TimeSpan(dateit2.Hour, dateit2.Hour == 0 && dateit2.Minute == 0 ? 1 : dateit2.Minute, dateit2.Second);
                        fecha = fecha.Date + timeSpan;


                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        // Non-breaking space entities become plain spaces before DecodeFromUnicode
                        // runs on the location text.
                        lugar = DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</th>")).Trim().Replace("&nbsp;", " "));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        codigoEstado = DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</th>")).Trim());

                        // Reading the fifth and sixth cells moves stringConsulta past the end of
                        // the row before the next "<tr" search.
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        numPieza = DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</th>")).Trim());
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        string observation = DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</th>")).Trim());
                        ClaseEstado estadoP = new ClaseEstado(codigoEstado, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                        estadoP.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(estadoP);
                        // The next row starts at the following "<tr"; if "</table" comes before
                        // it, or is absent and so yields -1, the loop stops.
                        indice = stringConsulta.IndexOf("<tr");
                        if (stringConsulta.IndexOf("</table") < indice)//Verificar que no sobrepase
                        {
                            indice = -1;
                        }
                    }

                    // CheckEstados runs only after every row has parsed; an exception in any row
                    // skips it.
                    CheckEstados(_estados, manualUpdate);
                }
            }
            catch (Exception ex)
            {
                errorString = "ex:" + ex.ToString() + System.Environment.NewLine + errorString;
                error = -1;
            }
            isUpdating = false;
        }


        /// <summary>
        /// Delivery is checked against the single phrase "delivered", passed to IsDelivered with
        /// null as its second argument.
        /// </summary>
        public override bool IsEntregado()
        {
            List<string> estadosEntregado = new List<string>
            {
                "delivered"
            };
            return IsDelivered(estadosEntregado, null);
        }

        /// <summary>
        /// Returns the first entry of estados, or null when the list is empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                return estados.First();
            }
            else { return null; }
        }

    }
}
