/*
 * Tracks OSM Worldwide shipments by posting the tracking number as a form to the carrier's
 * tracking service and scraping the HTML table it returns. Initialize sets the browser URL,
 * display name, icon and colors, and every parsed state receives these through AddCaracteristics.
 * Update rebuilds the URL, downloads the page, and turns each table row into a ClaseEstado with
 * coordinates from GetCoordinatesFromLugar. It then passes the list to CheckEstados, and
 * IsEntregado and GetClaseEstadoActual read the stored states.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
namespace Classes
{
    [DataContract]
    public class ClaseDeliverOSMWorldwide : ClaseDeliverParser
    {
        #region Constructoras

        public ClaseDeliverOSMWorldwide() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverOSMWorldwide(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        #endregion Constructoras

        #region Metodos

        private void Initialize()
        {
            this.urlToNavigate = "https://www.osmworldwide.com/tracking/?trackingNumbers=" + this.numSeguimiento;
            this.nombreProv = "OSM Worldwide";
            this.pathImage = "ms-appx:///Assets/Icons/osmworldwide-icon.png";
            this.providerColorBackground = "#FFA2002B";
            this.providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Rebuilds the browser URL from the current numSeguimiento. Update calls it first, so a
        /// changed number is reflected.
        /// </summary>
        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://www.osmworldwide.com/tracking/?trackingNumbers=" + this.numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // error starts at 0 and ends as -1 on any exception or -2 without network.
                    // isUpdating is cleared after the if/else on every path.
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    ChangeDataURL();
                    string currentCulture = Packages_Tracker.App.currentCulture.Substring(0, 2);
                    var handler = new HttpClientHandler();
                    handler.AutomaticDecompression = System.Net.DecompressionMethods.GZip;
                    var client = new HttpClient(handler);
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                    // The Host header names the API host, while Referer and Origin point at the
                    // public tracking page, matching a request sent from that page.
                    client.DefaultRequestHeaders.Add("Host", "osmart.osmworldwide.us");
                    client.DefaultRequestHeaders.Add("Referer", "https://www.osmworldwide.com/tracking/?trackingNumbers=" + this.numSeguimiento);
                    client.DefaultRequestHeaders.Add("Origin", "https://www.osmworldwide.com");
                    var content_post = new FormUrlEncodedContent(new[]
                   {
                                                new KeyValuePair<string, string>("trackingNumbers", this.numSeguimiento)
                                            });
                    var response = await client.PostAsync("https://osmart.osmworldwide.us/OSMARTTracking/GetOSMARTResutls/", content_post);

                    HttpContent content = response.Content;

                    string parserString = null;
                    // The whole body is read into one string. An empty body skips parsing and
                    // CheckEstados, which leaves the stored states unchanged and error at 0.
                    using (var streamReader = new System.IO.StreamReader(await content.ReadAsStreamAsync()))
                        parserString = await streamReader.ReadToEndAsync();
                    if (!string.IsNullOrEmpty(parserString))
                    {
                        // Keeping the raw page in errorString lets the catch block prepend the
                        // exception text to it.
                        this.errorString = parserString;
                        this.auxBool = false;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // Parsing starts one character past the table marker. If the marker is
                        // missing, IndexOf gives -1, so Substring(0) keeps the whole page.
                        string stringConsulta = parserString.Substring(parserString.IndexOf("trackDetails centerDiv") + 1);

                        int contador = stringConsulta.IndexOf("</tr");


                        // Each pass cuts the text at the current row boundary and reads three
                        // cells in order: date, status, place.
                        while (contador != -1)
                        {
                            stringConsulta = stringConsulta.Substring(contador);

                            DateTime fecha = new DateTime();
                            string lugar = "", estado = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            string fechaStr = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            // Text up to the first comma is dropped and the rest is parsed with
                            // English culture. Without a comma, IndexOf gives -1, the start
                            // becomes 0 and the whole cell is parsed. .DateTime keeps the clock
                            // time and discards the offset.
                            fecha = DateTimeOffset.Parse(fechaStr.Substring(fechaStr.IndexOf(",") + 1), new CultureInfo("en")).DateTime;

                            // The +1 steps past the cell just read, so IndexOf finds the next
                            // "<td"; the text after its ">" is the cell content.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // The place text and the event time are used to look up coordinates
                            // for the state.
                            ClaseEstado _estado = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            _estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                            _estados.Add(_estado);//GENERACION DE LOS OBJETOS
                            // The loop ends when no "<tr" remains or when the table's end comes
                            // before the next row.
                            contador = stringConsulta.IndexOf("<tr");
                            int lastPos = stringConsulta.IndexOf("</table");
                            if (lastPos < contador)
                            {
                                contador = -1;
                            }

                        }
                        // CheckEstados receives the states in page order together with the
                        // manualUpdate flag.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {

                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
                this.error = -2;
            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return (IsDelivered(new List<string>() { "delivered" }));
        }


        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the last stored state, or null when there are none. Which state counts as
            // current depends on the order that CheckEstados keeps.
            if (this.estados.Count > 0)
            {
                return this.estados.Last();
            }
            else
            {
                return null;
            }
        }
        #endregion Metodos
    }
}
