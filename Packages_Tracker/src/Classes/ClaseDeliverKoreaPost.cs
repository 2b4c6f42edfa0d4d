/*
 * Tracks a Korea Post EMS shipment by posting the tracking number to the trace servlet and
 * scraping the returned HTML table into ClaseEstado entries. The finished list goes to
 * CheckEstados. Both constructors call Initialize, which sets the URL and provider branding that
 * Update later copies onto every state. Update sets error to 0 on success, -1 on any exception and
 * -2 when there is no network. isUpdating is set back to false at the end in all three cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Globalization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverKoreaPost: ClaseDeliverParser
    {
        /// <summary>
        /// The six false flags go to the base class unchanged; like the other constructor, this one
        /// ends in Initialize so the provider fields are always filled.
        /// </summary>
        public ClaseDeliverKoreaPost() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverKoreaPost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://ems.epost.go.kr/front.Tracking01Eng.postal";

            nombreProv = "Korea Post";
            pathImage = "ms-appx:///Assets/Icons/koreapost-icon.png";
            providerColorBackground = "#FFEE2722";
            providerColorForeground = "#FFFAB20B";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://ems.epost.go.kr/front.Tracking01Eng.postal";
        }

        /// <summary>
        /// Runs the whole cycle: check the network, send the request, read the body, parse the
        /// rows, then store them through CheckEstados.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();
                    // A new client with gzip decompression is built on each call, so the
                    // Accept-Encoding header below matches what the handler can unpack.
                    HttpClient client = new HttpClient(new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip });
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                    client.DefaultRequestHeaders.Add("Referer", "https://ems.epost.go.kr/front.Tracking01Eng.postal");
                    client.DefaultRequestHeaders.Add("Origin", "https://ems.epost.go.kr");
                    client.DefaultRequestHeaders.Add("Host", "trace.epost.go.kr");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The command and JspURI fields pick the English EMS result page, and
                    // POST_CODE carries the tracking number.
                    FormUrlEncodedContent formData = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
                    {
                        new KeyValuePair<string, string>("target_command", "kpl.tts.tt.epost.cmd.RetrieveEmsTraceEngCmd"),
                        new KeyValuePair<string, string>("JspURI", "/xtts/tt/epost/ems/EmsSearchResultEng.jsp"),
                        new KeyValuePair<string, string>("POST_CODE", numSeguimiento)
                    });

                    HttpContent responseContent = (await client.PostAsync("https://trace.epost.go.kr/xtts/servlet/kpl.tts.common.svl.SttSVL", formData)).Content;

                    string contents = null;
                    Stream responseStream = await responseContent.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(responseStream))
                    {
                        contents = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(contents))
                    {
                        // The raw page is kept so that, if parsing throws, the catch block can put
                        // the exception text in front of it.
                        errorString = contents;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Get the text content of the page
                        string stringConsulta = contents.Substring(contents.IndexOf("Delivery Status for") + 1);
                        // If "Delivery Status for" is missing, IndexOf gives -1, the +1 makes it
                        // 0, and the whole page is scanned. The first "</tr" found marks where row
                        // scanning starts.
                        int indexTr = stringConsulta.IndexOf("</tr");

                        string estado = "";
                        // Each pass reads three cells, date, state and location, from the next row
                        // and turns them into one ClaseEstado.
                        while (indexTr != -1)
                        {
                            stringConsulta = stringConsulta.Substring(indexTr); // Gets rid of the last part of the string, making the process faster
                            DateTime dateConsulta = new DateTime();
                            string consultaEstado = "";
                            string lugar = "";
                            string fecha = "";

                            // First TD should be Date and time
                            stringConsulta = stringConsulta.Substring((stringConsulta.IndexOf("<td")));
                            // Skips past the '>' of the opening td tag, so the cell text starts
                            // right after it.
                            stringConsulta = stringConsulta.Substring((stringConsulta.IndexOf(">") + 1));
                            fecha = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            if (!string.IsNullOrEmpty(fecha))
                            {
                                // The date is parsed with English culture. An empty cell leaves
                                // the default DateTime, and a text that cannot be parsed throws,
                                // which ends in error -1.
                                dateConsulta = DateTimeOffset.Parse(fecha, new CultureInfo("en")).DateTime;
                            }

                            // Second TD should be title data, but in this case is repeadted the state
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1); // Append one char index to find the next TD
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            consultaEstado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            // estado is declared outside the loop, so a row with an empty state
                            // cell takes the state of the row before it.
                            if (!string.IsNullOrEmpty(consultaEstado))
                            {
                                estado = consultaEstado;
                            }

                            // Third and last TD is the location
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1); // Append one char index to find the next TD
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            string estado_final = estado; // Avoid conflict
                            // The location is geocoded with an await for each row, so the rows are
                            // handled one after another.
                            ClaseEstado estadoAGuardar = new ClaseEstado(estado_final, dateConsulta, await GetCoordinatesFromLugar(dateConsulta, lugar));
                            estadoAGuardar.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estadoAGuardar);

                            // Continue data response
                            indexTr = stringConsulta.IndexOf("<tr");
                            // When the closing table tag comes before the next row, or is not
                            // found (-1 is smaller than any found index), the loop stops.
                            if(stringConsulta.IndexOf("</table") < indexTr)
                            {
                                // Check if the element exists or the reference is for another one
                                indexTr = -1;
                            }
                        }

                        // States are passed in page order, along with the manualUpdate flag.
                        CheckEstados(_estados, manualUpdate);
                        // End of the update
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
                // No request is sent when the network is unavailable; only the error code changes.
                error = -2;
            }

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Only the "delivery complete" text is given as a delivered marker, and the second
            // argument is null.
            return IsDelivered(new List<string>() { "delivery complete" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null when there are no states; otherwise it returns the last entry in list
            // order.
            if (estados.Count <= 0)
            {
                return null;
            }
            else
            {
                return estados.Last();
            }
        }
    }
}
