/*
 * Scrapes the Suzhan public tracking page for one order code and turns each table row after the
 * Track_foot marker into a ClaseEstado with date, place coordinates and status. Update sends a
 * single GET with browser-like headers and reads the body as UTF-8 through the base GetContent
 * helper. It then cuts the HTML cell by cell with IndexOf and Substring. Rows are read until the
 * next row lies beyond the end of the table, and the collected list goes to CheckEstados.
 */
using System;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSuzhan : ClaseDeliverParser
    {
        public ClaseDeliverSuzhan()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSuzhan(String nombre, String numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            this.urlToNavigate = "http://www.fczk68.com/Home/PublicTrackEnglish?PlatForm=20&OrderCode=" + numSeguimiento;
            this.nombreProv = "Suzhan";
            this.pathImage = "ms-appx:///Assets/Icons/suzhan-icon.png";
            this.providerColorBackground = "#FF36A99D";
            this.providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Rebuilds the address from the current order code; Update calls it first so a changed
        /// code is picked up.
        /// </summary>
        public override void ChangeDataURL()
        {
            this.urlToNavigate = "http://www.fczk68.com/Home/PublicTrackEnglish?PlatForm=20&OrderCode=" + numSeguimiento;
        }

        /// <summary>
        /// error is 0 for a normal run, -1 when a request or the parsing throws, and -2 without
        /// network; isUpdating is cleared on every path.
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

                    HttpClientHandler httpHandler = new HttpClientHandler();
                    httpHandler.AutomaticDecompression = System.Net.DecompressionMethods.GZip;
                    // Headers are set in the client initializer, so they apply to the request made
                    // with this client.
                    HttpClient clientHTTP = new HttpClient(httpHandler) { DefaultRequestHeaders = { { "Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9" }, { "Accept-Encoding", "gzip" }, { "User-Agent", App.agent }, { "Referer", "http://www.fczk68.com/Home/PublicTrackEnglish" }, { "Host", "www.fczk68.com" }, { "Connection", "Keep-Alive" } } };
                    var response = await clientHTTP.GetAsync("http://www.fczk68.com/Home/PublicTrackEnglish?PlatForm=20&OrderCode=" + numSeguimiento);

                    // The page text read here drives all of the parsing below; it is also kept in
                    // errorString for error reports.
                    string responseString = await GetContent(response, false, "UTF-8", false);

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        errorString = responseString;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // If Track_foot is absent, IndexOf gives -1 and the +1 starts the scan at
                        // the beginning of the page.
                        String stringConsulta = responseString.Substring(responseString.IndexOf("Track_foot") + 1);

                        int index = stringConsulta.IndexOf("</tr");

                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);

                            DateTime _fecha;
                            _fecha = default(DateTime);
                            String _estado = "";
                            String _lugar = "";

                            // Each row is read as four cells in order: the first is stepped past,
                            // then come date, place and status.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            // Parsed with the English culture; a cell that does not parse throws,
                            // and the whole update ends with error -1.
                            DateTimeOffset newDateTime = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new System.Globalization.CultureInfo("en"));

                            _fecha = newDateTime.DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            _lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            _estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            String _estadoAux = _estado;
                            DateTime _fechaAux = _fecha;
                            // The place text is turned into coordinates before the state is built;
                            // the lookup is awaited per row, so rows stay in page order.
                            ClaseEstado claseEstado = new ClaseEstado(_estadoAux, _fechaAux, await GetCoordinatesFromLugar(_fecha, _lugar));

                            claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                            _estados.Add(claseEstado);

                            // Stops when no further "<tr" exists or the next one lies after
                            // "</table>": a next row at 200 with the table end at 150 ends the
                            // loop. It also stops after this row if no "</table>" follows, since
                            // every index then exceeds -1.
                            index = stringConsulta.IndexOf("<tr");

                            int indexTable = stringConsulta.IndexOf("</table>");

                            if (index > indexTable)
                            {
                                index = -1;
                            }
                        }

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

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Null when nothing is stored, otherwise the first stored state.
            if (estados.Count <= 0)
                return null;
            else
                return estados.First();
        }
    }
}
