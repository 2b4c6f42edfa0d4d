/*
 * Posts the tracking number as a form field to a tracking site and reads the HTML reply. The reply
 * is decoded with the declared charset when there is one. A table of events is then scraped row by
 * row, and the date, time, status and place cells of each row become a ClaseEstado handed to
 * CheckEstados. The date cell and the time cell are merged into one DateTime. Both constructors
 * call Initialize for the provider fields. Update reports through error (0, -1 on a caught
 * exception, -2 without network) and clears isUpdating at the end. GetClaseEstadoActual takes the
 * last stored status, so the table's order decides which event counts as current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Text;

namespace Classes
{
    [DataContract]
    #region ClaseDeliverNewgistics
    public class ClaseDeliverNewgistics : ClaseDeliverParser
    {
        public ClaseDeliverNewgistics()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverNewgistics(String nombre, String numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The URL holds no tracking number because the lookup is a form POST, not a query
            // string.
            this.urlToNavigate = "http://tracking.newgistics.com/";
            this.nombreProv = "Newgistics";
            this.pathImage = "ms-appx:///Assets/Icons/pitneybowes-icon.png";
            this.providerColorBackground = "#FF00BBE4";
            this.providerColorForeground = "#FF9FD067";
        }

        public override void ChangeDataURL()
        {
            this.urlToNavigate = "http://tracking.newgistics.com/";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Status is reset before any await, so isUpdating holds for the whole request.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    var httpClient = new HttpClient(new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip });
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", global::Packages_Tracker.App.agent);
                    httpClient.DefaultRequestHeaders.Add("Host", "tracking.smartlabel.com");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The only form field is the tracking number.
                    var content = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("TrackingValue", this.numSeguimiento )
                    });

                    HttpResponseMessage response = await httpClient.PostAsync("http://tracking.smartlabel.com/", content);


                    // Create an HTTP content object to read the body of the response
                    HttpContent Peticion = response.Content;

                    // Read the string asynchronously
                    string html = null;
                    // A declared charset is turned into an Encoding with byte-order-mark detection
                    // left on; an unknown charset name makes GetEncoding throw into the catch.
                    if (response.Content.Headers.ContentType.CharSet != null) // Case: CodePage supplied in header
                    {
                        using (StreamReader reader = new StreamReader(await Peticion.ReadAsStreamAsync(), Encoding.GetEncoding(response.Content.Headers.ContentType.CharSet), true))
                        {
                            html = await reader.ReadToEndAsync();
                        }
                    }
                    else // Case: CodePage isn't supplied in header
                    {
                        // Without a charset, StreamReader detects a byte order mark and otherwise
                        // reads UTF-8.
                        using (StreamReader reader = new StreamReader(await Peticion.ReadAsStreamAsync()))
                        {
                            html = await reader.ReadToEndAsync();
                        }
                    }

                    if (!String.IsNullOrEmpty(html))
                    {
                        // The raw HTML is kept so that an exception's text is prepended to it in
                        // the catch.
                        errorString = html;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // get list

                        string stringConsulta = html.Substring(html.LastIndexOf("headlineTrack") + 1);

                        // Parsing starts one character past the last headlineTrack marker. The
                        // first </tr> found ends the header row, so each pass starts at a row end
                        // and reads the next row's cells.
                        int index = stringConsulta.IndexOf("</tr>");

                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);

                            DateTime fecha = new DateTime();
                            string lugar = "";
                            string texto = "";
                            string fechastring;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            fechastring = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            // The first cell is a date read with English culture; its time part is
                            // discarded by fecha.Date below.
                            fecha = DateTimeOffset.Parse(fechastring, new System.Globalization.CultureInfo("en")).DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            fechastring = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            DateTimeOffset hora = DateTimeOffset.Parse(fechastring, new System.Globalization.CultureInfo("en"));
                            // Only the hour, minute and second of the time cell are used. An exact
                            // midnight becomes one minute past, e.g. 0:00 gives TimeSpan(0, 1, 0),
                            // while 15:45 stays 15:45.
                            TimeSpan add = new TimeSpan(hora.Hour, (hora.Hour == 0 && hora.Minute == 0) ? 1 : hora.Minute, hora.Second);

                            // Merges the date cell's day with the time cell's clock time.
                            fecha = fecha.Date.Add(add);


                            // The third cell is the status text and the fourth the place, with
                            // &nbsp; turned into spaces.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            texto = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");

                            // Each event's coordinates are awaited before the next row is read.
                            ClaseEstado c = new ClaseEstado(texto, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            c.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(c);

                            // Stops when the next <tr lies past </table>. A missing </table> gives
                            // ifin -1, so any found row index exceeds it and the loop ends. A
                            // missing <tr gives -1, which never exceeds ifin and ends the loop
                            // too.
                            index = stringConsulta.IndexOf("<tr");
                            int ifin = stringConsulta.IndexOf("</table>");
                            if(index > ifin)
                            {
                                index=-1;
                            }
                        }

                        // All rows read are passed together with the manualUpdate flag.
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

        public override Boolean IsEntregado()
        {
            // Delivery is judged by the single word "delivered", with null as the second list.
            List<string> s1 = new List<string>() { "delivered" };
            return IsDelivered(s1, null);
        }

        /// <summary>
        /// Returns the last stored status rather than the first, or null when there are none.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
            {
                return null;
            }

            return this.estados.Last();
        }

        #region Map functions
        /// <summary>
        /// Exposes the base map lookup with its flag fixed to false.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(false);
        }
        #endregion
    }
    #endregion

}
