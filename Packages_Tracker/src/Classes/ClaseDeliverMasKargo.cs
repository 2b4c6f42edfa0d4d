/*
 * Posts the tracking number as a form field to the Mas Kargo tracking endpoint and scrapes the
 * returned HTML table, using each row's first cell as the date and its second as the status. A
 * string cursor moves through the section after "<legend>Tracking" with IndexOf and Substring
 * until the table ends. Error codes are 0 at the start, -1 on any exception and -2 without
 * network. Delivery is decided by the "shipment received and sign" marker, and the last entry of
 * estados is treated as current.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Net.Http;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverMasKargo : ClaseDeliverParser
    {
        public ClaseDeliverMasKargo() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverMasKargo(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        private void Initialize()
        {
            urlToNavigate = "https://www.mas-kargo.co.id";
            nombreProv = "Mas Kargo";
            pathImage = "ms-appx:///Assets/Icons/maskargo-icon.png";
            providerColorBackground = "#FF035AA1";
            providerColorForeground = "#FFDC2521";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.mas-kargo.co.id";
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
                    ChangeDataURL();

                    var handler = new HttpClientHandler()
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip
                    };

                    var httpClient = new HttpClient(handler);
                    httpClient.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    httpClient.DefaultRequestHeaders.Add("Host", "www.mas-kargo.co.id");
                    httpClient.DefaultRequestHeaders.Add("Referer", "https://www.mas-kargo.co.id/track");
                    httpClient.DefaultRequestHeaders.Add("Origin", "https://www.mas-kargo.co.id");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The body is form-urlencoded with a single field, tracking, set to the
                    // tracking number.
                    var content = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("tracking", numSeguimiento)
                    });

                    string webResponse = null;
                    var response = await httpClient.PostAsync(@"https://www.mas-kargo.co.id/tracking ", content);
                    var content3 = response.Content;
                    var utf8ResponseStreamm = await content3.ReadAsStreamAsync();
                    using (var sReader = new StreamReader(utf8ResponseStreamm))
                    {
                        webResponse = await sReader.ReadToEndAsync();
                    }
                    string responseString = webResponse;

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        // The raw page is kept so the catch block can report it together with the
                        // exception.
                        errorString = responseString;
                        var _estados = new List<ClaseEstado>();
                        // Parsing starts just inside the "<legend>Tracking" marker; if the marker
                        // is absent, -1 + 1 makes the search run over the whole page.
                        var info = responseString.Substring(responseString.IndexOf("<legend>Tracking") + 1);
                        // The loop starts at the first "</tr" after the legend, so that row is
                        // skipped and reading begins with the cells that follow it.
                        int indOf = info.IndexOf("</tr");
                        while (indOf != -1)
                        {
                            info = info.Substring(indOf);
                            var dateTime = new DateTime();

                            info = info.Substring(info.IndexOf("<td") + 1);
                            info = info.Substring(info.IndexOf(">") + 1);
                            // The first cell's text is parsed with German culture; a value that is
                            // not a date throws and ends the update with error -1.
                            dateTime = DateTimeOffset.Parse(info.Substring(0, info.IndexOf("</td>")).Trim(), new CultureInfo("de")).DateTime;

                            info = info.Substring(info.IndexOf("<td") + 1);
                            info = info.Substring(info.IndexOf(">") + 1);

                            // The second cell's text becomes the status.
                            var _estado = new ClaseEstado(info.Substring(0, info.IndexOf("</td>")).Trim(), dateTime);
                            _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                            _estados.Add(_estado);

                            // The next row is followed only if it starts before "</table". When no
                            // "</table" remains, IndexOf returns -1, which is below any row found,
                            // and this also stops the loop.
                            indOf = info.IndexOf("<tr");
                            if (info.IndexOf("</table") < indOf)
                                indOf = -1;
                        }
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
                error = -2;
            }
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            var possibleValues = new List<string>();
            possibleValues.Add("shipment received and sign");

            return IsDelivered(possibleValues);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;
            // The last entry of estados is treated as current; the method returns null when it is
            // empty.
            return estados.Last();
        }
        public List<ClaseLocation> GetLocations()
        {
            // Parameterless wrapper that passes false to the base GetLocations overload.
            return base.GetLocations(false);
        }
    }
}
