/*
 * Tracks one shipment by posting its number as the form field trackcode to the courier's tracking
 * page and scraping the rows after the last "Status" marker. Each row gives a date cell and a
 * separate time cell, which are merged into one DateTime, followed by a place cell and a
 * description cell. Every row becomes a status, and the list is passed to CheckEstados. Error
 * flags follow the same pattern as the other providers: 0 while running, -1 on any exception, -2
 * without network.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Globalization;
using System.IO;

namespace Classes
{
    [System.Runtime.Serialization.DataContract]
    public class ClaseDeliverLontexCargo : ClaseDeliverParser
    {
        public ClaseDeliverLontexCargo() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverLontexCargo(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        /// <summary>
        /// Every status that Update creates copies these display fields through AddCaracteristics.
        /// </summary>
        private void Initialize()
        {
            this.urlToNavigate = "https://lontexcargo.com/track-courier-order/";
            this.nombreProv = "Lontex Cargo";
            this.pathImage = "ms-appx:///Assets/Icons/lontexcargo-icon.png";
            this.providerColorBackground = "#FF1E75BB";
            this.providerColorForeground = "#FF2dA9E0";
        }

        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://lontexcargo.com/track-courier-order/";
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

                    var datosNetwork = new HttpClientHandler();
                    datosNetwork.AutomaticDecompression = System.Net.DecompressionMethods.GZip;

                    var client = new HttpClient(datosNetwork);
                    client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "lontexcargo.com");
                    client.DefaultRequestHeaders.Add("Referer", "https://lontexcargo.com/track-courier-order/");
                    client.DefaultRequestHeaders.Add("Origin", "https://lontexcargo.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // FormUrlEncodedContent percent-encodes the number, so AB123 is sent as
                    // "trackcode=AB123".
                    FormUrlEncodedContent httpContent = new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("trackcode", numSeguimiento), });
                    var respStream = await client.PostAsync("https://lontexcargo.com/track-courier-order/", httpContent);
                    var content = respStream.Content;

                    string respuesta = null;
                    using (Stream receiveStream = await content.ReadAsStreamAsync())
                    using (StreamReader reader = new StreamReader(receiveStream))
                    {
                        respuesta = await reader.ReadToEndAsync();
                    }
                    if (!string.IsNullOrEmpty(respuesta))
                    {
                        // The raw page is kept so that a later exception message appears above it.
                        this.errorString = respuesta;

                        var _estados = new List<ClaseEstado>();
                        // There is no +1 here. If "Status" is missing, Substring(-1) throws and
                        // the run ends with error -1.
                        string stringConsulta = respuesta.Substring(respuesta.LastIndexOf("Status"));
                        // The first row must match "<tr>" exactly, while later rows are found with
                        // "<tr", which also matches tags that carry attributes.
                        int index = stringConsulta.IndexOf("<tr>");

                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);
                            DateTime fechaActualizacion = new DateTime();

                            /*FECHA*/
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            // The date cell is trimmed and any "<br/>" is turned into a space
                            // before parsing with English culture. Only its date part is kept
                            // below.
                            var date = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("<br/>", " "), new CultureInfo("en"));
                            fechaActualizacion = date.DateTime;

                            /*HORA*/
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            // The time cell is parsed on its own, so DateTimeOffset fills in the
                            // current date; only the hour, minute and second are used.
                            DateTimeOffset f = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("en"));

                            // An exact midnight becomes one minute past. For example, "12:00 AM"
                            // gives hour 0 and minute 0, so the time becomes 00:01:00, while
                            // "12:30 AM" stays 00:30:00.
                            TimeSpan ts = new TimeSpan(f.Hour, (f.Hour == 0 && f.Minute == 0) ? 1 : f.Minute, f.Second);
                            // The calendar date from the first cell is combined with the time from
                            // the second.
                            fechaActualizacion = fechaActualizacion.Date + ts;


                            /*LUGAR*/
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            var deliveredTo = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            /*DESCRIPCIÓN*/
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            var descripcion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            var newEstado = new ClaseEstado(descripcion, fechaActualizacion);
                            newEstado.AddCaracteristics(this.nombreProv, this.pathImage,
                                this.providerColorBackground, this.providerColorForeground, numSeguimiento);
                            _estados.Add(newEstado);

                            // The loop has no table-end check, so it runs while any "<tr" remains
                            // in the rest of the page.
                            index = stringConsulta.IndexOf("<tr");
                        }
                        this.CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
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
