/*
 * Scrapes the tracking table of corporativo.directlog.com.br. Update posts a form with the
 * tracking number, reads the reply as ISO-8859-1 and walks the table that follows the last "DATA"
 * in the page. Each row is read as five cells: date, time, status text, place and an observation.
 * Every row becomes a ClaseEstado whose text comes from the third cell, with the fifth cell stored
 * as observacion and coordinates looked up from the place. CheckEstados then receives the list.
 * Delivery is detected by IsDelivered looking for "entregado" or "entregue". Errors are -2 offline
 * and -1 on any exception, including rows that do not fit the expected layout.
 */
using Classes;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDirectLog : ClaseDeliverParser
    {
        public ClaseDeliverDirectLog() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDirectLog(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://corporativo.directlog.com.br/track_individual/index.asp?numtracking=" + numSeguimiento;
            nombreProv = "Americanas entrega";
            pathImage = "ms-appx:///Assets/Icons/directlog-icon.png";
            providerColorBackground = "#FFFD0023";
            providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Only the navigation URL carries the tracking number in its query; Update sends it in the
        /// form body instead.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://corporativo.directlog.com.br/track_individual/index.asp?numtracking=" + numSeguimiento;
        }
        public override async Task Update(bool manualUpdate = false)
        {
            // Offline skips the request and sets -2.
            if(NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    HttpClientHandler _handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    HttpClient client = new HttpClient(_handler);
                    client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Referer", "https://www.americanasentrega.com.br/");
                    client.DefaultRequestHeaders.Add("Origin", "https://www.americanasentrega.com.br");
                    client.DefaultRequestHeaders.Add("Host", "corporativo.directlog.com.br");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    // Form sent with the request: tipo is "0", numtracking is the tracking number
                    // and tknConsulta is left empty.
                    FormUrlEncodedContent contentType = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string,string>("tipo", "0"),
                        new KeyValuePair<string,string>("numtracking", numSeguimiento),
                        new KeyValuePair<string,string>("tknConsulta", "")
                    });
                    HttpResponseMessage response = await client.PostAsync("https://corporativo.directlog.com.br/track_individual/index.asp", contentType);

                    // The reply is decoded as ISO-8859-1 so that accented Portuguese text is read
                    // correctly.
                    string result = await GetContent(response, true, "ISO-8859-1");

                    // An empty reply leaves error at 0 and does not call CheckEstados.
                    if(!String.IsNullOrEmpty(result))
                    {
                        errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // LastIndexOf picks the final "DATA" header; +1 starts just after its
                        // first letter, or at the page start if it is missing.
                        string stringConsulta = result.Substring(result.LastIndexOf("DATA") + 1);
                        // The first "</tr" closes the header row; each pass cuts to a row end and
                        // reads the next row's cells.
                        int i = stringConsulta.IndexOf("</tr");
                        while (i != (-1))
                        {
                            stringConsulta = stringConsulta.Substring(i);

                            DateTime fecha = default(DateTime);
                            string observacion = "", lugar = "", observador = "", fechaAux = "";

                            // The loop stops before reading a row once "Dados" appears in the
                            // remaining text at an index below i + 100, i being the position cut
                            // at this pass.
                            if(stringConsulta.Contains("Dados") && stringConsulta.IndexOf("Dados") - i < 100)
                            {
                                break;
                            }

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Bold and line-break tags are stripped from each cell the same way
                            // before parsing or storing.
                            fechaAux = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("<b>", "").Replace("</b>", "").Replace("<br>", "");
                            if(!String.IsNullOrEmpty(fechaAux))
                            {
                                // Parsed with Portuguese culture rules; an empty cell leaves fecha
                                // at the default date.
                                fecha = DateTimeOffset.Parse(fechaAux, new System.Globalization.CultureInfo("pt")).DateTime;
                            }
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            DateTimeOffset time = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("<b>", "").Replace("</b>", "").Replace("<br>", ""), new System.Globalization.CultureInfo("pt"));
                            // A time of exactly 00:00 is stored as 00:01, e.g. "00:00" becomes
                            // 0:01 while "09:20" is unchanged.
                            TimeSpan timespan = new TimeSpan(time.Hour, time.Hour == 0 && time.Minute == 0 ? 1 : time.Minute, time.Second);
                            // Keeps only the date part of fecha and adds the clock time parsed
                            // from the second cell.
                            fecha = fecha.Date + timespan;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            observador = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("<b>", "").Replace("</b>", "").Replace("<br>", "");

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("<b>", "").Replace("</b>", "").Replace("<br>", "");

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("<b>", "").Replace("</b>", "").Replace("<br>", "");


                            // The third cell supplies the entry's text and the fourth the place
                            // used for coordinates; lookups are awaited one row at a time.
                            ClaseEstado estado = new ClaseEstado(observador, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            estado.observacion = observacion;
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estado);

                            // Position of the next row in the remaining text.
                            i = stringConsulta.IndexOf("<tr");
                            // The loop ends once "</table>" lies within the first 100 characters
                            // of the remaining text, and also when it is absent, because -1 is
                            // below 100.
                            if(stringConsulta.IndexOf("</table>") < 100)
                            {
                                i = -1;
                            }
                        }
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch(Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            // Cleared on every path, including offline and failure.
            isUpdating = false;

        }

        /// <summary>
        /// Delivery is decided from the stored entries by the base IsDelivered with two keywords,
        /// "entregado" and "entregue".
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "entregado", "entregue" });
        }

        /// <summary>
        /// The last stored entry is taken as the current one; returns null when nothing is stored.
        /// </summary>
        public override ClaseEstado? GetClaseEstadoActual()
        {
            if(estados.Count <= 0)
            {
                return null;
            }

            return estados.Last();
        }

        /// <summary>
        /// Forwards to the base overload with false.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return GetLocations(false);
        }
    }
}
