/*
 * Scrapes the carrier's Spanish HTML consultation page for a shipment number and turns each table
 * row into a ClaseEstado with a status and a time. Update fetches the page with browser-like
 * headers, reads it through GetContent, and walks the markup with IndexOf and Substring. The
 * resulting list goes to CheckEstados. Dates are parsed with Spanish culture, and delivery is
 * detected through Spanish keywords. A missing network gives error -2, and any exception gives
 * error -1.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.InAppBilling;
using Packages_Tracker;
using Application = Android.App.Application;

namespace Classes
{
    [System.Runtime.Serialization.DataContract]
    public class ClaseDeliverAsigna : ClaseDeliverParser
    {
        //Constructor de las class
        public ClaseDeliverAsigna() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverAsigna(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        private void Initialize()
        {
            // The browser URL and the request URL are the same consultation address, with the
            // shipment number as the expedicion parameter.
            urlToNavigate = "http://apps.asigna.es:8082/tracking/components/consulta.php?expedicion=" + numSeguimiento;
            nombreProv = "Asigna";
            pathImage = "ms-appx:///Assets/Icons/asigna-icon.png";
            providerColorBackground = "#FF11358B";
            providerColorForeground = "#FFE95910";
        }
        public override void ChangeDataURL()
        {
            urlToNavigate = "http://apps.asigna.es:8082/tracking/components/consulta.php?expedicion=" + numSeguimiento;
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
                    var clientHandler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip };
                    ChangeDataURL();
                    var client = new HttpClient(clientHandler);
                    client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    // Host includes the non-default port 8082 used by every URL in this class.
                    client.DefaultRequestHeaders.Add("Host", "apps.asigna.es:8082");
                    client.DefaultRequestHeaders.Add("Referer", "http://apps.asigna.es:8082/tracking/");
                    client.DefaultRequestHeaders.Add("Origin", "http://apps.asigna.es:8082/");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    var response = await client.GetAsync("http://apps.asigna.es:8082/tracking/components/consulta.php?expedicion=" + numSeguimiento);
                    string responseString = await GetContent(response);

                    // An empty page skips parsing and CheckEstados, leaving error at 0.
                    if (!string.IsNullOrEmpty(responseString))
                    {
                        errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // Starts one character into the first "<tr"; the following "</tr>" closes
                        // that first row, so entries are read from the rows after it.
                        string stringConsulta = responseString.Substring(responseString.IndexOf("<tr") + 1);
                        int indexOfTr = stringConsulta.IndexOf("</tr>");
                        while (indexOfTr != -1)
                        {
                            // Each pass takes the status from the next "<strong>" element, then
                            // the date from the "<td>" cell after it.
                            stringConsulta = stringConsulta.Substring(indexOfTr);

                            DateTime tUpdateEstado = new DateTime();
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<strong") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            string auxEstado = stringConsulta.Substring(0, stringConsulta.IndexOf("</strong>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Every "-" is removed before parsing with Spanish culture. A date the
                            // culture cannot read throws and ends the update as error -1.
                            tUpdateEstado = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("-", ""), new CultureInfo("es")).DateTime;

                            ClaseEstado estado = new ClaseEstado(auxEstado, tUpdateEstado);
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estado);

                            // Continues while another "<tr" exists before "</table>". A missing
                            // "<tr" gives -1 and stops the loop; a missing "</table>" gives -1,
                            // which is below any found index and also stops it.
                            indexOfTr = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table>") < indexOfTr)
                            {
                                indexOfTr = -1;
                            }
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
            // Both the masculine and feminine Spanish forms are checked, since the status text may
            // use either.
            return IsDelivered(new List<string> { "entregado", "entregada" });
        }
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                // Returns the first stored state, or null when there are none.
                return estados.First();
            }
            else
            {
                return null;
            }
        }
    }
}
