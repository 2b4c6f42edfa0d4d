/*
 * Tracks a shipment for one carrier through a DWR-based web app, using a fixed sequence of
 * requests. Update loads the tracking page to get the JSESSION_REDLINK cookie, reads
 * scriptSessionId from engine.js and posts a DWR call carrying the tracking number. It then
 * fetches the event list as JSON, deserializes it into PackageRedur and hands the built
 * ClaseEstado list to CheckEstados. All these requests share one HttpClient, handler and cookie
 * container, so they must run in this order. error ends as 0, as -1 (after an exception or an
 * empty engine.js) or as -2 (no network), and GetClaseEstadoActual takes the last stored status as
 * current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    [System.Runtime.Serialization.DataContract]
    public class ClaseDeliverRedur : ClaseDeliverParser
    {
        #region Constructores

        /// <summary>
        /// Both constructors end with Initialize, so provider fields and the link are set whichever
        /// one runs.
        /// </summary>
        public ClaseDeliverRedur() : base(false, false, false, false, false, false) { Initialize(); }
        public ClaseDeliverRedur(string nombre, string numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

        private void Initialize()
        {
            // The browser link is a fixed page with no tracking number in it, unlike the data
            // requests in Update.
            urlToNavigate = "http://redlink.redur.es/RedLink/jsp/jsp_esp/listadoExpedicionesB.jsp";
            nombreProv = "Redur";
            pathImage = "ms-appx:///Assets/Icons/redur-icon.png";
            providerColorBackground = "#FF175D1F";
            providerColorForeground = "#FF72D429";
        }

        #endregion

        #region Metodos

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://redlink.redur.es/RedLink/jsp/jsp_esp/listadoExpedicionesB.jsp";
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

                    var handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    // The container is attached before any request is sent; HttpClientHandler
                    // refuses property changes once it has started sending.
                    CookieContainer cookies = new CookieContainer();
                    HttpClient client = new HttpClient(handler);
                    handler.CookieContainer = cookies;

                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                    client.DefaultRequestHeaders.Add("Host", "redlink.redur.es");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    
                    // This GET is made for the session cookie its response sets, which lands in
                    // the container; the body is discarded.
                    await client.GetAsync("http://redlink.redur.es/RedLink/jsp/jsp_esp/listadoExpedicionesB.jsp");


                    Uri uri = new Uri("http://redlink.redur.es/RedLink/jsp/jsp_esp/listadoExpedicionesB.jsp");
                    // The container is queried for the page's URI, and the value of the last
                    // cookie named JSESSION_REDLINK found is kept.
                    IEnumerable<Cookie> resList = cookies.GetCookies(uri).Cast<Cookie>();

                    var jsessionRedlink = "";
                    foreach (var entry in resList)
                        if (entry.Name == "JSESSION_REDLINK") jsessionRedlink = entry.Value;

                    // The session id is set as a Cookie default header, so every later request
                    // from this client carries it.
                    client.DefaultRequestHeaders.Add("Cookie", "JSESSION_REDLINK=" + jsessionRedlink);

                    HttpContent httpHttpContent = (await client.GetAsync("http://redlink.redur.es/RedLink/dwr/engine.js")).Content;
                    string httpResponseString = null;
                    var streamPage = await httpHttpContent.ReadAsStreamAsync();
                    using (var reader = new System.IO.StreamReader(streamPage))
                    {
                        httpResponseString = await reader.ReadToEndAsync();
                    }

                    if (!String.IsNullOrEmpty(httpResponseString))
                    {
                        // scriptSessionId is the value assigned to
                        // dwr.engine._origScriptSessionId: the text after '=' up to ';', with
                        // quotes and spaces removed. For example, '= "XYZ";' gives 'XYZ'. A
                        // missing marker or ';' makes Substring throw into the catch.
                        var scriptSessionId = httpResponseString.Substring(httpResponseString.IndexOf("dwr.engine._origScriptSessionId"));
                        scriptSessionId = scriptSessionId.Substring(scriptSessionId.IndexOf("=") + 1);
                        scriptSessionId = scriptSessionId.Substring(0, scriptSessionId.IndexOf(";")).Replace("\"", "").Trim();

                        // The DWR call body puts each field on its own line; the tracking number
                        // is sent inside a URL-encoded JSON object.
                        StringContent content = new StringContent("callCount=1\npage=/RedLink/jsp/jsp_esp/listadoExpedicionesB.jsp\nhttpSessionId=\nscriptSessionId=" + scriptSessionId + "\nc0-scriptName=dwrService\nc0-methodName=recuperarTrazaExpedicion\nc0-id=0\nc0-e1=string:%7B%22numExpedicion%22%20%3A%20%22" + numSeguimiento + "%22%7D\nc0-param0=Object_Object:{objBuffer:reference:c0-e1}\nbatchId=0\n", Encoding.UTF8, "text/plain");
                        // This POST is sent before the list request, and its response is not read.
                        await client.PostAsync("http://redlink.redur.es/RedLink/dwr/call/plaincall/dwrService.recuperarTrazaExpedicion.dwr", content);

                        // The current local time, converted by GetTimeStampFromDateTime, is sent
                        // as the nd parameter.
                        long timestamp = Packages_Tracker.Converters.GetTimeStampFromDateTime(DateTime.Now, false);
                        // Requests up to 1000 rows of page 1, sorted ascending by FECHA_ORDEN, in
                        // Spanish.
                        HttpContent httpResponse = (await client.GetAsync("http://redlink.redur.es/RedLink/SvServiceListJq?_search=false&nd=" + timestamp.ToString() + "&rows=1000&page=1&sidx=FECHA_ORDEN&sord=asc&accion=lisTraza&id=numExp&data=" + numSeguimiento + "&idioma=es")).Content;
                        string responseFirstString = null;
                        streamPage = await httpResponse.ReadAsStreamAsync();
                        using (var reader = new System.IO.StreamReader(streamPage))
                        {
                            responseFirstString = await reader.ReadToEndAsync();
                        }

                        if (!String.IsNullOrEmpty(responseFirstString))
                        {
                            // The raw JSON is kept in errorString so that a later exception is
                            // logged together with it.
                            errorString = responseFirstString;

                            List<ClaseEstado> _estados = new List<ClaseEstado>();

                            PackageRedur package = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageRedur>(responseFirstString);
                            // A null package or an empty rows list still sends an empty list to
                            // CheckEstados; a response without rows makes the Count access throw
                            // and ends in error -1.
                            if (package != null && package.rows.Count > 0)
                            {
                                foreach (var item in package.rows)
                                {
                                    DateTime fechaLocal = new DateTime();
                                    // Each fecha is parsed with Spanish culture and no empty
                                    // check, so a blank or malformed date throws and the whole
                                    // update ends in error -1.
                                    fechaLocal = DateTimeOffset.Parse(item.fecha, new System.Globalization.CultureInfo("es")).DateTime;

                                    // descripcion becomes the status text, and plaza becomes the
                                    // place passed for geocoding.
                                    ClaseEstado estadoT = new ClaseEstado(item.descripcion, fechaLocal, await GetCoordinatesFromLugar(fechaLocal, item.plaza));
                                    estadoT.AddCaracteristics(nombreProv, this.pathImage, providerColorBackground, providerColorForeground, this.numSeguimiento);
                                    _estados.Add(estadoT);
                                }
                            }

                            CheckEstados(_estados, manualUpdate);
                        }
                    }
                    else
                    {
                        // An empty engine.js response sets -1 without an exception, so errorString
                        // keeps its previous contents.
                        error = -1;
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
            // The delivery check passes the single keyword 'entregado' and null to the base
            // IsDelivered.
            return IsDelivered(new List<string>() { "entregado" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0) return null;
            // Returns null when no statuses are stored; otherwise the last entry is taken as
            // current.
            return estados.Last();
        }

        #endregion
    }
}
