/*
 * Reads the tracking page of the carrier's French site with a single GET and scrapes it by
 * searching for fixed CSS class markers. The bold text after one marker decides the delivered
 * flag, and another marker supplies the estimated delivery date. Each event block yields a
 * description, a date and a place, which are geocoded and passed to CheckEstados.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    /// <summary>
    /// Serializable through DataContract; the display URL and the request URL are the same query
    /// URL built from numSeguimiento.
    /// </summary>
    [DataContract]
    public class ClaseDeliverTNTfr : ClaseDeliverParser
    {
        public ClaseDeliverTNTfr() : base()
        {
            Initialize();
        }
        public ClaseDeliverTNTfr(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The tracking number goes in the bonTransport query parameter, and the search mode is
            // fixed by radiochoixrecherche=BT.
            urlToNavigate = "http://www.tnt.fr/public/suivi_colis/recherche/visubontransport.do?&bonTransport=" + numSeguimiento + "&radiochoixrecherche=BT&radiochoixtypeexpedition=";
            nombreProv = "TNT.fr";
            
            pathImage = "ms-appx:///Assets/Icons/tnt-icon.png";
            providerColorBackground = "#FFFF6600";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.tnt.fr/public/suivi_colis/recherche/visubontransport.do?&bonTransport=" + numSeguimiento + "&radiochoixrecherche=BT&radiochoixtypeexpedition=";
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
                    // Rebuilds the URL so that a changed numSeguimiento is picked up before the
                    // request is made.
                    ChangeDataURL();

                    HttpClientHandler handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    // The headers are added through the collection initializer of
                    // DefaultRequestHeaders.
                    HttpClient client = new HttpClient(handler)
                    {
                        DefaultRequestHeaders = {
                        { "Accept-Encoding", "gzip" },
                        { "User-Agent", App.agent },
                        { "Host", "www.tnt.fr" },
                        { "Connection", "Keep-Alive" },
                    }
                    };

                    HttpResponseMessage response = await client.GetAsync("http://www.tnt.fr/public/suivi_colis/recherche/visubontransport.do?&bonTransport=" + numSeguimiento + "&radiochoixrecherche=BT&radiochoixtypeexpedition=");
                    HttpContent content = response.Content;
                    string responseString = null;
                    using (StreamReader reader = new StreamReader(await content.ReadAsStreamAsync()))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }

                    // An empty body leaves all state unchanged, and CheckEstados is not called.
                    if (!string.IsNullOrEmpty(responseString))
                    {
                        errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        if (responseString.Contains("suivi-title-selected"))
                        {
                            try
                            {
                                // Takes the first bold text after the status marker and decodes
                                // it. The parcel counts as delivered only when the lowercased text
                                // equals "livré", and any extraction failure sets the flag to
                                // false. When the marker is absent the flag keeps its previous
                                // value.
                                string etat_parcial = responseString.Substring(responseString.IndexOf("suivi-title-selected"));
                                etat_parcial = etat_parcial.Substring(etat_parcial.IndexOf("<b>") + 3);
                                etat_parcial = DecodeFromUnicode(etat_parcial.Substring(0, etat_parcial.IndexOf("</b>")));

                                auxBool = etat_parcial.ToLower() == "livré";
                            }
                            catch
                            {
                                auxBool = false;
                            }
                        }
                        if (responseString.Contains("infosLivraisonColis"))
                        {
                            try
                            {
                                // Uses the last occurrence of the marker, and parses its bold text
                                // day first with French culture. If parsing fails, timeEstimated
                                // is reset to DateTime.MinValue.
                                string time_parcial = responseString.Substring(responseString.LastIndexOf("infosLivraisonColis"));
                                time_parcial = time_parcial.Substring(time_parcial.IndexOf("<b>") + 3);
                                time_parcial = time_parcial.Substring(0, time_parcial.IndexOf("</b>"));
                                DateTimeOffset time = DateTimeOffset.Parse(time_parcial, new CultureInfo("fr"));
                                timeEstimated = time.DateTime;
                            }
                            catch
                            {
                                timeEstimated = DateTime.MinValue;
                            }
                        }

                        // If the marker is missing, IndexOf gives -1 and the scan starts from the
                        // beginning of the page.
                        string stringConsulta = responseString.Substring(responseString.IndexOf("result__content") + 1);
                        // Each event block begins at this class marker.
                        int _flag = stringConsulta.IndexOf("roster-palm");

                        while (_flag != -1)
                        {
                            stringConsulta = stringConsulta.Substring(_flag);

                            DateTime date;
                            date = DateTime.MinValue;
                            string description = "";
                            string lugar = "";
                            string fecha = "";

                            // Each block holds three div elements in order: description, date and
                            // place.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            description = DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim());

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Non-breaking spaces are turned into plain spaces and extra blanks
                            // are removed. An empty date leaves the entry at DateTime.MinValue,
                            // while unparseable text throws into the outer catch.
                            fecha = DeleteBlankSpaces(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Replace("&nbsp;", " ").Trim());
                            if (!string.IsNullOrEmpty(fecha))
                            {
                                date = DateTimeOffset.Parse(fecha, new CultureInfo("fr")).DateTime;
                            }

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim());

                            ClaseEstado e = new ClaseEstado(description, date, await GetCoordinatesFromLugar(date, lugar));
                            e.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            
                            _estados.Add(e);

                            // Stops when the closing marker comes before the next block. It also
                            // stops when that marker is missing, since its -1 is smaller than any
                            // found index.
                            _flag = stringConsulta.IndexOf("roster-palm");
                            if (stringConsulta.IndexOf("roster__push") < _flag)
                            {
                                _flag = -1;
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

        /// <summary>
        /// Returns the flag set from the status text on the last page that contained the status
        /// marker.
        /// </summary>
        public override bool IsEntregado()
        {
            return auxBool;
        }

        /// <summary>
        /// The first stored entry is treated as the current one, and null is returned when there
        /// are none.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                return estados.First();
            }
            else
            {
                return null;
            }
        }
    }
}
