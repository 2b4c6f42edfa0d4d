/*
 * Scrapes the TDN tracking web page and reduces it to a single ClaseEstado for the shared
 * ClaseDeliverParser logic. Update fetches the page with a GET that carries the tracking number in
 * the query string, then cuts the HTML after the last "LINEA TRACKING" marker. It looks for the
 * first non-empty "circle-contain2" block among up to four in a row. That block's text is split at
 * " - " into the event text and a date read with French culture rules, and the one resulting state
 * goes to CheckEstados. Provider fields come from Initialize, and the outcome is reported through
 * error, isUpdating and errorString.
 */
#nullable disable
using Packages_Tracker;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Globalization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverTDN : ClaseDeliverParser
    {
        public ClaseDeliverTDN() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverTDN(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // In the parameterless constructor numSeguimiento may still be null, which string
            // concatenation treats as empty; ChangeDataURL rebuilds the URL from the current
            // number before each update.
            urlToNavigate = "http://tracking.tdnonline.com/consulta_expediciones/tracking?REFERENCIA=" + numSeguimiento + "&Aceptar=";
            nombreProv = "TDN";
            pathImage = "ms-appx:///Assets/Icons/tdn-icon.png";
            providerColorBackground = "#FFFCC534";
            providerColorForeground = "#FF000000";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://tracking.tdnonline.com/consulta_expediciones/tracking?REFERENCIA=" + numSeguimiento + "&Aceptar=";
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    string currentLang = App.currentCulture.Substring(0, 2);

                    HttpClientHandler handler = new()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip,
                    };

                    // A fresh cookie container is attached to the handler, so cookies the page
                    // sets are kept by this client.
                    CookieContainer cookies = new();

                    HttpClient httpClient = new(handler);
                    handler.CookieContainer = cookies;

                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    httpClient.DefaultRequestHeaders.Add("Host", "tracking.tdnonline.com");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The same URL that is shown to the user is fetched directly, and the reply is
                    // read as plain HTML text.
                    var responseTest = await httpClient.GetAsync("http://tracking.tdnonline.com/consulta_expediciones/tracking?REFERENCIA=" + numSeguimiento + "&Aceptar=");
                    var responseTestContent = responseTest.Content;

                    string consulta = null;

                    var responseTestStream = await responseTestContent.ReadAsStreamAsync();
                    using (StreamReader reader = new(responseTestStream))
                    {
                        consulta = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(consulta))
                    {
                        errorString = consulta;

                        List<ClaseEstado> _estados = new();

                        // LastIndexOf returns -1 when the marker is missing, so adding 1 gives 0
                        // and the whole page is kept; otherwise the text starts one character into
                        // the last marker.
                        string substringConsulta = consulta.Substring(consulta.LastIndexOf("LINEA TRACKING") + 1);

                        DateTime fecha = new();
                        string textoTemp = "";
                        string noticia = "";

                        // Each probe jumps to the next "circle-contain2", skips to the end of that
                        // opening tag and takes the trimmed text up to the following "</div>"; a
                        // missing marker makes IndexOf return -1 and Substring throw, which lands
                        // in the catch with error -1.
                        substringConsulta = substringConsulta.Substring(substringConsulta.IndexOf("circle-contain2"));
                        substringConsulta = substringConsulta.Substring(substringConsulta.IndexOf(">") + 1);
                        textoTemp = substringConsulta.Substring(0, substringConsulta.IndexOf("</div>")).Trim();

                        // Empty text means this circle holds no event, so the next circle is
                        // tried, up to four in total.
                        if (!string.IsNullOrEmpty(textoTemp))
                        {
                            // For text shaped "event - date", noticia is everything before the
                            // first " - " and the date is everything after the last " - "; text
                            // without " - " makes Substring throw.
                            noticia = textoTemp.Substring(0, textoTemp.IndexOf(" - "));
                            // French culture rules put the day before the month in a numeric date;
                            // the offset part is dropped.
                            fecha = DateTimeOffset.Parse(textoTemp.Substring(textoTemp.LastIndexOf(" - ") + 3), new CultureInfo("fr")).DateTime;
                        }
                        else
                        {
                            substringConsulta = substringConsulta.Substring(substringConsulta.IndexOf("circle-contain2"));
                            substringConsulta = substringConsulta.Substring(substringConsulta.IndexOf(">") + 1);
                            textoTemp = substringConsulta.Substring(0, substringConsulta.IndexOf("</div>")).Trim();

                            if (!string.IsNullOrEmpty(textoTemp))
                            {
                                noticia = textoTemp.Substring(0, textoTemp.IndexOf(" - "));
                                fecha = DateTimeOffset.Parse(textoTemp.Substring(textoTemp.LastIndexOf(" - ") + 3), new CultureInfo("fr")).DateTime;
                            }
                            else
                            {
                                substringConsulta = substringConsulta.Substring(substringConsulta.IndexOf("circle-contain2"));
                                substringConsulta = substringConsulta.Substring(substringConsulta.IndexOf(">") + 1);
                                textoTemp = substringConsulta.Substring(0, substringConsulta.IndexOf("</div>")).Trim();

                                if (!string.IsNullOrEmpty(textoTemp))
                                {
                                    noticia = textoTemp.Substring(0, textoTemp.IndexOf(" - "));
                                    fecha = DateTimeOffset.Parse(textoTemp.Substring(textoTemp.LastIndexOf(" - ") + 3), new CultureInfo("fr")).DateTime;
                                }
                                else
                                {
                                    substringConsulta = substringConsulta.Substring(substringConsulta.IndexOf("circle-contain2"));
                                    substringConsulta = substringConsulta.Substring(substringConsulta.IndexOf(">") + 1);
                                    textoTemp = substringConsulta.Substring(0, substringConsulta.IndexOf("</div>")).Trim();

                                    if (!string.IsNullOrEmpty(textoTemp))
                                    {
                                        noticia = textoTemp.Substring(0, textoTemp.IndexOf(" - "));
                                        fecha = DateTimeOffset.Parse(textoTemp.Substring(textoTemp.LastIndexOf(" - ") + 3), new CultureInfo("fr")).DateTime;
                                    }
                                }
                            }
                        }

                        // Only one state is built per update; if all four probes were empty,
                        // noticia stays empty and fecha stays at the default DateTime value. No
                        // coordinates are passed for this provider.
                        ClaseEstado tempEstado = new(noticia, fecha);
                        tempEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                        _estados.Add(tempEstado);

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text is put in front of the stored page, so both survive in
                    // errorString.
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
            // Delivery is decided by IsDelivered with the Spanish keyword "entregado".
            return IsDelivered(new List<string> { "entregado" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Empty estados gives null; otherwise the first stored state is taken as the current
            // one.
            if (estados.Count <= 0)
            {
                return null;
            }

            return estados.First();
        }
    }
}
