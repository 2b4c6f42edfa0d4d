/*
 * Tracks one shipment with a GET request that carries the number in the wbs query parameter, then
 * scrapes div-based rows marked "row tracking-detail". Each row gives a date, a description and
 * usually a place. A row whose description mentions an estimated delivery only sets timeEstimated;
 * the other rows become statuses, geocoded with GetCoordinatesFromLugar. The list goes to
 * CheckEstados, and GetClaseEstadoActual, IsEntregado and GetLocations read the stored data
 * afterwards.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{

    /// <summary>
    /// GET
    /// https://loomisexpress.com/loomship/en/Track/TrackStatus?wbs=102Y036946
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ClaseDeliverLoomisExpress : ClaseDeliverParser
    {
        public ClaseDeliverLoomisExpress() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverLoomisExpress(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        /// <summary>
        /// The URL uses numSeguimiento as it stands when the constructor body runs. ChangeDataURL
        /// rebuilds it from the current value.
        /// </summary>
        private void Initialize()
        {
            this.urlToNavigate = "https://loomisexpress.com/loomship/en/Track/TrackStatus?wbs=" + numSeguimiento;
            this.nombreProv = "Loomis Express";
            this.pathImage = "ms-appx:///Assets/Icons/loomisexpress-icon.png";
            this.providerColorBackground = "#FF005D9B";
            this.providerColorForeground = "#FFFF0000";        
        }

        /// <summary>
        /// Update does not call this, because it builds its own request URL from the same pattern.
        /// </summary>
        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://loomisexpress.com/loomship/en/Track/TrackStatus?wbs=" + numSeguimiento ;
        }

        /// <summary>
        /// Error codes are 0 while running, -1 on any exception in the try, and -2 without network.
        /// isUpdating is cleared at the end of every path.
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

                    var datosNetwork = new HttpClientHandler();
                    datosNetwork.AutomaticDecompression = System.Net.DecompressionMethods.GZip;

                    var client = new HttpClient(datosNetwork);
                    client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "loomisexpress.com");
                    client.DefaultRequestHeaders.Add("Connection", "keep-alive");
                    client.DefaultRequestHeaders.Add("Referer", "https://loomisexpress.com/loomship/en/Home/Home");

                    var response = await client.GetAsync("https://loomisexpress.com/loomship/en/Track/TrackStatus?wbs="+numSeguimiento);
                    var content = response.Content;
                    string respuesta = null;

                    using (Stream receiveStream = await content.ReadAsStreamAsync())
                    using (StreamReader reader = new StreamReader(receiveStream))
                    {
                        respuesta = await reader.ReadToEndAsync();
                    }
                    if (!string.IsNullOrEmpty(respuesta))
                    {
                        this.errorString = respuesta;

                        var _estados = new List<ClaseEstado>();
                        // Parsing starts one character past the first "START". A missing marker
                        // gives index 0, so the whole page is scanned.
                        string stringConsulta = respuesta.Substring(respuesta.IndexOf("START") + 1);
                        int index = stringConsulta.IndexOf("row tracking-detail");

                        while (index != -1)
                        {
                            // The cursor lands on the class text inside the row's own opening div,
                            // so the next "<div" found is the row's first child, the date.
                            stringConsulta = stringConsulta.Substring(index);
                            DateTime fechaActualizacion = new DateTime();
                            string descripcion = "";
                            string lugar = "";

                            /*FECHA*/
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            var fechaString = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();
                            // The date is parsed with French culture, which reads numeric dates
                            // day first. An empty cell keeps the default DateTime.
                            if (!string.IsNullOrEmpty(fechaString))
                                fechaActualizacion = DateTimeOffset.Parse(fechaString, new CultureInfo("fr")).DateTime;

                            /*DESCRIPCIÓN*/
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            descripcion = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();

                            // ToLower makes the match case-insensitive. This row sets
                            // timeEstimated and adds no status, and its remaining divs are skipped
                            // by the next search for the row marker.
                            if (descripcion.ToLower().Contains("estimated delivery"))
                            {
                                this.timeEstimated = fechaActualizacion;
                            }
                            else
                            {
                                /*LUGAR*/
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                // "&nbsp;" becomes a space here, so words in the place name stay
                                // apart for the coordinate lookup.
                                lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim().Replace("&nbsp;", " ");

                                // The lookup is awaited inside the loop, so each row waits for its
                                // place to be resolved before the next row is parsed.
                                var newEstado = new ClaseEstado(descripcion, fechaActualizacion, await GetCoordinatesFromLugar(fechaActualizacion, lugar));
                                newEstado.AddCaracteristics(this.nombreProv, this.pathImage,
                                    this.providerColorBackground, this.providerColorForeground, numSeguimiento);
                                _estados.Add(newEstado);
                            }

                            // The loop ends only when no further row marker remains after the
                            // cursor.
                            index = stringConsulta.IndexOf("row tracking-detail");                         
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

        /// <summary>
        /// Calls the base overload with its flag fixed to false.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(false);
        }
    }
}
