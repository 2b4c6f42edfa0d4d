/*
 * Tracks a Speedy shipment by fetching the carrier's tracking page and cutting its HTML apart with
 * IndexOf and Substring. The page language, Bulgarian or English, is chosen from
 * App.currentCulture for both the browser link and the fetched page, while dates are always parsed
 * with Bulgarian culture rules. Update builds one ClaseEstado per history row (date, status,
 * place) and passes the list to CheckEstados. An exception sets error -1 and is prefixed to
 * errorString, and no network sets error -2. IsEntregado accepts the delivered wording in either
 * language.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Web;

#pragma warning disable 8618
namespace Classes
{
    [DataContract]
    public class ClaseDeliverSpeedybg : ClaseDeliverParser
    {
        #region Construtores. 

        public ClaseDeliverSpeedybg()
        : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSpeedybg(string nombre, string numSeguimiento)
        : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Uses the first two letters of App.currentCulture, so the culture name must be at least
        /// two characters long. For example, "bg-BG" keeps "bg", while any other culture such as
        /// "de-DE" falls back to "en".
        /// </summary>
        void Initialize()
        {

            string culture2Letter = App.currentCulture.Substring(0, 2);
            if (culture2Letter != "bg")
            {
                culture2Letter = "en";
            }

            urlToNavigate = "https://www.speedy.bg/" + culture2Letter + "/track-shipment?shipmentNumber=" + numSeguimiento;
            nombreProv = "Speedy.bg";
            pathImage = "ms-appx:///Assets/Icons/dpd-icon.png";
            providerColorBackground = "#FFDC0032";
            providerColorForeground = "#FFFFFFFF";
        }
        #endregion
        #region Metodos Publicos

        /// <summary>
        /// Repeats the language choice, so a change of app culture or tracking number since
        /// construction shows up in the link.
        /// </summary>
        public override void ChangeDataURL()
        {
            string culture2Letter = App.currentCulture.Substring(0, 2);
            if (culture2Letter != "bg")
            {
                culture2Letter = "en";
            }

            urlToNavigate = "https://www.speedy.bg/" + culture2Letter + "/track-shipment?shipmentNumber=" + numSeguimiento;
        }
        
        public override async Task Update(bool manualUpdate = false)
        {
            // All work happens only when a network is available. Otherwise error becomes -2 and
            // the previous states stay as they were.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    // Headers are added one by one, and the Host value names the same server the
                    // request is sent to.
                    var _client = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip });
                    _client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    _client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    _client.DefaultRequestHeaders.Add("Host", "www.speedy.bg");
                    _client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    string culture2Letter = App.currentCulture.Substring(0, 2);
                    if (culture2Letter != "bg")
                    {
                        culture2Letter = "en";
                    }
                    // The page language follows the same rule as urlToNavigate, so the fetched
                    // HTML is the version a user would see in the browser.
                    HttpContent content = (await _client.GetAsync("https://www.speedy.bg/" + culture2Letter + "/track-shipment?shipmentNumber=" + numSeguimiento)).Content;

                    string result = null;
                    // The body is read as a raw stream with StreamReader defaults, not through the
                    // GetContent helper the other parsers here call.
                    using (StreamReader reader = new(await content.ReadAsStreamAsync()))
                    {
                        result = await reader.ReadToEndAsync();
                    }

                    // An empty body skips parsing without setting an error: error stays 0 and
                    // CheckEstados is not called.
                    if (!string.IsNullOrEmpty((string)result))
                    {
                        errorString = (string)result;

                        List<ClaseEstado> _estados = new();

                        // Parsing starts just after the "section grey track-shipment" marker. The
                        // first "</tr>" after it ends the header row.
                        string stringConsulta = result.Substring(result.IndexOf("section grey track-shipment") + 1);

                        int indIniEntre1 = stringConsulta.IndexOf("</tr>");
                        // Each row is read as three cells in order: date, status and place. A
                        // missing marker makes Substring throw, and the catch then sets error -1
                        // so no rows from this run are kept.
                        while (indIniEntre1 != -1)
                        {

                            stringConsulta = stringConsulta.Substring(indIniEntre1);

                            DateTime fecha = new();
                            string estado = "";
                            string lugar = "";
                            string observacion = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            string sFecha = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // An empty date cell leaves fecha as default(DateTime) instead of
                            // failing. A filled cell is parsed with Bulgarian culture rules and
                            // its offset is dropped.
                            if (!string.IsNullOrEmpty(sFecha))
                            {
                                fecha = DateTimeOffset.Parse(sFecha, new CultureInfo("bg")).DateTime;
                            }

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Each "&nbsp;" in the place cell becomes a space, so "Sofia&nbsp;Hub"
                            // reads "Sofia Hub".
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");

                            // When the status cell has a second line, that line replaces the place
                            // cell. For example, "Delivered<br/>Sofia" gives estado "Delivered"
                            // and lugar "Sofia"; the 5 is the length of "<br/>".
                            if (estado.Contains("<br/>"))
                            {
                                lugar = estado.Substring(estado.IndexOf("<br/>") + 5).Trim();
                                estado = estado.Substring(0, estado.IndexOf("<br/>")).Trim();

                            }

                            ClaseEstado claseEstado = new(estado, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            // observacion is never filled by this parser, so every state gets an
                            // empty string.
                            claseEstado.observacion = observacion;
                            _estados.Add(claseEstado);

                            // Searching for "<tr" without ">" also finds rows that carry
                            // attributes. Setting -1 when "</table>" comes first ends the loop at
                            // the end of the table.
                            indIniEntre1 = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table>") < indIniEntre1)
                            {
                                indIniEntre1 = -1;
                            }

                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    errorString = $"ex:{ex}{Environment.NewLine}{errorString}";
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
        /// Lower-cases each status and looks for the English "delivered" or the Bulgarian wording,
        /// so either page language is recognised.
        /// </summary>
        public override bool IsEntregado()
        {
            foreach (ClaseEstado claseEstado in estados)
            {
                if ((!string.IsNullOrEmpty(claseEstado.estado) && claseEstado.estado.ToLower().Contains("delivered"))
                    || (!string.IsNullOrEmpty(claseEstado.estado) && claseEstado.estado.ToLower().Contains("доставено")))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Takes the last element of estados as the current state, or null when the list is empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            return null;

        }

        public List<ClaseLocation> GetLocations()
        {
            return GetLocations(false);
        }
        
        #endregion
    }
}
