/*
 * Scrapes a carrier's public HTML tracking page into ClaseEstado status entries and hands them to
 * the base-class bookkeeping in CheckEstados. Update builds the request from numSeguimiento,
 * downloads the page, walks the table rows after the "results" marker and passes the parsed list
 * on. The outcome is reported through error, isUpdating and errorString. IsEntregado and
 * GetClaseEstadoActual read the stored estados afterwards.
 */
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
    public class ClaseDeliverDAO365 : ClaseDeliverParser
    {
        public ClaseDeliverDAO365()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDAO365(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Sets the browser link and the provider name, icon and colours that each parsed
        /// ClaseEstado is stamped with through AddCaracteristics.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "http://www.dao.as/?stregkode=" + numSeguimiento;
            nombreProv = "DAO 365";

            pathImage = "ms-appx:///Assets/Icons/dao365-icon.png";
            providerColorBackground = "#FFD90000";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.dao.as/?stregkode=" + numSeguimiento;
        }

        /// <summary>
        /// error ends as 0 after a completed pass, -1 when anything throws (network or parsing) and
        /// -2 when no network is reported. An empty response leaves error at 0 and skips
        /// CheckEstados.
        /// </summary>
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

                    var handler1 = new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip,
                    };

                    var client = new HttpClient(handler1)
                    {
                        DefaultRequestHeaders = { { "Accept-Encoding", "gzip" }, { "User-Agent", App.agent }, { "Host", "www.dao.as" }, { "Referer", "http://www.dao.as/" }, { "Connection", "Keep-Alive" } }
                    };

                    HttpResponseMessage response = await client.GetAsync("http://www.dao.as/?stregkode=" + numSeguimiento);

                    var content = await GetContent(response);
                    if (!string.IsNullOrEmpty(content))
                    {
                        // Keeps the raw page so it can be inspected later; the catch block
                        // prepends the exception text to it.
                        errorString = content;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // If "results" is absent, IndexOf gives -1 and the +1 turns it into 0, so
                        // the scan starts at the top of the page.
                        string content2 = content.Substring(content.IndexOf("results") + 1);

                        int pos = content2.IndexOf("</tr");
                        while (pos != -1)
                        {
                            content2 = content2.Substring(pos);

                            DateTime fechaDateTime = new DateTime();
                            content2 = content2.Substring(content2.IndexOf("<td"));
                            content2 = content2.Substring(content2.IndexOf(">") + 1);
                            // The first cell of a row holds the date, parsed with Dutch culture
                            // rules; the second cell holds the description.
                            fechaDateTime = DateTimeOffset.Parse(content2.Substring(0, content2.IndexOf("</td>")).Trim(), new CultureInfo("nl")).DateTime;

                            content2 = content2.Substring(content2.IndexOf("<td") + 1);
                            content2 = content2.Substring(content2.IndexOf(">") + 1);

                            ClaseEstado estado = new ClaseEstado(content2.Substring(0, content2.IndexOf("</td>")).Trim(), fechaDateTime);
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estado);

                            // The loop stops when no further "<tr" exists, or when it lies past
                            // "</tbody>". If "</tbody>" is missing, pos2 is -1, so any row found
                            // counts as past it and only one row is read.
                            pos = content2.IndexOf("<tr");
                            int pos2 = content2.IndexOf("</tbody>");
                            if (pos > pos2) pos = -1;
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
            List<string> estados = new List<string> { "udleveret" };
            return IsDelivered(estados);
        }

        /// <summary>
        /// Returns the first stored state, or null when none is stored.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            return (estados.Count > 0) ? estados.First() : null;
        }
    }
}
