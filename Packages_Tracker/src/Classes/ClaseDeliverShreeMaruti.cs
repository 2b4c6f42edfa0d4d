/*
 * Tracks a Shree Maruti courier shipment by posting the tracking number to the site's
 * track-your-shipment form and reading the HTML reply. The reply groups events under date header
 * rows, so Update runs two nested loops. The outer loop reads each header's date, and the inner
 * loop turns the rows beneath it into ClaseEstado entries that share that date. If the remaining
 * markup mentions DELIVERED, a final Delivered state is added from a separate shipment table and
 * auxBool is set, and IsEntregado returns it. The list goes to CheckEstados, and failures are
 * recorded in error and errorString.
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
using AndroidX.Fragment.App;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverShreeMaruti : ClaseDeliverParser
    {
        public ClaseDeliverShreeMaruti() : base(false, false, false, false, false, false)
        {
            this.Initialize();
        }

        public ClaseDeliverShreeMaruti(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            this.Initialize();
        }
        private void Initialize()
        {
            this.urlToNavigate = "https://www.shreemaruticourier.com/";
            this.nombreProv = "Shree Maruti";
            this.pathImage = "ms-appx:///Assets/Icons/shreemaruti-icon.png";
            this.providerColorBackground = "#FF21248B";
            this.providerColorForeground = "#FFDE2922";
        }

        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://www.shreemaruticourier.com/";

        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                // A missing network gives error -2 and returns without touching the stored states.
                this.error = -2;
                this.isUpdating = false;
                return;
            }
            try
            {
                this.error = 0;
                this.isUpdating = true;
                this.isUpdated = false;

                this.ChangeDataURL();

                var culture = App.currentCulture.Substring(0, 2);
                var handler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip };
                var client = new System.Net.Http.HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Host", "www.shreemaruticourier.com");
                // The home page is fetched first and its body discarded; HttpClientHandler keeps
                // any cookies it sets for the POST that follows.
                await client.GetAsync("https://www.shreemaruticourier.com/");
                // Referer and Origin are added after that GET, so only the form POST carries them.
                client.DefaultRequestHeaders.Add("Referer", "https://www.shreemaruticourier.com/");
                client.DefaultRequestHeaders.Add("Origin", "https://www.shreemaruticourier.com");
                var values_ = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("trackyourshipment", this.numSeguimiento),
                };
                var content = new FormUrlEncodedContent(values_);
                var httpResponse = await client.PostAsync("https://www.shreemaruticourier.com/track-your-shipment/", content);
                HttpContent contenido = httpResponse.Content;
                string responseString = null;

                Stream stream = await contenido.ReadAsStreamAsync();
                using (StreamReader reader = new StreamReader(stream))
                {
                    responseString = await reader.ReadToEndAsync();
                }

                if (!string.IsNullOrEmpty(responseString))
                {
                    this.errorString = responseString;
                    // Reset before parsing, so the shipment counts as delivered only if this
                    // response shows it.
                    this.auxBool = false;
                    List<ClaseEstado> _estados = new List<ClaseEstado>();
                    // Starts just after "traveling_div"; when the marker is missing, IndexOf gives
                    // -1, and the +1 makes the whole response the search text instead of throwing.
                    string stringConsulta = responseString.Substring(responseString.IndexOf("traveling_div") + 1);
                    // The exact header prefix, including "><", marks date rows; without it the
                    // outer loop never runs and only the delivered check can add a state.
                    int posInit = stringConsulta.IndexOf("<tr class=\"date_header\"><");
                    while (posInit != -1)
                    {
                        stringConsulta = stringConsulta.Substring(posInit);
                        DateTime datetime_ = new DateTime();
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        // The header cell holds the date, parsed with English culture; every event
                        // row under this header reuses this same DateTime, so the events of one
                        // day share one timestamp.
                        datetime_ = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("en")).DateTime;
                        int nextPosition = stringConsulta.IndexOf("</tr");
                        // Each inner pass walks three cells of one event row, and the third
                        // supplies the status text.
                        while (nextPosition != -1)
                        {
                            stringConsulta = stringConsulta.Substring(nextPosition);
                            string location = "";
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            var columnaUno = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            var columnaDos = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            var descripcionEstado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            // Uses the two-argument constructor, so no GetCoordinatesFromLugar
                            // lookup is made for these states.
                            ClaseEstado _estado = new ClaseEstado(descripcionEstado, datetime_);
                            _estado.lugarTo = location;
                            _estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                            _estados.Add(_estado);
                            // Decides where parsing goes next. If the next date header starts
                            // within 15 characters of the next "<tr", that row is the header
                            // itself, so the inner loop ends and the outer loop resumes at
                            // posInit; e.g. nextPosition 40 and posInit 40 differ by 0. Otherwise
                            // a "</table" before the next row, or a missing "</table", ends both
                            // loops.
                            nextPosition = stringConsulta.IndexOf("<tr");
                            posInit = stringConsulta.IndexOf("<tr class=\"date_header\"><");
                            int nextTable = stringConsulta.IndexOf("</table");
                            if (posInit != -1 && posInit - nextPosition < 15)
                                nextPosition = -1;
                            else
                            {
                                if(nextTable < nextPosition)
                                {
                                    nextPosition = -1;
                                    posInit = -1;
                                }
                            }
                        }
                    }
                    // Only the text left after the last parsed row is searched for "DELIVERED",
                    // and the match is case-sensitive.
                    if (stringConsulta.Contains("DELIVERED"))
                    {
                        this.auxBool = true;
                        // The delivery date is read from the first cell after the header row of
                        // the horizontal shipment table; if that table is missing, Substring(-1)
                        // throws, the run ends in error -1, and no states are passed on.
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("table_shippment horizontal_table"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("</tr"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        DateTimeOffset dtoffset = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("en"));
                        DateTime datetime_ = dtoffset.DateTime;
                        // Added after the timeline rows with a fixed English label and no
                        // location.
                        ClaseEstado _estado = new ClaseEstado(("Delivered"), datetime_);
                        _estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                        _estados.Add(_estado);
                    }
                    CheckEstados(_estados, manualUpdate);
                }
            }
            catch (System.Exception e)
            {
                this.errorString = "ex:" + e.ToString() + Environment.NewLine + this.errorString;
                this.error = -1;
            }
            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // True only when the last parsed response contained DELIVERED; nothing is recomputed
            // here.
            return auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null before any state exists, otherwise the last stored one.
            if (this.estados.Count <= 0)
                return null;
            else
                return this.estados.Last();
        }
    }

}
