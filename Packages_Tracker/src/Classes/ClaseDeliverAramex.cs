/*
 * Scrapes the courier's tracking web pages with one HttpClient in three requests. The first GET is
 * the search page, which holds a link to the shipment's detail page. Then comes a POST to the
 * antiforgery endpoint, and last a GET of the detail page. Headers are swapped between requests so
 * each one looks like either a browser navigation or a same-origin fetch, so the order of the
 * Remove and Add calls matters. Addresses and history rows are cut out of the HTML by chained
 * IndexOf and Substring steps. Arabic month and AM/PM words are translated before the dates are
 * parsed, and the rows go to CheckEstados.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Maui.Storage;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverAramex : ClaseDeliverParser
    {
        public ClaseDeliverAramex() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverAramex(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.aramex.com/track/results?ShipmentNumber=" + numSeguimiento;
            nombreProv = "Aramex";
            pathImage = "ms-appx:///Assets/Icons/aramex-icon.png";
            providerColorBackground = "#FFD32513";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.aramex.com/track/results?ShipmentNumber=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network the method returns at once with error -2, and isUpdating is
            // cleared here because the final reset below is never reached.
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
                // GZip decompression is needed because the Accept-Encoding header below asks for
                // gzip bodies.
                var httpClienthandler = new HttpClientHandler
                {
                    AutomaticDecompression = DecompressionMethods.GZip,
                    AllowAutoRedirect = true,
                };
                var client = new HttpClient(httpClienthandler);
                client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.7");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);

                client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "document");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "navigate");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "none");

                var httpResponse = await client.GetAsync("https://www.aramex.com/track/results?ShipmentNumber=" + numSeguimiento);

                var htmlContent = await GetContent(httpResponse);

                // The page must contain the shipment list marker. Throwing sends control to the
                // catch block, which records error -1.
                if (string.IsNullOrEmpty(htmlContent) || !htmlContent.Contains("track-shipment-list"))
                    throw new Exception();

                // After the marker, the search jumps to "href" and skips 6 characters, which
                // covers href=" itself, then cuts at the next quote. For example,
                // track-shipment-list"><a href="/track/x?id=1"> gives "/track/x?id=1", which is
                // later appended to the site root.
                var urlRedirect = htmlContent.Substring(htmlContent.IndexOf("track-shipment-list"));
                urlRedirect = urlRedirect.Substring(urlRedirect.IndexOf("href") + 6);
                urlRedirect = urlRedirect.Substring(0, urlRedirect.IndexOf("\""));

                // Headers are removed before they are added again because Add appends one more
                // value to a header that already exists instead of replacing it.
                client.DefaultRequestHeaders.Remove("Accept");
                client.DefaultRequestHeaders.Remove("Sec-Fetch-Dest");
                client.DefaultRequestHeaders.Remove("Sec-Fetch-Mode");
                client.DefaultRequestHeaders.Remove("Sec-Fetch-Site");

                client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                client.DefaultRequestHeaders.Add("Referer", "https://www.aramex.com/es/en/track/results?ShipmentNumber=" + numSeguimiento);
                client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");

                // The POST response is never read. Its effect comes through the shared handler,
                // which keeps any cookies the endpoint sets (HttpClientHandler uses cookies by
                // default) for the next GET.
                var content2 = new StringContent("{\"$loading\":true}", Encoding.UTF8, "application/json");
                await client.PostAsync("https://www.aramex.com/track/shipments/GetAntiforgery/", content2);

                // The navigation-style headers are restored so the detail page is requested the
                // same way as the first search page.
                client.DefaultRequestHeaders.Remove("Accept");
                client.DefaultRequestHeaders.Remove("Sec-Fetch-Dest");
                client.DefaultRequestHeaders.Remove("Sec-Fetch-Mode");
                client.DefaultRequestHeaders.Remove("Sec-Fetch-Site");

                client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.7");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "document");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "navigate");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "none");

                var httpResponse3 = await client.GetAsync("https://www.aramex.com" + urlRedirect);

                var htmlContent2 = await GetContent(httpResponse3);

                if (string.IsNullOrEmpty(htmlContent2))
                    throw new Exception();

                // The detail HTML is kept so that a later parse exception is reported together
                // with the page that caused it.
                errorString = htmlContent2;
                var _estados = new List<ClaseEstado>();

                #region Get addresses, if available

                // Addresses are optional. Any missing marker makes a Substring call throw, and
                // that exception is swallowed here, so senderAddress and receiverAddress keep
                // their earlier values while the history is still parsed.
                try
                {
                    var htmlAddresses = htmlContent2.Substring(htmlContent2.LastIndexOf("shipment-track-points"));

                    var htmlAux = htmlAddresses.Substring(htmlAddresses.IndexOf("<!--Created-->"));

                    var htmlOrgInfo = htmlAux.Substring(htmlAux.IndexOf("orgin-info"));

                    // Each field is read by jumping to its class name, then past the next ">",
                    // then up to "</span". For example, <span class="country">Jordan</span> gives
                    // "Jordan".
                    var country = htmlOrgInfo.Substring(htmlOrgInfo.IndexOf("country"));
                    country = country.Substring(country.IndexOf(">") + 1);
                    country = country.Substring(0, country.IndexOf("</span"));

                    var city = htmlOrgInfo.Substring(htmlOrgInfo.IndexOf("city"));
                    city = city.Substring(city.IndexOf(">") + 1);
                    city = city.Substring(0, city.IndexOf("</span"));


                    senderAddress = AddNewStringToLocation(city, country);


                    // The destination block is searched only after the Delivered marker inside the
                    // origin slice, so the origin's country and city spans are not read a second
                    // time.
                    var htmlAux2 = htmlOrgInfo.Substring(htmlOrgInfo.IndexOf("<!--Delivered-->"));

                    var htmlDestInfo = htmlAux2.Substring(htmlAux2.IndexOf("dest-info"));

                    country = htmlDestInfo.Substring(htmlDestInfo.IndexOf("country"));
                    country = country.Substring(country.IndexOf(">") + 1);
                    country = country.Substring(0, country.IndexOf("</span"));

                    city = htmlDestInfo.Substring(htmlDestInfo.IndexOf("city"));
                    city = city.Substring(city.IndexOf(">") + 1);
                    city = city.Substring(0, city.IndexOf("</span"));

                    receiverAddress = AddNewStringToLocation(city, country);

                }
                catch
                {
                    // ignored
                }

                #endregion

                // If "shipmentHistory" is missing, IndexOf returns -1 and Substring throws, ending
                // the whole update with error -1. The first row is found from "<tbody"; later rows
                // are found from "<tr" in what is left of the string.
                var stringConsulta = htmlContent2.Substring(htmlContent2.IndexOf("shipmentHistory"));
                var consultaIndex = stringConsulta.IndexOf("<tbody");
                while (consultaIndex != -1)
                {
                    stringConsulta = stringConsulta.Substring(consultaIndex);

                    var date = new DateTime();
                    string state = "", address = "", auxDateString = "";

                    #region Find data in string consulta

                    // Each cut keeps the string from just past the found tag, so the next IndexOf
                    // searches forward within the same row.
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    auxDateString = stringConsulta.Substring(0, stringConsulta.IndexOf("</span")).Trim();
                    // Lowercasing only affects Latin text; the month names are translated
                    // afterwards so the "en" culture can parse them.
                    auxDateString = TranslateMonthArab(auxDateString.ToLower());
                    var timeAux = DateTimeOffset.Parse(auxDateString, new CultureInfo("en"));
                    date = timeAux.DateTime;

                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("time"));
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    auxDateString = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();
                    var timeAux2 = DateTimeOffset.Parse(auxDateString, new CultureInfo("en"));
                    // A time of exactly 00:00 is stored with one minute added, for example
                    // 00:00:00 becomes 00:01:00. Any other time keeps its minutes and seconds.
                    var time = new TimeSpan(timeAux2.Hour, timeAux2.Hour == 0 && timeAux2.Minute == 0 ? 1 : timeAux2.Minute, timeAux2.Second);
                    date = date.Date + time;

                    // The +1 steps past the "c" of "country", so the following ">" search finds
                    // the end of that span's opening tag.
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("country") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    address = stringConsulta.Substring(0, stringConsulta.IndexOf("</span")).Trim();

                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("activity") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    // The activity text has &nbsp; turned into spaces before DecodeFromUnicode,
                    // and it becomes the state's description.
                    state = DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim()
                        .Replace("&nbsp;", " "));

                    #endregion

                    var _estado = new ClaseEstado(state, date, await GetCoordinatesFromLugar(date, address));
                    _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                    _estados.Add(_estado);

                    // The loop ends when no further "<tr" follows the activity cell just read.
                    consultaIndex = stringConsulta.IndexOf("<tr");
                }

                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                errorString =
                    $"ex: {ex}{Environment.NewLine}{errorString}";
                error = -1;
            }

            isUpdating = false;
        }

        /// <summary>
        /// Turns Arabic month names and the AM/PM letters into English forms that
        /// DateTimeOffset.Parse can read with the "en" culture. The month names are replaced before
        /// the single-letter AM/PM replacements because several month names contain the letter that
        /// is mapped to PM.
        /// </summary>
        private string TranslateMonthArab(string date)
        {
            date = date.Replace("يناير", "Jan");
            date = date.Replace("فبراير", "Feb");
            date = date.Replace("مارس", "Mar");
            date = date.Replace("أبريل", "Apr");
            date = date.Replace("مايو", "May");
            date = date.Replace("يونيو", "Jun");
            date = date.Replace("يوليه", "Jul");
            date = date.Replace("أغسطس", "Aug");
            date = date.Replace("سبتمبر", "Sep");
            date = date.Replace("أكتوبر", "Oct");
            date = date.Replace("نوفمبر", "Nov");
            date = date.Replace("ديسمبر", "Dec");
            date = date.Replace("ص", "AM");
            date = date.Replace("م", "PM");
            return date;
        }

        public override bool IsEntregado()
        {
            // Delivery is decided by the base IsDelivered helper with "delivered" as the only
            // matching term.
            return IsDelivered(new List<string> { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Unlike the other providers in this folder, the current state is the first one
            // stored. A null list also gives null.
            return estados?.FirstOrDefault();
        }
    }
}
