/*
 * Scrapes the Zeleris mobile tracking page and turns each status block into a ClaseEstado with a
 * text and a date, with no location. Update downloads the HTML and walks it by plain string
 * searches: it finds each step marker, takes the first h3 after it as the status and the first p
 * after that as the date. It then passes the list to the inherited CheckEstados. Results and
 * failures are reported through the inherited error, isUpdating and errorString fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Android.Runtime;
using Newtonsoft.Json;
using Packages_Tracker;
using Packages_Tracker.Classes;
using System.Linq;
using Classes;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverZeleris : ClaseDeliverParser
    {
        public ClaseDeliverZeleris() : base()
        {
            Initialize();
        }

        public ClaseDeliverZeleris(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://m.zeleris.com/infoexp.aspx?i=" + numSeguimiento;
            nombreProv = "Zeleris";
            pathImage = "ms-appx:///Assets/Icons/zeleris-icon.png";
            providerColorBackground = "#FF5BCC2C";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://m.zeleris.com/infoexp.aspx?i=" + numSeguimiento;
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
                    // Deflate is accepted as well as GZip, although the request only advertises
                    // gzip.
                    var handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate };
                    var client = new HttpClient(handler)
                    {
                        DefaultRequestHeaders =
                        {
                            { "Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9" },
                            { "Accept-Encoding", "gzip" },
                            { "User-Agent", App.agent },
                            { "Host", "m.zeleris.com" },
                            { "Connection", "keep-alive" }
                        }
                    };

                    var response = await client.GetAsync("https://m.zeleris.com/infoexp.aspx?i=" + numSeguimiento);
                    string stringConsulta = await GetContent(response);

                    // An empty body is not treated as an error: error stays 0 and CheckEstados is
                    // not called.
                    if (!string.IsNullOrEmpty(stringConsulta))
                    {
                        errorString = stringConsulta;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // Starting one character past the first step occurrence makes the next
                        // search find the following step. If the page has no step at all, IndexOf
                        // gives -1 and the +1 keeps the whole string.
                        var beginStep = stringConsulta.Substring(stringConsulta.IndexOf("step") + 1);
                        var stepIndex = beginStep.IndexOf("step");

                        while (stepIndex != -1)
                        {
                            beginStep = beginStep.Substring(stepIndex);
                            DateTime fecha = new DateTime();

                            // Each block must contain an h3 and a later p. If either is missing,
                            // IndexOf returns -1, Substring throws, and the update ends with error
                            // -1.
                            beginStep = beginStep.Substring(beginStep.IndexOf("<h3"));
                            beginStep = beginStep.Substring(beginStep.IndexOf(">") + 1);
                            string estado = beginStep.Substring(0, beginStep.IndexOf("</h3>")).Trim();

                            beginStep = beginStep.Substring(beginStep.IndexOf("<p"));
                            beginStep = beginStep.Substring(beginStep.IndexOf(">") + 1);
                            // Removes the pipe separators and parses the remaining text with the
                            // es culture's date formats, keeping the clock time without offset.
                            fecha = DateTimeOffset.Parse(beginStep.Substring(0, beginStep.IndexOf("</p>")).Replace("|", "").Trim(), new CultureInfo("es")).DateTime;

                            ClaseEstado estadoObj = new ClaseEstado(estado, fecha);
                            estadoObj.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estadoObj);

                            // Searches for the next step only in the text after the current date,
                            // so each block is read once.
                            stepIndex = beginStep.IndexOf("step");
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
            // Matches entregado or entregada, with no exclusion list.
            return IsDelivered(new List<string> { "entregado", "entregada" }, null);
        }

        /// <summary>
        /// Takes the first entry, unlike the YunExpress parser, which takes the last.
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
