/*
 * Tracks one shipment by posting its number to the postal service's shipment search form and
 * scraping the results table. Update first checks the network and leaves early with error -2 when
 * none is reported. Otherwise it requests the page and keeps the raw HTML in errorString. It then
 * reads date, description and place cells from each row, geocoding every place with
 * GetCoordinatesFromLugar before adding the status. The list goes to CheckEstados. IsEntregado
 * matches English or Lithuanian delivery words, and GetClaseEstadoActual and GetLocations read
 * what was stored.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    //https://www.post.lt/index.php/en/shipments-search
    //POST
    //search=1&parcels=RB247765066LT

    [System.Runtime.Serialization.DataContract]
    public class ClaseDeliverLietuvosPastas : ClaseDeliverParser
    {

        public ClaseDeliverLietuvosPastas() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverLietuvosPastas(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        /// <summary>
        /// Every status that Update creates copies these display fields through AddCaracteristics.
        /// </summary>
        private void Initialize()
        {
            this.urlToNavigate = "https://www.post.lt/index.php/en/shipments-search";
            this.nombreProv = "Lietuvos Paštas";
            this.pathImage = "ms-appx:///Assets/Icons/lietuvospastas-icon.png";
            this.providerColorBackground = "#FFFFDD00";
            this.providerColorForeground = "#FF000000";
        }

        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://www.post.lt/index.php/en/shipments-search";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // With no network, error becomes -2 and the method returns before any request is sent.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2; //needsReadNetwork
                this.isUpdating = false;
                return;
            }
            try
            {
                this.error = 0;
                this.isUpdating = true;
                this.isUpdated = false;
                this.ChangeDataURL();

                var datosNetwork = new HttpClientHandler();
                // Only gzip is decompressed, which matches the single encoding named in
                // Accept-Encoding.
                datosNetwork.AutomaticDecompression = System.Net.DecompressionMethods.GZip;

                var client = new HttpClient(datosNetwork);
                client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.7");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                client.DefaultRequestHeaders.Add("Referer", "https://www.post.lt/index.php/en/shipments-search");
                client.DefaultRequestHeaders.Add("Origin", "https://www.post.lt");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "document");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "navigate");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");

                // FormUrlEncodedContent percent-encodes both fields in this order, so a number
                // AB123 is sent as "parcels=AB123&search=1".
                FormUrlEncodedContent httpContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("parcels", numSeguimiento),
                        new KeyValuePair<string, string>("search", "1")
                    });
                var response = await client.PostAsync("https://www.post.lt/index.php/en/shipments-search", httpContent);

                // An empty body is turned into an exception, so the run ends with error -1; the
                // other scrapers in this form would leave error at 0 in that case.
                var respuesta = await GetContent(response, false, "UTF-8", false);
                if (string.IsNullOrEmpty(respuesta))
                    throw new Exception();
                // The raw page is kept here, and if parsing later throws, the catch puts the
                // exception text above it.
                this.errorString = respuesta;

                var _estados = new List<ClaseEstado>();
                // Parsing starts one character past the first "table-shipment". A missing marker
                // gives index 0, so the whole page is scanned.
                string stringConsulta = respuesta.Substring(respuesta.IndexOf("table-shipment") + 1);
                // Rows are found from "<tbody", and each first cell read is the first "<td" after
                // it.
                int index = stringConsulta.IndexOf("<tbody");

                while (index != -1)
                {
                    stringConsulta = stringConsulta.Substring(index);
                    DateTime fechaActualizacion = new DateTime();
                    string descripcion = "";
                    string lugar = "";

                    /*FECHA*/
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    // There is no empty check here, so a blank or unparseable date cell throws,
                    // ending the run with error -1. The value is parsed with Lithuanian culture.
                    fechaActualizacion = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("lt")).DateTime;

                    /*DESCRIPCIÓN*/
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    // The "<p>" wrappers are stripped before the text goes through EncodeHTML.
                    descripcion = this.EncodeHTML(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("<p>", "").Replace("</p>", "").Trim());

                    /*LUGAR*/
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                    // The coordinate lookup is awaited inside the loop, so each row waits for its
                    // place to be resolved before the next row is parsed.
                    var newEstado = new ClaseEstado(descripcion, fechaActualizacion, await GetCoordinatesFromLugar(fechaActualizacion, lugar));
                    newEstado.AddCaracteristics(this.nombreProv, this.pathImage,
                        this.providerColorBackground, this.providerColorForeground, numSeguimiento);
                    _estados.Add(newEstado);

                    // The loop stops when "</table" comes before the next "<tr". It also stops
                    // when "</table" is absent, because -1 is below any found index.
                    index = stringConsulta.IndexOf("<tr");
                    if (stringConsulta.IndexOf("</table") < index)
                        break;
                }
                this.CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                // The newest exception text goes in front of the raw page saved earlier.
                this.errorString = $"ex:{ex}{Environment.NewLine}{this.errorString}";
                this.error = -1;
            }
            this.isUpdating = false;
        }

        /// <summary>
        /// Miramos si el la palabra de entregado está en el último estado
        /// </summary>
        /// <returns></returns>
        public override bool IsEntregado()
        {
            // A status counts as delivered with either the English word or the Lithuanian one.
            return IsDelivered(new List<string> { "delivered", "pristatyta" });
        }

        /// <summary>
        /// Miramos cual es el estado al que se tiene que mirar. Suele ser el primero. 
        /// </summary>
        /// <returns></returns>
        public override ClaseEstado GetClaseEstadoActual()
        {
            // This takes the last stored entry, unlike the providers here that take the first. It
            // returns null when estados is null (through ?.) or empty (through LastOrDefault).
            return estados?.LastOrDefault();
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
