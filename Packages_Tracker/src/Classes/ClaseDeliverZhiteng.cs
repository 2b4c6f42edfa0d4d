/*
 * Queries the Zhiteng web tracking service with a form POST and scans the XML-like reply for
 * trackitem elements. It reads each element's sdate, place and intro attribute values. If an
 * already stored entry has the same date, its text and place are reused. Otherwise, text with no
 * lowercase ASCII letters is translated to English through ClaseTranslator, and the resulting
 * ClaseEstado list goes to the inherited CheckEstados. Results and failures are reported through
 * the inherited error, isUpdating and errorString fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Android.Runtime;
using Packages_Tracker.Classes;
using Newtonsoft.Json;
using Packages_Tracker;
using System.Text.RegularExpressions;
using System.Linq;
using Classes;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverZhiteng : ClaseDeliverParser
    {
        public ClaseDeliverZhiteng() : base()
        {
            Initialize();
        }

        public ClaseDeliverZhiteng(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The page URL is fixed: the tracking number is sent in the POST body, not in the URL.
            urlToNavigate = "http://www.zhiteng.biz:8888/WebTrack?action=list";
            nombreProv = "Zhiteng";
            pathImage = "ms-appx:///Assets/Icons/zhiteng-icon.png";
            providerColorBackground = "#FF158654";
            providerColorForeground = "#FF07A1f7";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.zhiteng.biz:8888/WebTrack?action=list";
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
                    var handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate };
                    // Every request carries the fixed Cookie value and the XMLHttpRequest marker,
                    // together with the site's Referer and Origin.
                    var client = new HttpClient(handler)
                    {
                        DefaultRequestHeaders =
                        {
                            { "Accept-Encoding", "gzip" },
                            { "User-Agent", App.agent },
                            { "Host", "www.zhiteng.biz:8888" },
                            { "Connection", "keep-alive" },
                            { "Accept", "application/xml, text/xml, */*; q=0.01" },
                            { "X-Requested-With", "XMLHttpRequest" },
                            { "Referer", "http://www.zhiteng.biz:8888/WebTrack?action=list" },
                            { "Origin", "http://www.zhiteng.biz:8888" },
                            { "Cookie", "JSESSIONID=SESSION_ID_PLACEHOLDER" }
                        }
                    };

                    client.DefaultRequestHeaders.Remove("Pragma");

                    // A form body such as index=0&billid=AB1&isRepeat=no&language=en, with the
                    // tracking number inserted as it is.
                    var ajaxRequestValues = new StringContent(
                        "index=0&billid=" + numSeguimiento + "&isRepeat=no&language=en",
                        Encoding.UTF8,
                        "application/x-www-form-urlencoded"
                    );

                    var ajaxResponse = await client.PostAsync(
                        "http://www.zhiteng.biz:8888/WebTrack?action=repeat",
                        ajaxRequestValues
                    );

                    var httpContent = ajaxResponse.Content;
                    string stringConsulta = null;
                    // Reads the body stream directly instead of going through the inherited
                    // GetContent helper.
                    var contentString = await httpContent.ReadAsStreamAsync();
                    using (var reader = new System.IO.StreamReader(contentString))
                    {
                        stringConsulta = await reader.ReadToEndAsync();
                    }

                    // An empty reply leaves error at 0 and skips CheckEstados.
                    if (!string.IsNullOrEmpty(stringConsulta))
                    {
                        errorString = stringConsulta;
                        var _estados = new List<ClaseEstado>();
                        var stringConsultaTemp = stringConsulta;
                        var trackItemIndex = stringConsultaTemp.IndexOf("<trackitem");
                        while (trackItemIndex != -1)
                        {
                            stringConsultaTemp = stringConsultaTemp.Substring(trackItemIndex);
                            DateTime fecha = new DateTime();
                            string strEstado = "";
                            string strLugar = "";
                            bool traducir = true;

                            // Each value is found by jumping to the attribute name, then two
                            // characters past the next equals sign to skip the opening quote, and
                            // reading up to the closing quote. For sdate="X", this reads X.
                            stringConsultaTemp = stringConsultaTemp.Substring(stringConsultaTemp.IndexOf("sdate"));
                            stringConsultaTemp = stringConsultaTemp.Substring(stringConsultaTemp.IndexOf("=") + 2);
                            // Parses the date using the de culture's formats and keeps the clock
                            // time without offset.
                            var fechaTemp = DateTimeOffset.Parse(stringConsultaTemp.Substring(0, stringConsultaTemp.IndexOf("\"")).Trim(), new CultureInfo("de"));
                            fecha = fechaTemp.DateTime;

                            stringConsultaTemp = stringConsultaTemp.Substring(stringConsultaTemp.IndexOf("place"));
                            stringConsultaTemp = stringConsultaTemp.Substring(stringConsultaTemp.IndexOf("=") + 2);
                            strLugar = stringConsultaTemp.Substring(0, stringConsultaTemp.IndexOf("\"")).Trim();

                            stringConsultaTemp = stringConsultaTemp.Substring(stringConsultaTemp.IndexOf("intro"));
                            stringConsultaTemp = stringConsultaTemp.Substring(stringConsultaTemp.IndexOf("=") + 2);
                            strEstado = stringConsultaTemp.Substring(0, stringConsultaTemp.IndexOf("\"")).Trim();

                            // The pattern matches any text containing at least one lowercase ASCII
                            // letter, so only text without such letters is treated as needing
                            // translation.
                            Regex regex = new Regex("[a-z]*[a-z]");
                            // Compares against the entries stored from the previous update by
                            // exact date. The first stored entry with the same date supplies the
                            // text and place. Translation then happens only if the stored text has
                            // no lowercase ASCII letters.
                            foreach (var estadoVar in estados)
                            {
                                if (estadoVar.fecha == fecha)
                                {
                                    traducir = !regex.Match(estadoVar.estado).Success;
                                    strEstado = estadoVar.estado;
                                    strLugar = estadoVar.lugar;
                                    break;
                                }
                            }

                            if (traducir)
                            {
                                if (!regex.Match(strEstado).Success)
                                {
                                    try
                                    {
                                        // A failed translation is ignored, and the original text
                                        // and place are kept.
                                        strEstado = ClaseTranslator.Translate(strEstado, "en");
                                        // An empty place is not sent for translation.
                                        if (!string.IsNullOrEmpty(strLugar))
                                        {
                                            strLugar = ClaseTranslator.Translate(strLugar, "en");
                                        }
                                    }
                                    catch { }
                                }
                            }

                            var estado = new ClaseEstado(strEstado, fecha, await GetCoordinatesFromLugar(fecha, strLugar));
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estado);

                            // Continues from the current position, after the intro value, so each
                            // trackitem is read once.
                            trackItemIndex = stringConsultaTemp.IndexOf("<trackitem");
                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    errorString = "ex:" + e + Environment.NewLine + errorString;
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
            // Matches delivered, with no exclusion list.
            return IsDelivered(new List<string> { "delivered" }, null);
        }

        /// <summary>
        /// Returns the first stored entry, or null when none exist.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                return estados.First();
            }
            return null;
        }
    }
}
