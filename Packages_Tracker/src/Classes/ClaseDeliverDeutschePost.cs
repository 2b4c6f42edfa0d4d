/*
 * Tracks a Deutsche Post item by first querying the packet portal and, when that page reports "not
 * found", posting the number to the shipment query form instead. The resulting HTML is parsed in
 * one of two layouts, chosen by whether the portal's history table class appears. In portal rows
 * each row carries its own date. Query-form rows get a date only when their description contains "
 * am " followed by a parsable date. Both paths build ClaseEstado entries without coordinates and
 * hand them to CheckEstados. IsEntregado passes the German words "zugestellt" and "ausgeliefert"
 * to IsDelivered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDeutschePost : ClaseDeliverParser
    {
        public ClaseDeliverDeutschePost()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDeutschePost(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.packet.deutschepost.com/web/portal-europe/packet_traceit?barcode=" + numSeguimiento;
            nombreProv = "Deutsche Post";
            pathImage = "ms-appx:///Assets/Icons/deutschepost-icon.png";
            providerColorBackground = "#FFFFCE00";
            providerColorForeground = "#FF000000";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.packet.deutschepost.com/web/portal-europe/packet_traceit?barcode=" + numSeguimiento;
        }

        /// <summary>
        /// Verifica actualizacion y da formato al estado. Por defecto no lo guarda
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // error is reset to 0 here; it becomes -1 if anything below throws, including
                    // the deliberate throw for the no-information message.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    var handler = new HttpClientHandler();
                    handler.AutomaticDecompression = DecompressionMethods.GZip;

                    ChangeDataURL();

                    // The headers are added through a collection initializer on
                    // DefaultRequestHeaders, so they are set on this client and sent with the
                    // portal request.
                    HttpClient client = new HttpClient(handler)
                    {
                        DefaultRequestHeaders =
                        {
                            { "Accept-Encoding","gzip"},
                            { "User-Agent",Packages_Tracker.App.agent },
                            { "Host","www.packet.deutschepost.com" },
                            { "Set-Fetch-Dest","document"},
                            { "Set-Fetch-Mode","navigate"},
                            { "Set-Fetch-Site","same-origin"},
                            { "Set-Fetch-User","?1"},
                            { "Connection", "Keep-Alive" }
                        }
                    };

                    HttpContent contentPage = (await client.GetAsync("https://www.packet.deutschepost.com/web/portal-europe/packet_traceit?barcode=" + numSeguimiento)).Content;
                    string content = null;
                    Stream stream = await contentPage.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(stream)) {
                        content = await reader.ReadToEndAsync();
                    }
                
                    // The fallback depends only on the phrase "not found" appearing anywhere in
                    // the portal page. It also moves urlToNavigate from the portal to the query
                    // page.
                    if(content.Contains("not found"))
                    {
                        urlToNavigate = "https://www.deutschepost.de/sendung/simpleQuery.html?form.sendungsnummer=" + numSeguimiento;

                        HttpClient clientAux = new HttpClient();
                        // The three posting-date fields are sent empty, so only the tracking
                        // number is supplied.
                        List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>
                        {
                            new KeyValuePair<string, string>("form.einlieferungsdatum_tag", ""),
                            new KeyValuePair<string, string>("form.einlieferungsdatum_monat", ""),
                            new KeyValuePair<string, string>("form.einlieferungsdatum_jahr", ""),
                            new KeyValuePair<string, string>("form.sendungsnummer", numSeguimiento)
                        };
                        FormUrlEncodedContent content_ = new FormUrlEncodedContent(values);

                        // A separate plain HttpClient is used here, without the portal client's
                        // headers or GZip handler, and its response replaces content entirely.
                        HttpContent contentPage2 = (await clientAux.PostAsync("https://www.deutschepost.de/sendung/simpleQueryResult.html", content_)).Content;
                        content = null;
                        stream = await contentPage2.ReadAsStreamAsync();
                        using (StreamReader reader = new StreamReader(stream)) {
                            content = await reader.ReadToEndAsync();
                        }
                    }

                    if (!string.IsNullOrEmpty(content))
                    {
                        // The page is stored before parsing, so an exception leaves it in
                        // errorString after the exception text.
                        errorString = content;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        if (content.Contains("gmpacketTraceItHistoryTable")) {
                            // New API
                            string stringConsulta = content.Substring(content.IndexOf("gmpacketTraceItHistoryTable") + 1);
                            // Rows start after the header's "</tr>". Each pass reads a date cell
                            // and a description cell, and the description is passed through
                            // EncodeHTML.
                            int index = stringConsulta.IndexOf("</tr>");
                            while (index != -1)
                            {
                                stringConsulta = stringConsulta.Substring(index);
                                DateTime fecha = new DateTime();
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                // The first cell is parsed with the German culture and used as the
                                // event time. A value that fails to parse throws and ends the
                                // update with error -1.
                                fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("de")).DateTime;
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                var descripcion = EncodeHTML(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim());

                                ClaseEstado estado = new ClaseEstado(descripcion, fecha);
                                estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(estado);

                                index = stringConsulta.IndexOf("<tr");
                                if (stringConsulta.IndexOf("</table") < index)
                                {
                                    index = -1;
                                }
                            }
                        }
                        else
                        {
                            // Old API
                            if (content.Contains("Es konnten keine Informationen zur Sendung gefunden werden.")) {
                                // The bare exception skips the table parsing entirely, and the
                                // catch below records error -1 with the page kept in errorString.
                                throw new Exception();
                            }
                            // Because of the +1, a missing "dp-table" makes the search start at
                            // the beginning of the page.
                            string stringConsulta = content.Substring(content.IndexOf("dp-table") + 1);
                            int index = stringConsulta.IndexOf("</tr>");
                            while (index != -1)
                            {
                                stringConsulta = stringConsulta.Substring(index);
                                string descripcion = "";
                                string dateString = "";
                                // The event time defaults to today and is replaced only when the
                                // description text names a date.
                                DateTime fecha = DateTime.Today;
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                dateString = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                descripcion = EncodeHTML(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim());
                                // Take a description "X am D um H". The first cut keeps "am D um
                                // H", the second drops "am " to leave "D um H", and cutting at the
                                // next space leaves "D", which is then parsed with the German
                                // culture.
                                if (descripcion.Contains(" am "))
                                {
                                    dateString = descripcion.Substring(descripcion.IndexOf(" am ") + 1);
                                    dateString = dateString.Substring(dateString.IndexOf(" ") + 1);
                                    if (dateString.Contains(" "))
                                    {
                                        dateString = dateString.Substring(0, dateString.IndexOf(" "));
                                    }
                                    try
                                    {
                                        fecha = DateTimeOffset.Parse(dateString, new CultureInfo("de")).DateTime;
                                    }
                                    catch
                                    {
                                        // An unparsable date falls back to today instead of
                                        // stopping the update.
                                        fecha = DateTime.Today;
                                    }
                                }

                                ClaseEstado estado = new ClaseEstado(descripcion, fecha);
                                estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(estado);

                                // Like the portal loop, this one stops at "</table", so later
                                // "<tr" on the page are not read as rows.
                                index = stringConsulta.IndexOf("<tr");
                                if (stringConsulta.IndexOf("</table") < index)
                                {
                                    index = -1;
                                }
                            }
                        }

                        // This is reached only when content is not empty, and both layouts build
                        // their list in page order.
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
                // With no network, error is -2 and neither request is made.
                error = -2;
            }

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "zugestellt", "ausgeliefert" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The current state is taken from the end of the stored list, and the method returns
            // null when none exist.
            return estados.Count > 0 ? estados.Last() : null;
        }
    }
}
