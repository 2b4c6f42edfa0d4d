/*
 * Tracks a parcel by downloading the carrier's HTML tracking page and scraping it with plain
 * string searches. Initialize and ChangeDataURL build the browser link from numSeguimiento. Update
 * fetches the page, reads the estimated delivery date and walks the shipment-progress table row by
 * row into ClaseEstado objects, which it hands to CheckEstados. The outcome is reported through
 * the shared base fields: error is 0 when work starts, -1 when any step throws and -2 when no
 * network is available, and isUpdating is cleared at the end either way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverCDLDelivers : ClaseDeliverParser
    {
        public ClaseDeliverCDLDelivers() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverCDLDelivers(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Sets the link, provider name, icon and colours that Update copies into every
        /// ClaseEstado; both constructors call it, so these fields are filled whichever one ran.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://ship.cdldelivers.com/Xcelerator/Tracking/Tracking?orderId=" + numSeguimiento;
            nombreProv = "CDL Delivers";
            pathImage = "ms-appx:///Assets/Icons/cdldelivers-icon.png";
            providerColorBackground = "#FF3D74B2";
            providerColorForeground = "#FFFB3E3E";

        }
        /// <summary>
        /// Update calls this first, so a changed numSeguimiento is reflected in the link before the
        /// request.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://ship.cdldelivers.com/Xcelerator/Tracking/Tracking?orderId=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Without network the request is skipped and error becomes -2.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Any exception from here on lands in the catch with error -1, so CheckEstados
                    // is reached only when every row parses.
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    this.ChangeDataURL();
                    HttpClientHandler httpClientHandler = new HttpClientHandler();
                    // The handler decompresses gzip bodies, matching the Accept-Encoding header
                    // below, so ReadToEndAsync gets plain text.
                    httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip;

                    HttpClient httpClient = new HttpClient(httpClientHandler)
                    {
                        // params
                        DefaultRequestHeaders =
                        {
                            {"Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8" },
                            {"Accept-Encoding", "gzip" },
                            {"User-Agent", App.agent },
                            { "Host","ship.cdldelivers.com"},
                            { "Connection","Keep-Alive"},
                        }
                    };
                    // The status code is not checked, so whatever body comes back goes to the
                    // parser.
                    HttpResponseMessage response = await httpClient.GetAsync("https://ship.cdldelivers.com/Xcelerator/Tracking/Tracking?orderId="+ numSeguimiento);
                    HttpContent content = response.Content;
                    string data = null;
                    using (var s = await content.ReadAsStreamAsync())
                    using (StreamReader reader = new StreamReader(s))
                    {
                        data = await reader.ReadToEndAsync();
                    }
                    if (!string.IsNullOrEmpty(data))
                    {
                        // Guardamos el dato de la peticion
                        this.errorString = data;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        if (data.Contains("Estimated Delivery Date"))
                        {
                            try
                            {
                                // Cut to the label, skip past the next </b> (4 characters) and
                                // read up to </div>, then parse with English culture; any failure
                                // is swallowed and timeEstimated keeps its old value.
                                string expectedDelivery = data.Substring(data.IndexOf("Estimated Delivery Date"));
                                expectedDelivery = expectedDelivery.Substring(expectedDelivery.IndexOf("</b>") + 4);
                                expectedDelivery = expectedDelivery.Substring(0, expectedDelivery.IndexOf("</div>")).Trim();

                                DateTimeOffset created = DateTimeOffset.Parse(expectedDelivery, new CultureInfo("en"));

                                this.timeEstimated = created.DateTime;
                            }
                            catch { }
                        }



                        // If the heading is missing, IndexOf returns -1 and the +1 turns this into
                        // the whole page. The first </tr after it closes the header row, so
                        // reading starts there.
                        var stringConsulta = data.Substring(data.IndexOf("SHIPMENT PROGRESS") + 1);
                        var indx = stringConsulta.IndexOf("</tr");
                        while (indx != -1)
                        {
                            stringConsulta = stringConsulta.Substring(indx);
                            DateTime date = new DateTime();
                            string sDate = "";
                            string sTime = "";
                            string tempMessage = "";
                            string tempLocation = "";

                            // Each cell is read the same way: jump to <td, skip past its closing
                            // '>', and take the text up to </td>. The cells are location, date,
                            // time and message in that order, and a missing tag makes Substring
                            // throw and aborts the whole update.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            tempLocation = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            sDate = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The zone suffix is removed, so "10:32 AM ET" becomes "10:32 AM",
                            // which is then joined to the date cell and parsed with English
                            // culture.
                            sTime = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("ET","").Trim();

                            date = DateTimeOffset.Parse(sDate + " " + sTime, new CultureInfo("en")).DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            tempMessage = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            // Anything from an <img tag onward is cut off the message text.
                            if (tempMessage.Contains("<img"))
                            {
                                tempMessage = tempMessage.Substring(0, tempMessage.IndexOf("<img")).Trim();
                            }

                            string description = tempMessage;
                            DateTime instantOfEstado = date;
                            // Coordinates come from one awaited lookup per row, using the location
                            // text and the row's date.
                            ClaseEstado estado = new ClaseEstado(description, instantOfEstado, await GetCoordinatesFromLugar(date,tempLocation));
                            estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                            _estados.Add(estado);

                            // The loop ends when no further <tr exists or when </table> comes
                            // before it. An absent </table> also stops it, because -1 is below any
                            // found index.
                            indx = stringConsulta.IndexOf("<tr");
                            if(stringConsulta.IndexOf("</table>") < indx)
                                indx = -1;
                        }
                        CheckEstados(_estados, manualUpdate);
                        
                    }
                }
                catch(Exception e)
                {
                    this.errorString = "ex:" + e.ToString() + Environment.NewLine + this.errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            this.isUpdating = false;
        }//Termina Update

        /// <summary>
        /// Passes the keyword "delivered" to the base IsDelivered check.
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "delivered" });
        }

        /// <summary>
        /// Takes the first entry of estados as the current status, unlike the other carriers here,
        /// which take the last; returns null when the list is empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                var estado = estados.First();
                return estado;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Shortcut to the base GetLocations overload with false.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return GetLocations(false);
        }
    }
}
