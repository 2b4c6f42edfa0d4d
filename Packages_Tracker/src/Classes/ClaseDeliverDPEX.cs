/*
 * Fetches DPEX tracking events by replaying a browser session and turns them into ClaseEstado
 * entries. Update first requests the DPEX home page to collect an ASP.NET_SessionId cookie. It
 * then loads the tracking page to find the address of the results iframe, and posts the tracking
 * number as JSON to a separate web service, sending that address as the Referer. The reply holds
 * an escaped HTML table, which is cut apart row by row with IndexOf and Substring. Each row
 * becomes a ClaseEstado, and the list is handed to CheckEstados, while error, isUpdating and
 * errorString report progress and failure.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDPEX : ClaseDeliverParser
    { 
        /// <summary>
        /// Passes six false flags to the base constructor, then sets the same provider fields as
        /// the named constructor.
        /// </summary>
        public ClaseDeliverDPEX() : base(false, false, false, false, false, false)
        {
            Initialize();

        }

        /// <summary>
        /// Initialize runs after the base constructor has received numSeguimiento, so the tracking
        /// URL is built with the number passed in here.
        /// </summary>
        public ClaseDeliverDPEX(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.dpex.com/Tools-And-Applications/Track-And-Trace?cn=" + numSeguimiento;
            nombreProv = "DPEX";
            pathImage = "ms-appx:///Assets/Icons/dpex-icon.png";
            providerColorBackground = "#FFEC3744";
            providerColorForeground = "#FFB2B6B7";
        }
        /// <summary>
        /// Rebuilds urlToNavigate from the current numSeguimiento; Update calls it first so the
        /// link follows any change to the tracking number made after construction.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.dpex.com/Tools-And-Applications/Track-And-Trace?cn=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network the method reports error -2 and returns before any request,
            // leaving isUpdated as it was.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable()) { error = -2; isUpdating = false; return; }
            try
            {
                // error is reset to 0 and isUpdated cleared at the start; any exception below sets
                // error to -1, and isUpdating is cleared at the end on both paths.
                error = 0;
                isUpdating = true;
                isUpdated = false;
                ChangeDataURL();
                HttpClientHandler handler = new HttpClientHandler
                {
                    AutomaticDecompression = DecompressionMethods.GZip
                };
                System.Net.CookieContainer cookies = new System.Net.CookieContainer();
                HttpClient client = new HttpClient(handler);
                // The cookie container is attached before the first request is sent;
                // HttpClientHandler does not accept property changes once a request has started.
                handler.CookieContainer = cookies;
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Host", "www.dpex.com");
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                // This request only collects session cookies into the container; its response body
                // is not read.
                await client.GetAsync("https://www.dpex.com/");
                System.Uri uri1 = new System.Uri("https://www.dpex.com/");
                IEnumerable<System.Net.Cookie> responseCookies = cookies.GetCookies(uri1).Cast<System.Net.Cookie>();
                // If no ASP.NET_SessionId cookie comes back, the value stays empty and the header
                // below is sent as "ASP.NET_SessionId=" with nothing after the equals sign.
                string phpSessionId = "";
                foreach (System.Net.Cookie cookie in responseCookies)
                {
                    if (cookie.Name == "ASP.NET_SessionId")
                    {
                        phpSessionId = cookie.Value;
                    }
                }

                client.DefaultRequestHeaders.Add("Cookie", "ASP.NET_SessionId=" + phpSessionId);
                // The tracking page is read only to find the iframe address used as the Referer of
                // the search request.
                HttpResponseMessage response = await client.GetAsync("https://www.dpex.com/Tools-And-Applications/Track-And-Trace?cn=" + numSeguimiento);
                HttpContent contentResponse = response.Content;
                string linkUrlTrack = null;
                using (Stream stream = await contentResponse.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    linkUrlTrack = await reader.ReadToEndAsync();
                }

                if (!string.IsNullOrEmpty(linkUrlTrack))
                {
                    // A missing marker makes Substring throw; the catch leaves linkUrlTrack empty,
                    // so the search request still runs with an empty Referer instead of aborting
                    // the update.
                    try
                    {
                        // Keeps the text before "ContentPlaceHolder1_iframe_result", takes what
                        // follows the last "src=" in it while skipping the five characters src=",
                        // and stops at the next quote; for src="abc"
                        // id="ContentPlaceHolder1_iframe_result" this yields abc.
                        linkUrlTrack = linkUrlTrack.Substring(0, linkUrlTrack.IndexOf("ContentPlaceHolder1_iframe_result"));
                        linkUrlTrack = linkUrlTrack.Substring(linkUrlTrack.LastIndexOf("src=") + 5);
                        linkUrlTrack = linkUrlTrack.Substring(0, linkUrlTrack.IndexOf("\""));

                    }
                    catch { linkUrlTrack = ""; }

                }

                string payload = "{\"trackconnote\":\"" + numSeguimiento + "\",\"viewtype\":\"aview\",\"stid\":\"dpex\",\"OptionalField\":\"\",\"ignoreref\": 0}";
                client.DefaultRequestHeaders.Add("Referer", linkUrlTrack);
                HttpContent httpContent = new StringContent(payload, Encoding.UTF8, "application/json");

                // The search result comes from a different host than the tracking page; the
                // Referer added just above carries the iframe address found there.
                HttpResponseMessage responsePayload = await client.PostAsync("https://ws01.ffdx.net/v4/etrack_blank.aspx/WS_Header_SearchTrack_Extended2", httpContent);
                HttpContent hcResponsePayload = responsePayload.Content;
                string sourcePackage = null;
                using (Stream stream = await hcResponsePayload.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    sourcePackage = await reader.ReadToEndAsync();
                }

                if (!string.IsNullOrEmpty(sourcePackage))
                {
                    // The raw reply is kept in errorString before parsing so that, if parsing
                    // throws, the catch below prepends the exception text to it.
                    errorString = sourcePackage;
                    // Creamos listado de estados util para los tracking de estado
                    List<ClaseEstado> _estados = new List<ClaseEstado>();
                    sourcePackage = sourcePackage.Replace("\\u003c", "<").Replace("\\u003e", ">").Replace("\\u0027", "'");
                    // Parsing starts just after the first "Activity"; if the word is absent
                    // IndexOf gives -1, the +1 makes the start 0, and the whole reply is scanned.
                    string stringConsulta = sourcePackage.Substring(sourcePackage.IndexOf("Activity") + 1);
                    int indice = stringConsulta.IndexOf("</tr");
                    // Each pass reads one table row from stringConsulta, which is cut forward as
                    // cells are consumed; a missing "<td" or "</td>" makes Substring throw and
                    // ends the update with error -1.
                    while (indice != -1)
                    {
                        stringConsulta = stringConsulta.Substring(indice);
                        System.DateTime fecha = new System.DateTime();
                        string lugar = "";
                        string codigoEstado = "";
                        string vField = "";
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        vField = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                        if (!string.IsNullOrEmpty(vField))
                        {
                            // An empty first cell leaves fecha at the default DateTime, so for
                            // that row only the time taken from the next cell carries information.
                            fecha = System.DateTimeOffset.Parse(vField, new System.Globalization.CultureInfo("en")).DateTime;
                        }
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        System.DateTimeOffset dateit = System.DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new System.Globalization.CultureInfo("en"));
                        // Date and time come from separate cells and are joined here; a time of
                        // exactly midnight is moved one minute later, so 00:00:20 becomes
                        // 00:01:20, while 00:05 stays as it is.
                        System.TimeSpan timeSpan = new System.TimeSpan(dateit.Hour, dateit.Hour == 0 && dateit.Minute == 0 ? 1 : dateit.Minute, dateit.Second);
                        fecha = fecha.Date + timeSpan;

                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        codigoEstado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                        // Coordinates for the location are awaited per row, so rows are processed
                        // strictly one after another.
                        ClaseEstado estadoP = new ClaseEstado(codigoEstado, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                        estadoP.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(estadoP);
                        // The next row starts at the following "<tr"; if "</table>" comes before
                        // it, or is absent and so yields -1, the loop stops.
                        indice = stringConsulta.IndexOf("<tr");
                        if (stringConsulta.IndexOf("</table>") < indice)//Verificar que no sobrepase
                        {
                            indice = -1;
                        }
                    }

                    // CheckEstados receives the list only after every row has parsed; an exception
                    // in any row means it is not called at all.
                    CheckEstados(_estados, manualUpdate);

                }
            }
            catch (System.Exception ex)
            {
                errorString = "ex:" + ex.ToString() + System.Environment.NewLine + errorString;
                error = -1;
            }
            isUpdating = false;
        }


        /// <summary>
        /// Delivery is checked against the single phrase "delivered", passed to IsDelivered with
        /// null as its second argument.
        /// </summary>
        public override bool IsEntregado()
        {
            List<string> estadosEntregado = new List<string>
            {
                "delivered"
            };
            return IsDelivered(estadosEntregado, null);
        }

        /// <summary>
        /// Returns the first entry of estados, or null when the list is empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                return estados.First();
            }
            else { return null; }
        }

    }
}
