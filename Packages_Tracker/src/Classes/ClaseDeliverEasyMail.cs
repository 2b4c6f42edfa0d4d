/*
 * Fetches the EasyMail track-and-trace web page for the stored tracking number and scrapes its
 * HTML table into ClaseEstado entries. The page is in Greek when the app culture starts with "el"
 * and in English otherwise. Update resets the status flags, rebuilds the URL and downloads the
 * page. It then walks the table row by row, reading the date, action and location cells, looks up
 * coordinates for each location and passes the list to CheckEstados. A failure sets error to -1,
 * no network sets -2, and isUpdating is cleared on every path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Runtime.Serialization;
using System.Threading.Tasks;

using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverEasyMail : ClaseDeliverParser
    {
        /// <summary>
        /// Both constructors end with Initialize, so the tracking URL, provider name, icon and
        /// colours are set however the object is created.
        /// </summary>
        public ClaseDeliverEasyMail() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverEasyMail(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Assumes App.currentCulture has at least two characters. The "el" prefix picks the Greek
        /// page, and any other prefix picks the /en/ page.
        /// </summary>
        private void Initialize()
        {
            if (App.currentCulture.Substring(0, 2) == "el")
                urlToNavigate = "https://trackntrace.easymail.gr/" + numSeguimiento;
            else
                urlToNavigate = "https://trackntrace.easymail.gr/en/" + numSeguimiento;

            nombreProv = "Easy Mail";
            pathImage = "ms-appx:///Assets/Icons/easymail-icon.png";
            providerColorBackground = "#FF6D2D7F";
            providerColorForeground = "#FFF7B837";
        }

        /// <summary>
        /// Recomputes urlToNavigate with the same culture rule as Initialize, so a culture change
        /// after creation is picked up; Update calls this first.
        /// </summary>
        public override void ChangeDataURL()
        {
            if (App.currentCulture.Substring(0, 2) == "el")
                urlToNavigate = "https://trackntrace.easymail.gr/" + numSeguimiento;
            else
                urlToNavigate = "https://trackntrace.easymail.gr/en/" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // The flags are reset before the request, so callers see an update in progress
                    // and no stale error from the previous run.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    // A new client is made for each update. GZip decompression matches the
                    // Accept-Encoding header sent below, and the Referer and Host headers are set
                    // to match the EasyMail sites.
                    HttpClient client = new HttpClient(new HttpClientHandler() { AutomaticDecompression = System.Net.DecompressionMethods.GZip });

                    client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Referer", "https://www.easymail.gr/");
                    client.DefaultRequestHeaders.Add("Host", "trackntrace.easymail.gr");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    string url = "";
                    if (App.currentCulture.Substring(0, 2) == "el")
                        url = "https://trackntrace.easymail.gr/" + numSeguimiento;
                    else
                        url = "https://trackntrace.easymail.gr/en/" + numSeguimiento;
                    
                    HttpResponseMessage response = await client.GetAsync(url);
                    // An empty body leaves the stored states untouched and error at 0. Otherwise
                    // the raw page is kept in errorString so that a later parse failure can be
                    // inspected.
                    string stringResult = await GetContent(response, false);
                    if (!string.IsNullOrEmpty(stringResult))
                    {
                        errorString = stringResult;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Parsing starts just past the "row mt-3" marker. If the marker is
                        // missing, IndexOf returns -1 and the +1 makes the search start at index 0
                        // of the whole page. The first "</tr" found from there is where the row
                        // loop begins.
                        string stringConsulta = stringResult.Substring(stringResult.IndexOf("row mt-3") + 1);
                        int pos = stringConsulta.IndexOf("</tr");
                        while (pos != -1)
                        {
                            // Each pass reads three td cells in order: date, action text and
                            // location. A missing tag makes Substring throw, which aborts the
                            // whole update through the outer catch and discards every row read so
                            // far.
                            stringConsulta = stringConsulta.Substring(pos);

                            DateTime _fecha = new DateTime();
                            string _action = "";
                            string _ubicacion = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Dates are parsed with the Greek culture after the Greek morning and
                            // evening markers are replaced with AM and PM. A text that still fails
                            // to parse throws into the outer catch. .DateTime keeps the clock time
                            // and drops the offset.
                            _fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("πμ", "AM").Replace("μμ", "PM"), new CultureInfo("el")).DateTime;

                            // Moves to the next cell's opening tag, then past its '>', so the text
                            // starts at that cell's content.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            _action = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            _ubicacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            // A location wrapped in a link is reduced to the link's text.
                            if (_ubicacion.Contains("<a"))
                            {
                                _ubicacion = _ubicacion.Substring(_ubicacion.IndexOf("<a") + 1);
                                _ubicacion = _ubicacion.Substring(_ubicacion.IndexOf(">") + 1);
                                _ubicacion = _ubicacion.Substring(0, _ubicacion.IndexOf("</a>")).Trim();
                            }

                            // Coordinates are looked up for every row, awaited one at a time.
                            ClaseEstado estado = new ClaseEstado(_action, _fecha, await GetCoordinatesFromLugar(_fecha, _ubicacion));
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estado);

                            // Another row is read only when a "<tr" comes before "</table>". If
                            // "</table>" is absent, pos1 is -1, so any row found gives pos > pos1
                            // and the loop stops. If neither is found, pos stays -1 and the loop
                            // also ends.
                            pos = stringConsulta.IndexOf("<tr");
                            int pos1 = stringConsulta.IndexOf("</table>");
                            if (pos > pos1)
                            {
                                pos = -1;
                            }
                        }

                        // The freshly scraped list goes to the base class together with
                        // manualUpdate, even when no rows were found.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    // The exception text is put in front, so errorString still holds the
                    // downloaded page after it.
                    errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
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
        /// Both the English and the Greek delivered keywords are passed, because the page language
        /// follows the culture.
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "delivered", "παραδόθηκε" });
        }

        /// <summary>
        /// Returns the first stored state, or null when none have been recorded.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
                return estados.First();
            else
                return null;
        }
    }
}
