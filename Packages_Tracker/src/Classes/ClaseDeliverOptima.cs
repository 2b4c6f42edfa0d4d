/*
 * Tracks Optima shipments by downloading the carrier's public tracking page with a GET request and
 * scraping its "Shipment Activity" table. Initialize sets the page URL, name, icon and colors, and
 * each state copies these through AddCaracteristics. Update reads each row's date, status and
 * observation from its font elements into ClaseEstado objects without coordinates, then passes the
 * list to CheckEstados. IsEntregado, GetClaseEstadoActual and GetLocations read the stored states.
 */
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
    public class ClaseDeliverOptima : ClaseDeliverParser
    {
        #region Constructoras

        public ClaseDeliverOptima() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverOptima(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        #endregion Constructoras

        #region Metodos

        private void Initialize()
        {
            this.urlToNavigate = "http://www.optima.e-courier.com/optima/home/Wizard_tracking.asp?Piece=" + this.numSeguimiento;
            this.nombreProv = "Optima";
            this.pathImage = "ms-appx:///Assets/Icons/optima-icon.png";
            this.providerColorBackground = "#FF5FB229";
            this.providerColorForeground = "#FF126FAD";
        }

        public override void ChangeDataURL()
        {
            // Builds the same URL as Initialize, rebuilt from the current numSeguimiento each time
            // Update runs.
            this.urlToNavigate = "http://www.optima.e-courier.com/optima/home/Wizard_tracking.asp?Piece=" + this.numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // error is reset to 0, then set to -1 on any exception or -2 without network.
                    // isUpdating is cleared on every path.
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    ChangeDataURL();
                    var handler = new HttpClientHandler { AutomaticDecompression = System.Net.DecompressionMethods.GZip };
                    // The collection initializer adds the gzip, User-Agent and Keep-Alive headers
                    // to DefaultRequestHeaders.
                    var client = new HttpClient(handler) { DefaultRequestHeaders = { { "Accept-Encoding", "gzip" }, { "User-Agent", Packages_Tracker.App.agent }, { "Connection", "Keep-Alive" } } };
                    var response = await client.GetAsync("http://www.optima.e-courier.com/optima/home/Wizard_tracking.asp?Piece=" + this.numSeguimiento);
                    HttpContent content = response.Content;
                    string parserString = null;
                    using (var streamReader = new System.IO.StreamReader(await content.ReadAsStreamAsync()))
                        parserString = await streamReader.ReadToEndAsync();
                    // An empty body skips parsing, so the stored states stay as they were and
                    // error stays at 0.
                    if (!string.IsNullOrEmpty(parserString))
                    {
                        this.errorString = parserString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // LastIndexOf picks the last "Shipment Activity" heading. If it is absent,
                        // -1 + 1 gives 0 and the search starts from the beginning of the page.
                        string stringConsulta = parserString.Substring(parserString.LastIndexOf("Shipment Activity") + 1);//PILLAMOS LA TABLA
                        // Starting one character past the first "</tr>" leaves its "/tr>" at the
                        // front. Because that text lacks the "<", the next IndexOf of "</tr>"
                        // finds the following row end.
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("</tr>") + 1);//SALTAMOS LA CABECERA

                        int contador = stringConsulta.IndexOf("</tr>");
                        while (contador != -1)//mientras sigan quedando estados
                        {
                            // Each pass reads three font cells after the current row boundary, in
                            // order: date, status name, observation. Each has "&nbsp;" removed and
                            // is trimmed.
                            stringConsulta = stringConsulta.Substring(contador);
                            DateTime fecha = new DateTime();
                            string observacion = "";
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<font"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // "&nbsp;" is removed before parsing with English culture; the offset
                            // is dropped by .DateTime, leaving the time as shown on the page.
                            fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</font>")).Replace("&nbsp;", "").Trim(), new CultureInfo("en")).DateTime;

                            // The +1 moves past the "<font" just used, so the next search finds
                            // the following cell.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<font") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            string nombreEstado = stringConsulta.Substring(0, stringConsulta.IndexOf("</font>")).Replace("&nbsp;", "").Trim();
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<font") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</font>")).Replace("&nbsp;", "").Trim();//Busqueda de los elementos por el contenido de la web

                            // Optima states are built without coordinates, and the observation
                            // text goes into its own field.
                            ClaseEstado _estado = new ClaseEstado(nombreEstado, fecha);
                            _estado.observacion = observacion;
                            _estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                            _estados.Add(_estado);//GENERACION DE LOS OBJETOS

                            // The loop stops when no "<tr" remains or when the next one lies
                            // beyond the first "</table>".
                            contador = stringConsulta.IndexOf("<tr");
                            int lastPos = stringConsulta.IndexOf("</table>");
                            if (contador > lastPos)
                            {
                                contador = -1;
                            }
                        }
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {

                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
                this.error = -2;
            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return (IsDelivered(new List<string>() { "delivered" }));
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (this.estados.Count > 0)
            {
                // Returns the first stored state, or null when there are none.
                return this.estados.First();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Passes false to the base GetLocations overload and returns its list unchanged.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(false);
        }
        #endregion Metodos
    }
}
