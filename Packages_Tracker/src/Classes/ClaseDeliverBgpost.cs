/*
 * Loads a postal carrier's item-events page with a single GET and reads the events table that
 * follows the "tabproperty" marker, skipping its first row. Each row has five cells: a date, two
 * place parts, a status text and a note. The place parts are joined for geocoding, the status
 * becomes the ClaseEstado description and the note is attached to it. The list goes to
 * CheckEstados, and error ends as 0, -1 on any exception or -2 without network.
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
    public class ClaseDeliverBgpost : ClaseDeliverParser
    {
        public ClaseDeliverBgpost() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverBgpost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The query string carries numSeguimiento as it stands when the constructor runs;
            // ChangeDataURL rebuilds the URL in Update.
            urlToNavigate = "http://www.bgpost.bg/IPSWebTracking/IPSWeb_item_events.asp?itemid=" + numSeguimiento + "&Submit=Submit";
            nombreProv = "Bulgarian Post - \u0411\u044a\u043b\u0433\u0430\u0440\u0441\u043a\u0438 \u041f\u043e\u0449\u0438";
            pathImage = "ms-appx:///Assets/Icons/bgpost-icon.png";
            providerColorBackground = "#FFFFD004";
            providerColorForeground = "#FF000000";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.bgpost.bg/IPSWebTracking/IPSWeb_item_events.asp?itemid=" + numSeguimiento + "&Submit=Submit";
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Status is reset before the request so an earlier failure code does not carry
                    // over.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    var handler = new HttpClientHandler();
                    handler.AutomaticDecompression = System.Net.DecompressionMethods.GZip;
                    var client = new HttpClient(handler) { DefaultRequestHeaders = { { "Accept-Encoding", "gzip" }, { "User-Agent", App.agent }, { "Host", "www.bgpost.bg" }, { "Connection", "Keep-Alive" } } };
                    HttpResponseMessage response = await client.GetAsync("http://www.bgpost.bg/IPSWebTracking/IPSWeb_item_events.asp?itemid=" + numSeguimiento + "&Submit=Submit");
                    // GetContent turns the response into a string; a null or empty result skips
                    // parsing and leaves error at 0.
                    string responsestring = await GetContent(response, false);

                    if (!String.IsNullOrEmpty(responsestring))
                    {
                        errorString = responsestring;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // The scan starts one character past the first "tabproperty", or at index
                        // 0 if it is absent.
                        string stringConsulta = responsestring.Substring(responsestring.IndexOf("tabproperty") + 1);
                        // Moving just past the first "</tr" drops the table's first row, so the
                        // loop begins with the next "<tr".
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("</tr") + 1);
                        int pos = stringConsulta.IndexOf("<tr");

                        while (pos != -1)
                        {
                            stringConsulta = stringConsulta.Substring(pos);

                            string dateString = "";
                            DateTime fecha = new DateTime();
                            string lugar = "", lugar1 = "", lugar2 = "";
                            string observacion = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            dateString = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // An empty date cell keeps fecha at DateTime.MinValue. A non-empty one
                            // is parsed with Bulgarian culture rules and throws on bad input,
                            // which ends the update with error -1.
                            if (!String.IsNullOrEmpty(dateString))
                                fecha = DateTimeOffset.Parse(dateString, new System.Globalization.CultureInfo("bg")).DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The second and third cells, lugar2 and lugar1, serve only as the
                            // geocoding query.
                            lugar2 = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar1 = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The fourth cell, lugar, becomes the state's description and the
                            // fifth becomes its note.
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // The query is the third cell, then the second: second cell "A" and
                            // third cell "B" give "B, A". If both cells are empty, the query is
                            // just ", ".
                            ClaseEstado _estado = new ClaseEstado(lugar, fecha, await GetCoordinatesFromLugar(fecha, lugar1 + ", " + lugar2));
                            _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estado.observacion = observacion;
                            _estados.Add(_estado);

                            // The loop stops when no further "<tr" exists or when "</table"
                            // precedes it. If "</table" is missing, IndexOf returns -1, which also
                            // stops it.
                            pos = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < pos)
                                pos = -1;
                        }

                        // The whole list, in page order, is handed to CheckEstados with the
                        // manualUpdate flag.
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
            // Either of the two keywords counts as delivered.
            return IsDelivered(new List<string>() { "delivered", "доставена" });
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
