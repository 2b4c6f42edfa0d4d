/*
 * Tracks one shipment by posting its number as form data to the courier's tracking endpoint and
 * scraping the returned HTML table into status entries. Update resets the shared error and
 * progress flags, sends the request, and walks the rows after the last "Tracking Detail" marker.
 * From each row it reads a date span and a description span, then passes the whole list to
 * CheckEstados. IsEntregado and GetClaseEstadoActual later read the stored estados. The two
 * constructors differ only in which base constructor runs before Initialize fills in the
 * provider's display fields.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    //cn_number=CN79631132
    //http://leopards.com.pk/tracking1/index.php

    [System.Runtime.Serialization.DataContract]
    public class ClaseDeliverLeopards : ClaseDeliverParser
    {
        public ClaseDeliverLeopards() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverLeopards(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        /// <summary>
        /// Every status that Update creates copies the name, icon path and ARGB colours set here
        /// through AddCaracteristics.
        /// </summary>
        private void Initialize()
        {
            this.urlToNavigate = "http://leopardscourier.com/pk/leopards-tracking/";
            this.nombreProv = "Leopards";
            this.pathImage = "ms-appx:///Assets/Icons/leopards-icon.png";
            this.providerColorBackground = "#FFF1CF00";
            this.providerColorForeground = "#FF000000";
        }

        /// <summary>
        /// The tracking number is not part of this URL because Update sends it in the body of a
        /// POST to a different address.
        /// </summary>
        public override void ChangeDataURL()
        {
            this.urlToNavigate = "http://leopardscourier.com/pk/leopards-tracking/";
        }

        /// <summary>
        /// Error codes are 0 while a run goes normally, -1 after any exception inside the try, and
        /// -2 when no network is reported. isUpdating is cleared on every path at the end. An empty
        /// response body leaves error at 0 and skips CheckEstados, so this run builds nothing.
        /// </summary>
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

                    var datosNetwork = new HttpClientHandler();
                    // The handler decompresses gzip and deflate bodies, which matches the
                    // Accept-Encoding header added below, so the reader receives plain HTML.
                    datosNetwork.AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate;

                    var client = new HttpClient(datosNetwork);
                    client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip, deflate");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    // Host names the domain of the POST address, while Referer and Origin name the
                    // courier's main site.
                    client.DefaultRequestHeaders.Add("Host", "leopards.com.pk");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    client.DefaultRequestHeaders.Add("Referer", "http://leopardscourier.com/");
                    client.DefaultRequestHeaders.Add("Origin", "http://leopardscourier.com");

                    // The body is one urlencoded field built by plain concatenation; a number
                    // ABC123 gives "cn_number=ABC123".
                    var httpContent = new StringContent("cn_number=" + numSeguimiento, Encoding.UTF8, "application/x-www-form-urlencoded");
                    var respStream = await client.PostAsync("http://leopards.com.pk/tracking1/index.php", httpContent);
                    var content = respStream.Content;

                    string respuesta = null;
                    using (Stream receiveStream = await content.ReadAsStreamAsync())
                    using (StreamReader reader = new StreamReader(receiveStream))
                    {
                        respuesta = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(respuesta))
                    {
                        var _estados = new List<ClaseEstado>();
                        // Parsing starts one character past the last "Tracking Detail". If the
                        // marker is missing, LastIndexOf gives -1, the +1 makes the start 0, and
                        // the whole page is scanned.
                        string stringConsulta = respuesta.Substring(respuesta.LastIndexOf("Tracking Detail") + 1);
                        // Rows are located from the first closing "</tr" after the marker, and the
                        // first span read is the first one that follows it.
                        int index = stringConsulta.IndexOf("</tr");

                        while (index != -1)
                        {
                            // Each pass moves the cursor to the current row boundary, and every
                            // lookup below searches only forward from there, so the date must be
                            // read before the description. A missing "<span" or "</span>" makes
                            // Substring throw, which ends the run with error -1.
                            stringConsulta = stringConsulta.Substring(index);
                            DateTime fechaActualizacion = new DateTime();
                            string fechaString = "";

                            /*FECHA*/
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // A "<br />" between the date part and the time part becomes a space,
                            // so both parse as one value.
                            fechaString = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Replace("<br />", " ").Trim();
                            if (!string.IsNullOrEmpty(fechaString))
                                fechaActualizacion = DateTimeOffset.Parse(fechaString, new CultureInfo("en")).DateTime;

                            /*DESCRIPCIÓN*/
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Unlike the date, "<br>" and "&nbsp;" are removed here rather than
                            // turned into spaces.
                            var descripcion = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Replace("<br>", "").Replace("&nbsp;", "").Trim();

                            var newEstado = new ClaseEstado(descripcion, fechaActualizacion);
                            newEstado.AddCaracteristics(this.nombreProv, this.pathImage,
                                this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                            _estados.Add(newEstado);

                            // The loop stops once the closing table tag comes before the next row
                            // start. If no "</table" remains, IndexOf gives -1, which is below any
                            // found row index, so the loop also ends then.
                            index = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < index)
                                break;
                        }
                        this.CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // The newest exception text is put in front, and earlier errorString content
                    // stays below it.
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
            {
                this.error = -2; //needsReadNetwork
            }
            this.isUpdating = false;
        }

        /// <summary>
        /// Miramos si el la palabra de entregado está en el último estado
        /// </summary>
        /// <returns></returns>
        public override bool IsEntregado()
        {
            // Only the English word "delivered" is passed to the base IsDelivered check.
            return IsDelivered(new List<string> { "delivered" });
        }

        /// <summary>
        /// Miramos cual es el estado al que se tiene que mirar. Suele ser el primero. 
        /// </summary>
        /// <returns></returns>
        public override ClaseEstado GetClaseEstadoActual()
        {
            // With no stored states this returns null; otherwise it returns the first one.
            if (estados.Count <= 0)
                return null;

            return estados.First();
        }
    }
}
