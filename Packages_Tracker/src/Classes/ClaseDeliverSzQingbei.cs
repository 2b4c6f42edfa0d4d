/*
 * Tracks a parcel on the Shenzhen Qingbei site by posting the tracking number as a form field and
 * scraping the returned HTML table. Each row yields a date cell, a place cell and a status cell,
 * which become one ClaseEstado with coordinates looked up from the place. Parsing works by
 * repeatedly cutting the string forward past markers, so the loop relies on the cells keeping that
 * order. The resulting list goes to CheckEstados, and failures are reported through error and
 * errorString.
 */
using AndroidX.Fragment.App;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSzQingbei : ClaseDeliverParser
    {
        public ClaseDeliverSzQingbei() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSzQingbei(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The URL is the same for every parcel, because the number travels in the POST body
            // and not in the address.
            urlToNavigate = "http://www.szqingbei.com:8082/trackIndex.htm";
            nombreProv = "Shenzhen Qingbei";
            pathImage = "ms-appx:///Assets/Icons/szqingbei-icon.png";
            providerColorBackground = "#FF1C569C";
            providerColorForeground = "#FF3CAD94";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.szqingbei.com:8082/trackIndex.htm";
        }

        /// <summary>
        /// Without network the method returns at once with error -2. Otherwise it ends with error
        /// 0, or -1 if anything throws, and isUpdating false.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                error = -2;
                isUpdating = false;
                return;
            }
            try
            {
                error = 0;
                isUpdating = true;
                isUpdated = false;
                ChangeDataURL();
                HttpClientHandler handler = new HttpClientHandler
                {
                    AutomaticDecompression = DecompressionMethods.GZip
                };
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.7");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                client.DefaultRequestHeaders.Add("Referer", "http://www.szqingbei.com:8082/trackIndex.htm");
                client.DefaultRequestHeaders.Add("Origin", "http://www.szqingbei.com:8082");
                // The site receives the number under the form key documentCode.
                HttpContent content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("documentCode", numSeguimiento)
                });
                HttpResponseMessage httpResponse = await client.PostAsync("http://www.szqingbei.com:8082/trackIndex.htm", content);
                string html = await GetContent(httpResponse, true, "UTF-8");
                if (String.IsNullOrEmpty(html))
                {
                    // An empty reply is turned into an exception so it ends up as error -1 through
                    // the catch block.
                    throw new Exception();
                }
                errorString = html;
                List<ClaseEstado> _estados = new List<ClaseEstado>();
                // Parsing starts just after the last "tabli1 abc" marker. If the marker is
                // missing, LastIndexOf gives -1, the +1 makes it 0, and the whole page is
                // searched.
                string stringConsulta = html.Substring(html.LastIndexOf("tabli1 abc") + 1);
                int sectionIndex = stringConsulta.IndexOf("<table");
                // Each pass reads three consecutive td cells in order: the date, parsed with
                // Chinese culture with its offset dropped, the place, and the status text.
                while (sectionIndex != -1)
                {
                    stringConsulta = stringConsulta.Substring(sectionIndex);
                    DateTime result = new DateTime();
                    string place = "";
                    string observacion = "";
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    result = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("zh")).DateTime;
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    place = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                    ClaseEstado item = new ClaseEstado(state: observacion, hora: result, coords: await GetCoordinatesFromLugar(result, place));
                    item.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                    _estados.Add(item);
                    // The loop goes on only while a next "<tr" exists and "</table" lies after it.
                    // A closing tag before the row, or no closing tag at all (IndexOf -1), stops
                    // it.
                    sectionIndex = stringConsulta.IndexOf("<tr");
                    if(stringConsulta.IndexOf("</table") < sectionIndex)
                    {
                        sectionIndex = -1;
                    }
                }
                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                errorString = $"ex: {ex}{Environment.NewLine}{errorString}";
                error = -1;
            }
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>
            {
                "delivered"
            }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The newest state is taken as the first entry; null comes back when estados is null
            // or empty.
            return estados?.FirstOrDefault();
        }
    }
}
