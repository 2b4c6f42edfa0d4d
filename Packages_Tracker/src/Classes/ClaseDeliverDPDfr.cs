/*
 * Scrapes the HTML tracking page of trace.dpd.fr by plain string searching. Update fetches the
 * page, jumps past the "tableTrace" marker and then walks the table row by row, reading four cells
 * per row: date, time, description and place. Each row becomes a ClaseEstado with coordinates
 * looked up from the place, and the list goes to CheckEstados. Delivery is decided afterwards by
 * IsDelivered looking for "livré", and the first stored entry is treated as the current one.
 * Errors are -2 offline and -1 on any exception, which includes any row that does not fit the
 * expected cell layout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Classes;
using Packages_Tracker;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.Serialization;
using System.Net;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDPDfr : ClaseDeliverParser
    {
        public ClaseDeliverDPDfr() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDPDfr(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://trace.dpd.fr/fr/trace_" + numSeguimiento;
            nombreProv = "DPD.fr";
            pathImage = "ms-appx:///Assets/Icons/dpd-icon.png";
            providerColorBackground = "#FFDC0032";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://trace.dpd.fr/fr/trace_" + numSeguimiento;
        }
        public override async Task Update(bool manualUpdate = false)
        {
            if(NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    HttpClientHandler _handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    // The headers are set through a collection initializer on
                    // DefaultRequestHeaders, equivalent to calling Add for each one.
                    HttpClient client = new HttpClient(_handler)
                    {
                        DefaultRequestHeaders = {
                            { "Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9" },
                            { "Accept-Encoding", "gzip" },
                            { "User-Agent", App.agent },
                            { "Host", "trace.dpd.fr" },
                            { "Connection", "Keep-Alive" },
                            { "Referer", "https://www.dpd.com/" }
                        }
                    };

                    HttpResponseMessage response = await client.GetAsync("https://trace.dpd.fr/fr/trace_" + numSeguimiento);
                    string result = await GetContent(response);

                    // An empty page leaves error at 0 and skips CheckEstados.
                    if(!String.IsNullOrEmpty(result))
                    {
                        errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // If the marker is absent, IndexOf returns -1, and +1 makes the search
                        // start at the beginning of the page.
                        string stringConsulta = result.Substring(result.IndexOf("tableTrace") + 1);
                        // The first "</tr" closes the header row; each pass cuts to the end of the
                        // previous row and reads the cells of the next one.
                        int i = stringConsulta.IndexOf("</tr");
                        while (i != (-1))
                        {
                            stringConsulta = stringConsulta.Substring(i);

                            DateTime fecha = default(DateTime);
                            string descripcion = "", fechaAux = "", lugar = "";

                            // Cell pattern used throughout: jump to the next "<td", skip past its
                            // ">", and take text up to "</td>".
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            fechaAux = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            // An empty date cell leaves fecha at DateTime's default date, to which
                            // the time below is still added.
                            if(!String.IsNullOrEmpty(fechaAux))
                            {
                                fecha = DateTimeOffset.Parse(fechaAux, new System.Globalization.CultureInfo("fr")).DateTime;
                            }
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            DateTimeOffset time = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new System.Globalization.CultureInfo("fr"));
                            // A time of exactly 00:00 is stored as 00:01; for example, "14:35"
                            // stays 14:35 while "00:00" becomes 0:01.
                            TimeSpan timespan = new TimeSpan(time.Hour, time.Hour == 0 && time.Minute == 0 ? 1 : time.Minute, time.Second);
                            // Keeps the date from the first cell and replaces its time with the
                            // parsed clock time.
                            fecha = fecha.Date + timespan;

                            // Starting one character past "<" still finds the same closing ">" of
                            // the tag, so this matches the pattern used above.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // <br> becomes ". ", newlines are removed and &nbsp; becomes a space,
                            // then DecodeFromUnicode and DeleteBlankSpaces run on the result.
                            descripcion = DeleteBlankSpaces(DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("<br>", ". ").Replace("\n", "").Replace("&nbsp;", " ")));

                            // Only the first span is handled: everything from "<span" to the end
                            // is replaced by the span's inner text, e.g. "Colis <span
                            // x>livré</span> ok" becomes "Colis livré".
                            if(descripcion.Contains("<span"))
                            {
                                string aux = descripcion.Substring(descripcion.IndexOf("<span"));
                                string aux2 = aux.Substring(aux.IndexOf(">") + 1);
                                aux2 = aux2.Substring(0, aux2.IndexOf("</span>")).Trim();

                                descripcion = descripcion.Replace(aux, aux2);
                            }

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The place cell gets the same <br> and &nbsp; replacements, and its
                            // text is what the coordinate lookup uses.
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("<br>", ". ").Replace("&nbsp;", " ");

                            // Coordinates are awaited row by row, in page order.
                            ClaseEstado estado = new ClaseEstado(descripcion, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estado);

                            // The loop ends when no "<tr" follows or when "</table" comes before
                            // it; it also ends when no "</table" is left, since -1 is below any
                            // found index.
                            i = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < i) i = -1;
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
            isUpdating = false;
        }

        /// <summary>
        /// Delivery is decided from the stored entries by the base IsDelivered with the single
        /// keyword "livré".
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "livré" });
        }

        /// <summary>
        /// The first stored entry is treated as the current one, matching a page listed newest
        /// first; null when nothing is stored.
        /// </summary>
        public override ClaseEstado? GetClaseEstadoActual()
        {
            if(estados.Count <= 0)
            {
                return null;
            }

            return estados.First();
        }
    }
}
