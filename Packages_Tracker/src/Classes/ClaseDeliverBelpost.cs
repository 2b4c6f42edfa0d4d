/*
 * Fetches a carrier's search page for the tracking number with a single GET and scrapes its
 * GridInfo table into ClaseEstado entries. Each row yields a date, a status text and a place, and
 * the place is geocoded per row before the list reaches CheckEstados. The URL embeds
 * numSeguimiento, so ChangeDataURL rebuilds it at the start of every Update from the current
 * number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverBelpost : ClaseDeliverParser
    {
        public ClaseDeliverBelpost() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverBelpost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The URL is built from numSeguimiento as it stands when the constructor runs; Update
            // refreshes it through ChangeDataURL.
            urlToNavigate = "https://webservices.belpost.by/searchRu.aspx?search=" + numSeguimiento;
            nombreProv = "Belarus Post - \u0411\u0435\u043b\u043f\u043e\u0447\u0442\u0430";
            pathImage = "ms-appx:///Assets/Icons/belpost-icon.png";
            providerColorBackground = "#FF599DDF";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://webservices.belpost.by/searchRu.aspx?search=" + numSeguimiento;
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Status is reset first; the catch sets -1 and the network check sets -2.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    var handler = new HttpClientHandler();
                    handler.AutomaticDecompression = System.Net.DecompressionMethods.GZip;

                    // Headers are set through a collection initializer, and no cookie container is
                    // attached for this single request.
                    var client = new HttpClient(handler) { DefaultRequestHeaders = { { "Accept-Encoding", "gzip" }, { "User-Agent", App.agent }, { "Host", "webservices.belpost.by" }, { "Connection", "Keep-Alive" } } };
                    HttpResponseMessage response = await client.GetAsync("https://webservices.belpost.by/searchRu.aspx?search=" + numSeguimiento);
                    // GetContent turns the response into a string; a null or empty result skips
                    // parsing.
                    string responsestring = await GetContent(response, false);

                    if (!String.IsNullOrEmpty(responsestring))
                    {
                        errorString = responsestring;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // The scan starts one character past the first "GridInfo", or at index 0
                        // if it is missing.
                        string stringConsulta = responsestring.Substring(responsestring.IndexOf("GridInfo") + 1);
                        // The first anchor is a row end, "</tr", so the first "<td" found lies in
                        // the row after it. Later passes anchor on "<tr".
                        int pos = stringConsulta.IndexOf("</tr");

                        while (pos != -1)
                        {
                            stringConsulta = stringConsulta.Substring(pos);

                            DateTime fecha = new DateTime();
                            string lugar = "", lugar1 = "", lugar2 = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<font") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar2 = stringConsulta.Substring(0, stringConsulta.IndexOf("</font>")).Trim();

                            // An empty first cell leaves fecha at DateTime.MinValue. Otherwise the
                            // cell is parsed with Italian culture rules, and a bad value throws
                            // and sets error to -1.
                            if (!String.IsNullOrEmpty(lugar2))
                                fecha = DateTimeOffset.Parse(lugar2, new System.Globalization.CultureInfo("it")).DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The second cell's span text becomes the state's description.
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<font") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The third cell's text, lugar1, is used only as the geocoding query.
                            lugar1 = stringConsulta.Substring(0, stringConsulta.IndexOf("</font>")).Trim();

                            ClaseEstado _estado = new ClaseEstado(lugar, fecha, await GetCoordinatesFromLugar(fecha, lugar1));
                            _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(_estado);

                            // The loop ends when no further "<tr" exists or when "</table" comes
                            // first. A missing "</table" also ends it, since -1 is below any found
                            // position.
                            pos = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < pos)
                                pos = -1;
                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
                error = -2;

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is judged by IsDelivered against this single keyword.
            return IsDelivered(new List<string>() { "доставлен" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null with no stored states, otherwise the last one.
            if (estados.Count <= 0)
                return null;

            return estados.Last();
        }

        public List<ClaseLocation> GetLocations()
        {
            // Forwards false to the base GetLocations overload.
            return GetLocations(false);
        }
    }
}
