/*
 * Scrapes Parcel Hero's public tracking page with one GET. It first tries to read a scheduled
 * delivery date into timeEstimated, ignoring any failure, then walks the rows of the last "table
 * tracking" table in the page. Each row gives a date, a time and a status; the states carry no
 * coordinates and are passed to CheckEstados. Errors set error -1 with the exception text, and no
 * network sets -2; isUpdating is cleared on every path.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.Runtime.Serialization;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverParcelHero : ClaseDeliverParser
    {
        public ClaseDeliverParcelHero() : base(false, false, false, false, false, false) { Initialize(); }
        public ClaseDeliverParcelHero(String nombre, String numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

        void Initialize()
        {
            urlToNavigate = "https://www.parcelhero.com/en-gb/courier-services/tracking/" + numSeguimiento;
            nombreProv = "Parcel Hero";
            pathImage = "ms-appx:///Assets/Icons/parcelhero-icon.png";
            providerColorBackground = "#FF36255C";
            providerColorForeground = "#FFFFFFFF";
        }


        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.parcelhero.com/en-gb/courier-services/tracking/" + numSeguimiento;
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
                    String stringConsulta;
                    ChangeDataURL();
                    // HttpRequest
                    HttpClientHandler httpClientHandler = new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    };
                    HttpClient client = new HttpClient(httpClientHandler);
                    // A browser-style Accept header is sent along with the user agent and gzip
                    // encoding.
                    client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.parcelhero.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    HttpResponseMessage response = await client.GetAsync("https://www.parcelhero.com/en-gb/courier-services/tracking/" + numSeguimiento);
                    var content = response.Content;
                    String responseString = null;

                    Stream stream = await content.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }

                    if (!String.IsNullOrEmpty(responseString))
                    {
                        errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // If the label is missing, -1 + 1 gives 0, so the date search below starts
                        // from the top of the page.
                        stringConsulta = responseString.Substring(responseString.IndexOf("Scheduled delivery Date:") + 1);
                        // The inner try keeps a missing or unreadable delivery date from stopping
                        // the history parsing; timeEstimated is then left unchanged.
                        try
                        {
                            // Fecha
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            DateTimeOffset dateTimeOffsetAux = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim(), new System.Globalization.CultureInfo("en"));
                            timeEstimated = dateTimeOffsetAux.DateTime;
                        }
                        catch
                        { }
                        // LastIndexOf picks the final occurrence. If there is none, -1 + 1 gives 0
                        // and the whole page is searched.
                        stringConsulta = responseString.Substring(responseString.LastIndexOf("table tracking") + 1);
                        // Starting at the first closing </tr skips the cells of the table's first
                        // row; the first <td found after it belongs to the following row.
                        int idxTR = stringConsulta.IndexOf("</tr");
                        while (idxTR != -1)
                        {
                            stringConsulta = stringConsulta.Substring(idxTR);

                            // Create estado element
                            DateTime timeAux;
                            timeAux = new DateTime();

                            // Fecha1
                            String estadoAux = "";
                            // This moves past the opening tag of the first cell, whose text up to
                            // </td> is the date.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            DateTimeOffset dateTimeOffsetAux = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new System.Globalization.CultureInfo("en"));
                            timeAux = dateTimeOffsetAux.DateTime;
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));

                            // Fecha2
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            DateTimeOffset hourOffsetAux = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new System.Globalization.CultureInfo("en"));
                            // Example: a time cell of 00:00 gives 00:01:00; 09:15 stays 09:15:00.
                            TimeSpan hourAux = new TimeSpan(hourOffsetAux.Hour, (hourOffsetAux.Hour == 0 && hourOffsetAux.Minute == 0) ? 1 : hourOffsetAux.Minute, hourOffsetAux.Second); // Si son las 12:00am ponemos la fecha mas 1 minuto para q se ordene mejor luego
                            timeAux = timeAux.Date + hourAux;

                            // Estado
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            estadoAux = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // Create estado
                            ClaseEstado estado = new ClaseEstado(estadoAux, timeAux);
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estado);

                            // Siguiente
                            idxTR = stringConsulta.IndexOf("<tr");

                            // Check end of table
                            int idxEndTable = stringConsulta.IndexOf("</table>");
                            // The loop stops when the next <tr lies past </table>. Example: idxTR
                            // 120 with idxEndTable 80 stops it. With no </table> left, idxEndTable
                            // is -1, so any found row also stops it.
                            if(idxTR > idxEndTable)
                            {
                                idxTR = -1;
                            }
                        }
                        // CheckEstados runs even when no rows were parsed.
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
            {
                error = -2;
            }

            isUpdating = false;
        }


        public override bool IsEntregado()
        {
            // "delivered" and "secure delivery" go to the base helper as the match list, and "to
            // be delivered" as the second list.
            return IsDelivered(new List<string> { "delivered", "secure delivery" }, new List<string> { "to be delivered" });
        }
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                // This returns the first stored state, or null when there are none.
                return estados.First();
            }
            return null;
        }
    }
}
