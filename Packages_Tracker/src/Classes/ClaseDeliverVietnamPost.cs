/*
 * Scrapes a tracking history from an HTML page. Update first loads the site's home page to collect
 * cookies, then requests the tracking page with those cookies and a Referer header. It then walks
 * the list items after the last "tracking-detail-block" marker, reading a date, a status and a
 * location from three spans in each item. Each item becomes a geocoded ClaseEstado passed to
 * CheckEstados. error is 0 on success, -1 on any exception and -2 when offline, and isUpdating is
 * cleared on every path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Packages_Tracker;
using CookieContainer = System.Net.CookieContainer;
using Exception = System.Exception;
using Task = System.Threading.Tasks.Task;

namespace Classes
{
    // Vietnam Post - Parser
    [DataContract]
    public class ClaseDeliverVietnamPost : ClaseDeliverParser
    {
        /// <summary>
        /// Both constructors finish in Initialize, so provider name, icon, colors and URL are
        /// always set.
        /// </summary>
        public ClaseDeliverVietnamPost()
                : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverVietnamPost(string nombre, string numSeguimiento)
                : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Same URL formula as ChangeDataURL, which Update calls so the URL tracks
            // numSeguimiento.
            urlToNavigate = "http://www.vnpost.vn/en-us/dinh-vi/buu-pham?key=" + numSeguimiento;

            nombreProv = "Vietnam Post";

            pathImage = "ms-appx:///Assets/Icons/vietnampost-icon.png";
            providerColorBackground = "#FF153462";
            providerColorForeground = "#FFF8A81B";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.vnpost.vn/en-us/dinh-vi/buu-pham?key=" + numSeguimiento;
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

                    var appLang = App.currentCulture.Substring(0, 2);

                    // The cookie container is attached before the first request, so cookies set by
                    // the home page are sent with the tracking request.
                    HttpClientHandler handler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip };
                    CookieContainer cookies = new CookieContainer();
                    HttpClient client = new HttpClient(handler);
                    handler.CookieContainer = cookies;

                    // gzip is requested explicitly, and the handler's AutomaticDecompression
                    // expands it before the body is read.
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.vnpost.vn");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");


                    // The home page response is not read; the request only seeds the cookie
                    // container.
                    var tmp = await client.GetAsync("http://www.vnpost.vn/en-us/");

                    // Added after the first request, so only the tracking request carries the
                    // Referer.
                    client.DefaultRequestHeaders.Add("Referer", "http://www.vnpost.vn/en-us/");

                    var response = await client.GetAsync("http://www.vnpost.vn/en-us/dinh-vi/buu-pham?key=" + numSeguimiento);

                    var content = response.Content;
                    string stringResult = null;

                    var responseStream = await content.ReadAsStreamAsync();

                    using (StreamReader reader = new StreamReader(responseStream))
                    {
                        stringResult = await reader.ReadToEndAsync();
                    }

                    // An empty body skips parsing entirely: error stays 0 and estados is not
                    // changed.
                    if (!string.IsNullOrEmpty(stringResult))
                    {
                        // The raw HTML is kept for diagnosis; the catch prepends any exception to
                        // it.
                        errorString = stringResult;

                        var _estados = new List<ClaseEstado>();

                        // If the marker is missing, LastIndexOf returns -1 and the +1 makes the
                        // start 0, so the whole page is scanned. Otherwise the +1 just drops the
                        // marker's first character.
                        string stringConsulta = stringResult.Substring(stringResult.LastIndexOf("tracking-detail-block") + 1);

                        // A page with no "<li>" after the marker gives an empty list, which is
                        // still passed to CheckEstados.
                        int pos = stringConsulta.IndexOf("<li>");

                        while (pos != -1)
                        {
                            stringConsulta = stringConsulta.Substring(pos);

                            DateTime fecha = new DateTime();

                            string estado = "";
                            string ubicacion = "";
                            string fechaEstado = "";

                            // Moves to the first span, then past its opening tag, so the text up
                            // to "</span>" is the date.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            fechaEstado = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                            if (!string.IsNullOrEmpty(fechaEstado))
                            {
                                // French culture reads dates day first, so "05/03" is day 5 of
                                // month 3. An empty date leaves fecha at DateTime's default value.
                                fecha = DateTimeOffset.Parse(fechaEstado, new CultureInfo("fr")).DateTime;
                            }

                            // The +1 steps past the current "<" so the search reaches the next
                            // span; the status then runs up to the start of the third span.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            estado = stringConsulta.Substring(0, stringConsulta.IndexOf("<span")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            ubicacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                            // The location text is geocoded by the base helper together with the
                            // event date.
                            var ClaseEstado = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, ubicacion));

                            ClaseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                            _estados.Add(ClaseEstado);

                            // The loop ends when no "<li>" remains or when "</ul>" comes before
                            // the next one. If "</ul>" is absent, its -1 is below any found
                            // position, so the loop also stops after this item.
                            pos = stringConsulta.IndexOf("<li>");
                            if (stringConsulta.IndexOf("</ul>") < pos)
                            {
                                pos = -1;
                            }
                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // A Substring or Parse failure anywhere in the loop discards the partly built
                    // list and sets error -1.
                    errorString = "ex:" + ex + Environment.NewLine + errorString;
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
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // First entry, or null when the list is empty.
            if (estados.Count > 0)
            {
                return estados.First();
            }

            return null;
        }
    }
}
