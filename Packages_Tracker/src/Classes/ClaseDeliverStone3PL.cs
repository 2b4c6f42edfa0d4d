/*
 * Scrapes the Stone3PL public tracking page for one tracking number and turns each listed event
 * into a ClaseEstado for the base parser. Update first loads the site home page, then requests the
 * tracking page with that page as Referer, and walks the returned HTML by repeated IndexOf and
 * Substring calls. Each event takes its date from an h3, its time of day from the following p, and
 * its status text from the next h3 or p. The walk stops before it reaches the part of the page
 * near the tracking number. The finished list goes to CheckEstados, and the raw page and any
 * exception are recorded in errorString and error.
 */
using System;
using System.Net.Http;
using System.Runtime.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Net;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverStone3PL : ClaseDeliverParser
    {
        public ClaseDeliverStone3PL()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverStone3PL(String nombre, String numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// The page address embeds numSeguimiento as it stands when this runs; ChangeDataURL
        /// rebuilds it later.
        /// </summary>
        private void Initialize()
        {
            this.urlToNavigate = "http://stone3pl.com/?route=services%2Ftrack&nums=" + numSeguimiento;
            this.nombreProv = "Stone3PL";
            this.pathImage = "ms-appx:///Assets/Icons/stone3pl-icon.png";
            this.providerColorBackground = "#FFEF7422";
            this.providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Rebuilds the address from the current tracking number; Update calls it first so a
        /// changed number is picked up.
        /// </summary>
        public override void ChangeDataURL()
        {
            this.urlToNavigate = "http://stone3pl.com/?route=services%2Ftrack&nums=" + numSeguimiento;
        }

        /// <summary>
        /// error is 0 for a normal run, -1 when a request or the parsing throws, and -2 when no
        /// network is available; isUpdating is cleared on every path.
        /// </summary>
        public async override System.Threading.Tasks.Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    HttpClientHandler httpHandler = new HttpClientHandler()
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip
                    };

                    HttpClient clientHTTP = new HttpClient(httpHandler);

                    clientHTTP.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    clientHTTP.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    clientHTTP.DefaultRequestHeaders.Add("Host", "stone3pl.com");
                    clientHTTP.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The home page response is discarded; the handler's default cookie handling
                    // keeps any cookies it sets for the tracking request that follows.
                    await clientHTTP.GetAsync("http://stone3pl.com/");

                    clientHTTP.DefaultRequestHeaders.Add("Referer", "http://stone3pl.com/");

                    var response = await clientHTTP.GetAsync("http://stone3pl.com/?route=services%2Ftrack&nums=" + numSeguimiento);
                    HttpContent content = response.Content;

                    string responseString = null;

                    using (var stream = await content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(stream))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        errorString = responseString;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Parsing starts just after the "status bg-blue" marker; if the marker is
                        // absent, IndexOf gives -1 and the +1 makes the scan start at the
                        // beginning of the page.
                        string stringConsulta = responseString.Substring(responseString.IndexOf("status bg-blue") + 1);

                        int index = stringConsulta.IndexOf("<div");

                        // On the first pass index points at a "<div"; on later passes it points at
                        // the next "<h3", where the next event's date sits.
                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);

                            DateTime _fecha;
                            _fecha = default(DateTime);
                            String _estado = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<h3"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            // The h3 text is the event date, parsed with the English culture; only
                            // its Date part is kept below.
                            DateTimeOffset newDateTime = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</h3>")).Trim(), new System.Globalization.CultureInfo("en"));
                            _fecha = newDateTime.DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<p"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            DateTimeOffset newDateTime2 = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</p>")).Trim(), new System.Globalization.CultureInfo("en"));
                            // A time of exactly midnight is stored as 00:01, so a p of "0:00"
                            // gives 00:01:00, while any other time keeps its hour, minute and
                            // second.
                            TimeSpan _hora = new TimeSpan(newDateTime2.Hour, newDateTime2.Hour == 0 && newDateTime2.Minute == 0? 1:newDateTime2.Minute, newDateTime2.Second);

                            _fecha = _fecha.Date + _hora;

                            int indexAux = stringConsulta.IndexOf("<p");

                            // The status comes from whichever of the next h3 or p appears first.
                            // If no h3 is left, the p branch is taken.
                            if (stringConsulta.IndexOf("<h3") != -1 && stringConsulta.IndexOf("<h3") < indexAux)
                            {
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<h3") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                                _estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</h3>")).Trim();
                            }
                            else
                            {
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<p") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                                _estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</p>")).Trim();
                            }

                            ClaseEstado claseEstado = new ClaseEstado(_estado, _fecha);

                            claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                            _estados.Add(claseEstado);

                            // The loop goes on only when another h3 lies at least 50 characters
                            // before the next occurrence of the tracking number. An h3 at 120 with
                            // the number at 400 continues, while an h3 at 380 with the number at
                            // 400 stops. An h3 after the number also stops, as does a number that
                            // no longer appears.
                            index = stringConsulta.IndexOf("<h3");

                            int indexSeg = stringConsulta.IndexOf(numSeguimiento);
                            if (index > indexSeg || (indexSeg - index < 50))
                            {
                                index = -1;
                            }
                        }

                        // Called even when no event was found, with an empty list.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (System.Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + System.Environment.NewLine + errorString;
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
            // Passes the keyword list {"delivered"} and null to the base check.
            return IsDelivered(new List<string>() { "delivered" }, null);
        }

        /// <summary>
        /// Null when nothing is stored, otherwise the first stored state.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;
            else
                return estados.First();
        }
    }
}
