/*
 * Downloads a parcel's tracking report page and scrapes its history list out of the HTML with
 * plain string searches. Each list item becomes a ClaseEstado, and the list is handed to
 * CheckEstados. Both constructors end in Initialize, which sets the browse URL, display name, icon
 * and colours. Update rebuilds the URL through ChangeDataURL, fetches the page and walks the items
 * in page order. Results go into shared fields: error is 0 after a run that didn't throw, -1 when
 * an exception was caught and -2 with no network. isUpdating is cleared at the end on every path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Globalization;

namespace Classes
{
    [DataContract]
    #region ClaseDeliverNationex
    public class ClaseDeliverNationex : ClaseDeliverParser
    {
        /// <summary>
        /// The parameterless base call passes six false flags and the other passes name and number;
        /// either way Initialize then sets the same provider fields.
        /// </summary>
        public ClaseDeliverNationex()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverNationex(String nombre, String numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // %5B%5D is the URL-encoded form of [], so the query reads tracking[]=<number>.
            this.urlToNavigate = "https://www.nationex.com/en/track/tracking-report/?tracking%5B%5D=" + this.numSeguimiento;
            this.nombreProv = "Nationex";
            this.pathImage = "ms-appx:///Assets/Icons/nationex-icon.png";
            this.providerColorBackground = "#FF3E6840";
            this.providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Rebuilds the same URL Initialize built, so a changed numSeguimiento is picked up before
        /// each download.
        /// </summary>
        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://www.nationex.com/en/track/tracking-report/?tracking%5B%5D=" + this.numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {

            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Status is reset before the first await, so isUpdating is already true while
                    // the request runs.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();
                    // Takes the first two characters of the app culture, e.g. "fr-CA" gives "fr";
                    // a shorter culture string makes Substring throw into the catch.
                    String userLang = global::Packages_Tracker.App.currentCulture.Substring(0, 2);

                    // The handler unpacks gzip bodies, matching the Accept-Encoding header sent
                    // below.
                    var httpClient = new HttpClient(new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip });
                    httpClient.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", global::Packages_Tracker.App.agent);
                    httpClient.DefaultRequestHeaders.Add("Host", "www.nationex.com");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    HttpResponseMessage response = await httpClient.GetAsync("https://www.nationex.com/en/track/tracking-report/?tracking%5B%5D=" + this.numSeguimiento);

                    string html = await GetContent(response, false, "UTF-8", false);

                    if (!String.IsNullOrEmpty(html))
                    {
                        // The raw page is kept in errorString so that an exception's text,
                        // prepended in the catch, sits on top of the HTML that failed to parse.
                        errorString = html;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // get list

                        string stringConsulta = html.Substring(html.IndexOf("class=\"parcels\""));
                        // Narrows the text first to the parcels section, then to the history
                        // container; a missing marker gives IndexOf -1, Substring throws, and the
                        // catch sets error to -1.
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("parcels_history container-fluid"));

                        int index = stringConsulta.IndexOf("<li");

                        while (index != -1)
                        {
                            // Each pass cuts to the next <li and reads its first three <div>
                            // bodies in order: time, place, event text.
                            stringConsulta = stringConsulta.Substring(index);

                            DateTime fecha = new DateTime();
                            string lugar = "";
                            string texto = "";
                            string hora = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // An empty first div leaves fecha at DateTime's default value instead
                            // of being parsed.
                            hora = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();
                            if (!String.IsNullOrEmpty(hora))
                            {
                                // French culture applies French day and month order and month
                                // names; .DateTime keeps the clock time as written and drops the
                                // offset.
                                fecha = DateTimeOffset.Parse(hora, new CultureInfo("fr")).DateTime;
                            }

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            texto = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();

                            // Coordinates are awaited one event at a time, so events are looked up
                            // in sequence.
                            ClaseEstado c = new ClaseEstado(texto, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            c.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(c);
                            
                            index = stringConsulta.IndexOf("<li");
                            // Stops when no further <li exists or the list's </ul comes first.
                            // With </ul at 200 and the next <li at 350, index becomes -1. A
                            // missing </ul gives -1 < 350, which also ends the loop.
                            if (stringConsulta.IndexOf("</ul") < index)
                            {
                                index = -1;
                            }
                        }

                        // The collected statuses are handed over in page order together with the
                        // manualUpdate flag.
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

            // Runs after success, caught failure or no network alike.
            isUpdating = false;
        }

        /// <summary>
        /// Delivery is judged by the single phrase "delivery completed", with null as the second
        /// list.
        /// </summary>
        public override Boolean IsEntregado()
        {
            List<string> s1 = new List<string>() { "delivery completed" };
            return IsDelivered(s1, null);
        }

        /// <summary>
        /// Returns the first stored status, or null when none are stored.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
            {
                return null;
            }

            return this.estados.First();
        }
    }
    #endregion
}
