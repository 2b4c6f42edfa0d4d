/*
 * Tracks a parcel through a German-language tracking page that is addressed by postal code and by
 * a tracking number split at its first dash into two query values. Initialize, ChangeDataURL and
 * Update each redo that split on their own, so all three must change together if the format
 * changes. Update downloads the HTML, reads the planned delivery date, turns each row of the
 * status table into a ClaseEstado and passes the list to CheckEstados. A thrown exception sets
 * error to -1, missing network sets -2, and isUpdating is cleared in both cases.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverCargoLine : ClaseDeliverParser
    {
        public ClaseDeliverCargoLine() : base(true, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverCargoLine(string nombre, string numSeguimiento, string codPostal) : base(nombre, numSeguimiento, codPostal, "codPostal")
        {
            Initialize();
        }

        /// <summary>
        /// The number is split at the first "-": "123-456" gives vp "123" and vpRef "456". With no
        /// dash, vp stays empty and vpRef is the whole number. The null check lets this run even
        /// when no number is set.
        /// </summary>
        private void Initialize()
        {
            string splitterTracking = "-";
            string splitterTrackingVP = string.Empty;
            string splitterTrackingVPRef = numSeguimiento;

            if (numSeguimiento != null && numSeguimiento.Contains(splitterTracking))
            {
                splitterTrackingVP = numSeguimiento.Substring(0, numSeguimiento.IndexOf(splitterTracking));
                splitterTrackingVPRef = numSeguimiento.Substring(numSeguimiento.IndexOf(splitterTracking) + 1);
            }
            urlToNavigate = "https://trackandtrace.cepra.de/Track/None/" + codPostal + "?vp=" + splitterTrackingVP + "&vpRef=" + splitterTrackingVPRef;
            nombreProv = "Cargo Line";
            pathImage = "ms-appx:///Assets/Icons/cargoline-icon.png";
            providerColorBackground = "#FF000000";
            providerColorForeground = "#FFE2001A";

        }

        /// <summary>
        /// Same split as Initialize, but without the null check; Update calls this inside its try,
        /// so a null number ends the update with error -1.
        /// </summary>
        public override void ChangeDataURL()
        {
            string splitterTracking = "-";
            string splitterTrackingVP = string.Empty;
            string splitterTrackingVPRef = numSeguimiento;

            if (numSeguimiento.Contains(splitterTracking))
            {
                splitterTrackingVP = numSeguimiento.Substring(0, numSeguimiento.IndexOf(splitterTracking));
                splitterTrackingVPRef = numSeguimiento.Substring(numSeguimiento.IndexOf(splitterTracking) + 1);
            }
            urlToNavigate = "https://trackandtrace.cepra.de/Track/None/" + codPostal + "?vp=" + splitterTrackingVP + "&vpRef=" + splitterTrackingVPRef;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    this.ChangeDataURL();
                    HttpClientHandler httpClientHandler = new HttpClientHandler();
                    httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip;

                    // Accept-Encoding gzip pairs with the handler's automatic decompression, and
                    // Host names the same host as the request URL.
                    HttpClient httpClient = new HttpClient(httpClientHandler)
                    {
                        // params
                        DefaultRequestHeaders =
                        {
                            {"Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9" },
                            {"Accept-Encoding", "gzip" },
                            {"User-Agent", App.agent },
                            {"Host","trackandtrace.cepra.de" },
                            {"Connection", "Keep-Alive" },

                        }
                    };
                    // The split is repeated for the request, so the URL fetched equals the
                    // urlToNavigate that ChangeDataURL just built.
                    string splitterTracking = "-";
                    string splitterTrackingVP = string.Empty;
                    string splitterTrackingVPRef = numSeguimiento;
                    if (numSeguimiento.Contains(splitterTracking))
                    {
                        splitterTrackingVP = numSeguimiento.Substring(0, numSeguimiento.IndexOf(splitterTracking));
                        splitterTrackingVPRef = numSeguimiento.Substring(numSeguimiento.IndexOf(splitterTracking) + 1);
                    }
                    HttpResponseMessage response = await httpClient.GetAsync("https://trackandtrace.cepra.de/Track/None/" + codPostal + "?vp=" + splitterTrackingVP + "&vpRef=" + splitterTrackingVPRef);
                    HttpContent content = response.Content;
                    string data = null;
                    // The using declaration keeps the stream open until the method returns, while
                    // the inner using disposes the reader after the read.
                    using var s = await content.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(s))
                    {
                        data = await reader.ReadToEndAsync();
                    }
                    if (!string.IsNullOrEmpty(data))
                    {
                        // The raw page is kept so the catch can prepend the exception text to it.
                        this.errorString = data;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        string stringConsulta = String.Empty;
                        //Get Expected Delivery date
                        if (data.Contains("Geplantes"))
                        {
                            try
                            {
                                // The planned-date value is the first <td after the label. A range
                                // of the form "A - B" keeps only A, which is parsed with German
                                // culture; any error here is swallowed and timeEstimated is left
                                // unchanged.
                                stringConsulta = data.Substring(data.IndexOf("Geplantes") + 1);
                                string expectedDelivery = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                                expectedDelivery = expectedDelivery.Substring(expectedDelivery.IndexOf(">") + 1);
                                expectedDelivery = expectedDelivery.Substring(0, expectedDelivery.IndexOf("</td"));
                                if (expectedDelivery.Contains("-"))
                                {
                                    expectedDelivery = expectedDelivery.Substring(0, expectedDelivery.IndexOf("-")).Trim();
                                }

                                DateTimeOffset created = DateTimeOffset.Parse(expectedDelivery, new CultureInfo("de"));

                                this.timeEstimated = created.DateTime;
                            }
                            catch { }

                        }

                        // If the status marker is absent, Substring(-1) throws and the whole
                        // update goes to the catch. Rows are read after the first </tr, which
                        // closes the header row.
                        stringConsulta = data.Substring(data.IndexOf("page-order-track-status"));
                        var indx = stringConsulta.IndexOf("</tr");
                        while (indx != -1)
                        {
                            stringConsulta = stringConsulta.Substring(indx);
                            DateTime date = new DateTime();
                            string tempMessage = "";
                            // For each cell, step just past the next <td (the +1 skips the '<'),
                            // then past its '>', and read up to </td>. The cells are taken in
                            // order: location, message, a third cell, and the date with time.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            string location = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The message text is passed through the base DecodeFromUnicode before
                            // it is stored.
                            tempMessage = DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim());

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            string temp = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The words "Uhr" and "um" are stripped and DeleteBlankSpaces is
                            // applied, so "… um 10:15 Uhr" ends in "10:15" before German-culture
                            // parsing; an unparsable value aborts the update.
                            string tempTime = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("Uhr", "").Replace("um", "").Trim();
                            string time = DeleteBlankSpaces(tempTime);
                            date = DateTimeOffset.Parse(time, new CultureInfo("de")).DateTime;
                            DateTime instantOfEstado = date;
                            // States from this carrier carry only the message and the time, with
                            // no coordinates.
                            ClaseEstado estado = new ClaseEstado(tempMessage, instantOfEstado);
                            estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                            _estados.Add(estado);

                            // The loop stops when no further <tr exists or when </table comes
                            // before it. An absent </table also stops it, because -1 is below any
                            // found index.
                            indx = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < indx)
                                indx = -1;

                        }
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    this.errorString = "ex:" + e.ToString() + Environment.NewLine + this.errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2; ;
            }
            this.isUpdating = false;
        }//Termina Update
        /// <summary>
        /// Passes the German keyword "zugestellt" to the base IsDelivered check.
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "zugestellt" });
        }

        /// <summary>
        /// Returns the last entry of estados, or null when there are none.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                var estado = estados.Last();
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
