/*
 * Tracks a parcel on a carrier's site with two GET requests. The first loads the tracking index
 * page to obtain a PHPSESSID session cookie; the second fetches the result page for the tracking
 * number with that cookie added as a header. The result text is split on "<br" tags, and each
 * segment holds a place and a date separated by "--". Each segment becomes a ClaseEstado without
 * coordinates, and the list goes to CheckEstados. The error field ends as 0, -1 or -2 as in the
 * other carrier parsers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverBeishisheng : ClaseDeliverParser
    {
        public ClaseDeliverBeishisheng() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverBeishisheng(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// The URL is fixed here, so ChangeDataURL only reassigns the same value.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "http://www.sky56.cn/english/track/index";
            nombreProv = "Gearbest - Beishisheng Logistics";
            pathImage = "ms-appx:///Assets/Icons/beishisheng-icon.png";
            providerColorBackground = "#FFFF0000";
            providerColorForeground = "#FF004996";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.sky56.cn/english/track/index";
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Status is reset before the requests; an exception later sets error to -1
                    // instead.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    var lang_code = App.currentCulture.Substring(0, 2);

                    var handler = new HttpClientHandler()
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip
                    };

                    var cookies = new System.Net.CookieContainer();
                    var client = new HttpClient(handler);
                    handler.CookieContainer = cookies;
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.sky56.cn");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    // This GET is made only for the cookies it sets; its body is never read.
                    HttpResponseMessage response = await client.GetAsync("http://www.sky56.cn/english/track/index");
                    var uri = new Uri("http://www.sky56.cn/english/track/index");
                    // Cookies are looked up for the index URI. If none is named PHPSESSID, the id
                    // stays empty and the header below is sent as "PHPSESSID=".
                    System.Collections.Generic.IEnumerable<System.Net.Cookie> responseCookies = cookies.GetCookies(uri).Cast<System.Net.Cookie>();
                    string PHPSESSID = "";
                    foreach (System.Net.Cookie cookie in responseCookies)
                        if (cookie.Name == "PHPSESSID") PHPSESSID = cookie.Value;

                    // The session id is added as a default header, so it goes with the result
                    // request that follows.
                    client.DefaultRequestHeaders.Add("Cookie", "PHPSESSID=" + PHPSESSID);
                    HttpContent content = (await client.GetAsync("http://www.sky56.cn/track/track/result?tracking_number=" + numSeguimiento)).Content;
                    string responsestring = null;

                    using (var stream = await content.ReadAsStreamAsync())
                    {
                        using (var reader = new System.IO.StreamReader(stream))
                        {
                            responsestring = await reader.ReadToEndAsync();
                        }
                    }

                    if (!String.IsNullOrEmpty(responsestring))
                    {
                        errorString = responsestring;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // The scan starts one character past the first "message", or at index 0 if
                        // that text is absent.
                        string stringConsulta = responsestring.Substring(responsestring.IndexOf("message") + 1);
                        int pos = stringConsulta.IndexOf("<br");

                        // Each pass reads the text between one "<br" tag's closing ">" and the
                        // next "<br".
                        while (pos != -1)
                        {
                            stringConsulta = stringConsulta.Substring(pos);

                            DateTime fecha = new DateTime();
                            string dateString = "";
                            string lugar = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            // When no later "<br" exists, IndexOf yields -1 and Substring throws.
                            // The catch then ends the loop, so text after the final tag never
                            // becomes an event.
                            try
                            {
                                dateString = stringConsulta.Substring(0, stringConsulta.IndexOf("<br")).Trim();
                            }
                            catch
                            {
                                break;
                            }

                            lugar = dateString.Substring(0, dateString.IndexOf("--")).Replace("\\uff0c", ", ");
                            // The part after "--" is parsed with English culture rules; an
                            // unparsable date throws and sets error to -1.
                            fecha = DateTimeOffset.Parse(dateString.Substring(dateString.IndexOf("--") + 2), new System.Globalization.CultureInfo("en")).DateTime;

                            // No coordinates are looked up for these events, unlike the other
                            // parsers here.
                            ClaseEstado _estado = new ClaseEstado(lugar, fecha);
                            _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(_estado);

                            // The cursor stays on the "<br" ending this block, since that tag
                            // starts the next event.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<br"));
                            pos = stringConsulta.IndexOf("<br");
                        }

                        // The events are passed to CheckEstados in the order they appear on the
                        // page.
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
                error = -2;

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is judged by IsDelivered against this single keyword.
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null with no stored states, otherwise the last one.
            if (estados.Count <= 0)
                return null;

            return estados.Last();
        }

        public List<ClaseLocation> GetLocations()
        {
            // Forwards false to the base GetLocations overload.
            return GetLocations(false);
        }
    }
}
