/*
 * Tracks an air-cargo shipment by downloading the carrier's public tracking web page for
 * numSeguimiento and scraping the rows of its status-history HTML table into ClaseEstado entries.
 * Update does the work: it resets the error and update flags inherited from ClaseDeliverParser,
 * fetches the page, and walks the table with plain string searches. For each row it expands the
 * status code through GetDetailedStatus and turns the airport code into a name through
 * ClaseAirport, then passes the list to CheckEstados. Any exception along the way skips
 * CheckEstados, stores the exception text in errorString and sets error to -1.
 */
using System;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using System.Collections.Generic;
using Android.Views.Accessibility;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.IO;
using System.Linq;
using static Classes.Globales;
using Packages_Tracker;
using System.Text;
using System.Globalization;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverTurkishAirlines : ClaseDeliverParser
    {
        public ClaseDeliverTurkishAirlines() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverTurkishAirlines(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Shared by both constructors. The URL embeds numSeguimiento as it is at this moment,
        /// which is why ChangeDataURL rebuilds it at the start of each update.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://www.turkishcargo.com.tr/en/online-services/shipment-tracking?quick=True&awbInput=" + numSeguimiento;
            nombreProv = "Turkish Airlines Cargo";
            pathImage = "ms-appx:///Assets/Icons/turkishairlines-icon.png";
            providerColorBackground = "#FFFF0000";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.turkishcargo.com.tr/en/online-services/shipment-tracking?quick=True&awbInput=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // With no network only error is set, to -2; no request is made and isUpdating is
            // cleared at the end.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // The flags are reset before the request so that isUpdating is true and
                    // isUpdated is false for the whole download and parse.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    // The request advertises gzip and deflate, so the handler must decompress
                    // both; otherwise the body would arrive compressed and the text searches would
                    // find nothing.
                    HttpClientHandler httpClientHandler = new HttpClientHandler();
                    httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                    var client = new HttpClient(httpClientHandler)
                    {
                        DefaultRequestHeaders = {
                        { "Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9" },
                        { "Accept-Encoding", "gzip, deflate" },
                        { "User-Agent", App.agent },
                        {"Host", "www.turkishcargo.com.tr"},
                        { "Connection", "Keep-Alive" },
                        {"Sec-Fetch-Dest","document"},
                        {"Sec-Fetch-Mode","navigate"},
                        {"Sec-Fetch-Site","cross-site"},
                        {"Sec-Fetch-User","?1"}
                        }
                    };

                    // The HTTP status is not checked, so an error page body is parsed like any
                    // other page.
                    HttpContent content = (await client.GetAsync("https://www.turkishcargo.com.tr/en/online-services/shipment-tracking?quick=True&awbInput=" + numSeguimiento)).Content;

                    string result = null;
                    var stream = await content.ReadAsStreamAsync();
                    using (var reader = new StreamReader(stream))
                    {
                        result = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(result))
                    {
                        // The raw body is kept so that, if parsing throws, the catch block can put
                        // the exception text in front of it.
                        errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // If the heading is absent, IndexOf returns -1 and the +1 makes the cut
                        // start at 0, so the whole page is scanned.
                        string stringConsulta = result.Substring(result.IndexOf("Status History") + 1);

                        // start points at the end of the header row. It becomes -1, and no rows
                        // are read, when no later <tr exists or a </table comes before the next
                        // <tr. If no </table exists at all, its -1 is below any row index, so no
                        // rows are read then either.
                        int start = stringConsulta.IndexOf("</tr");
                        if (start != -1 && (stringConsulta.IndexOf("<tr", start) == -1 || stringConsulta.IndexOf("</table", start) < stringConsulta.IndexOf("<tr", start)))
                            start = -1;
                        while (start != -1)
                        {
                            // Each row is consumed by moving stringConsulta forward: find <td,
                            // skip past its >, and read up to </td>. The cells are read in a fixed
                            // order: status code, airport code, pieces, weight, date and remarks.
                            stringConsulta = stringConsulta.Substring(start);

                            DateTime fecha = new DateTime();
                            string estado = "";
                            string localidad = "";
                            string observacion = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            estado = GetDetailedStatus(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim());

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            localidad = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            // An airport code such as IST becomes the name returned by
                            // ClaseAirport followed by "(IST)".
                            localidad = ClaseAirport.GetAirportName(localidad) + " (" + localidad + ")";

                            // The pieces and weight cells are stepped over so that the cursor
                            // reaches the date cell.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1); //Pieces
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1); //Weight
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The date is parsed with English culture rules and the offset is
                            // dropped by taking DateTime. A cell that cannot be parsed aborts the
                            // whole update through the catch.
                            fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("en")).DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // Coordinates are awaited one row at a time, so the rows are processed
                            // in sequence.
                            var nuevoEstado = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, localidad));
                            nuevoEstado.observacion = observacion;
                            nuevoEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(nuevoEstado);

                            // The next row starts at the following <tr. If a </table comes before
                            // it, or no <tr remains, start ends as -1 and the loop stops.
                            start = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < start)
                                start = -1;
                        }

                        // This is reached only for a non-empty body. An empty response leaves
                        // error at 0 and passes no states on.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    // The exception text goes in front of the stored response body, so both end up
                    // in errorString.
                    errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }

            // This runs on every path, including the offline one where isUpdating was never set.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // An empty list gives null. Otherwise the first element is taken as current, so the
            // result depends on the order CheckEstados leaves estados in.
            if (estados.Count <= 0)
                return null;

            return estados.First();
        }

        /// <summary>
        /// Maps a cargo status code to readable text. An unknown code makes the indexer throw
        /// KeyNotFoundException, and the catch returns the code unchanged: "DEP" gives "Shipment
        /// Departed", while "XYZ" stays "XYZ".
        /// </summary>
        private string GetDetailedStatus(string estado)
        {
            try
            {
                var dictionary = new Dictionary<string, string>
                {
                    { "BKD", "Shipment Booked" },
                    { "DEP", "Shipment Departed" },
                    { "DLV", "Shipment Delivered" },
                    { "MAN", "Shipment Manifested" },
                    { "NFD", "Shipment Notified For Delivery" },
                    { "RCF", "Shipment Received From Flight" },
                    { "RCS", "Shipment Received From Agent or Shipper" }
                };

                return dictionary[estado];
            }
            catch
            {
                return estado;
            }
        }
    }
}
