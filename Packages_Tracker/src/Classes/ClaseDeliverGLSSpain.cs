/*
 * Tracks a GLS Spain shipment by downloading the carrier's mobile tracking page for a tracking
 * number and postal code, then cutting values out of the HTML with string searches. Update checks
 * the network, resets the status flags and rebuilds the URL before fetching the page. It then
 * reads an estimated delivery date and walks the "tracking-estado" blocks, plus a final
 * "tracking-entrega" block, to build one ClaseEstado per row, and passes the list to CheckEstados.
 * The error field ends as -1 after any exception and as -2 when no network is available.
 * IsEntregado and GetClaseEstadoActual work on the stored estados list, and the last entry is
 * taken as current.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Http;
using System.IO;
using Newtonsoft.Json;
using System.Globalization;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Packages_Tracker;

namespace Classes
{
    /// <summary>
    /// Parser for one GLS Spain shipment; unlike the other parsers here, it also needs the
    /// recipient's postal code, which goes into both the page URL and the request.
    /// </summary>
    [DataContract]
    public class ClaseDeliverGLSSpain : ClaseDeliverParser
    {
        #region startClasses

        /// <summary>
        /// Parameterless constructor; the first of the six base flags is true here, while the other
        /// carriers in this document pass all six as false.
        /// </summary>
        public ClaseDeliverGLSSpain() : base(true, false, false, false, false, false)
        {
            Initialize();
        }

        /// <summary>
        /// The extra "codPostal" argument is handed to the base together with the postal code
        /// itself.
        /// </summary>
        public ClaseDeliverGLSSpain(String nombre, String numSeguimiento, String codPostal) :
            base(nombre, numSeguimiento, codPostal, "codPostal")
        {
            Initialize();
        }

        //Completar datos adicionales
        private void Initialize()
        {
            // The URL has the form .../e/{tracking}/{postal}/ES; a null tracking number or postal
            // code concatenates as an empty segment.
            urlToNavigate = "https://m.gls-spain.es/e/" + numSeguimiento + "/" + codPostal + "/ES";
            nombreProv = "GLS Spain";
            pathImage = "ms-appx:///Assets/Icons/gls-icon.png";
            providerColorBackground = "#FF1520AB";
            providerColorForeground = "#FFF8B514";
        }

        /// <summary>
        /// Rebuilds the same URL as Initialize, so it must run again after numSeguimiento or
        /// codPostal change; Update calls it before each request.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://m.gls-spain.es/e/" + numSeguimiento + "/" + codPostal + "/ES";
        }

        #endregion

        public override async Task Update(Boolean manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // The flags are reset before the request so that an earlier failure code does
                    // not survive a successful run.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();
                    // Takes the first two letters of the app culture, e.g. "es-ES" gives "es"; a
                    // culture string shorter than two characters throws and is reported as error
                    // -1.
                    String culture = App.currentCulture.Substring(0, 2);

                    //Conectar a GLS
                    var httpClient = new HttpClient(new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    })
                    {
                        // The cookie requests the Spanish page; the text markers searched below,
                        // such as "Entrega estimada", and the delivery keywords are Spanish.
                        DefaultRequestHeaders = 
                        {
                            { "Accept-Encoding", "gzip" },
                            { "User-Agent", App.agent },
                            { "Host", "m.gls-spain.es" },
                            { "Cookie", "culture=es" },
                            { "Connection", "Keep-Alive" }
                        }
                    };
                    var response = await httpClient.GetAsync(
                        "https://m.gls-spain.es/e/" + numSeguimiento + "/" + codPostal + "/ES");
                    var contenido = response.Content;

                    String result = null;
                    var responseStream = await contenido.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(responseStream))
                    {
                        result = await reader.ReadToEndAsync();
                    }

                    // An empty body skips parsing entirely, so the existing states are kept and
                    // error stays 0.
                    if (!String.IsNullOrEmpty(result))
                    {
                        // The raw page is kept in errorString; if a later step throws, the
                        // exception text is put in front of it.
                        this.errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        //Delivery
                        if (result.Contains("Entrega estimada"))
                        {
                            //ex. 26/05/2020 
                            try
                            {
                                // The slice runs from the marker to the next "</strong>", and only
                                // the part from its last space on is kept, e.g. "...: 26/05/2020"
                                // leaves " 26/05/2020". A missing "</strong>" or a slice without
                                // spaces makes Substring throw, which the empty catch swallows,
                                // leaving timeEstimated unchanged.
                                String days = result.Substring(result.IndexOf("Entrega estimada"));
                                days = days.Substring(0, days.IndexOf("</strong>"));
                                days = days.Substring(days.LastIndexOf(" "));
                                if (!String.IsNullOrEmpty(days))
                                {
                                    // The Spanish culture reads the day first, so 26/05/2020 is 26
                                    // May 2020.
                                    DateTime date = DateTimeOffset.Parse(days, new CultureInfo("es")).DateTime;
                                    timeEstimated = date;
                                }
                            }
                            catch { }
                        }

                        //Estados
                        String stringConsulta = result.Substring(result.IndexOf("div-tracking") + 1);
                        // If "div-tracking" is absent, IndexOf returns -1 and the +1 makes the
                        // search start at 0, so the whole page is scanned.
                        int index = stringConsulta.IndexOf("tracking-estado");
                        // Each pass cuts stringConsulta forward past the row it read, so the next
                        // search starts after that row; the loop ends when neither marker is
                        // found.
                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);
                            DateTime fecha = new DateTime();
                            String fechaString = "";

                            // The first cell after the marker holds the date; these two cuts leave
                            // stringConsulta starting right after that cell's opening tag.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            //Obtenemos fecha
                            fechaString = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            // The date cell has no year, so every space becomes "/" + current year
                            // + " ": "26/05 14:30" becomes "26/05/{current year} 14:30". An empty
                            // cell leaves fecha at default(DateTime).
                            if (!String.IsNullOrEmpty(fechaString))
                            {
                                fecha = DateTimeOffset.Parse(fechaString.Replace(
                                        " ", "/" + DateTime.Now.Year.ToString() + " "), new CultureInfo("es")).DateTime;
                            }

                            // Moves on to the second cell of the row, which holds the state text.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            ClaseEstado estado = new ClaseEstado(DecodeFromUnicode(
                                stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim()), fecha);

                            // Every state is stamped with the provider's name, icon, colours and
                            // tracking number.
                            estado.AddCaracteristics(
                                nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                            _estados.Add(estado);

                            //Siguiente estado
                            index = stringConsulta.IndexOf("tracking-estado");
                            // The "tracking-entrega" block is used only once no further
                            // "tracking-estado" remains, so it becomes the last state in the list.
                            int indexAlt = stringConsulta.IndexOf("tracking-entrega");
                            if (index == -1 && indexAlt != -1)
                            {
                                index = indexAlt;
                            }
                        }

                        //Comprobar si hay nuevos estados
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text goes first, followed by whatever page text was stored
                    // before the failure.
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
            {
                this.error = -2;
            }
            // Runs on every path, including no network and exceptions.
            isUpdating = false;
        }




        /// <summary>
        /// The second list holds "no ha sido entregado", a phrase that itself contains "entregado".
        /// </summary>
        public override Boolean IsEntregado()
        {
            return IsDelivered(new List<String> { "entregado" }, new List<String> { "no ha sido entregado" });
        }

        /// <summary>
        /// Returns null when there are no states; otherwise it returns the state parsed last.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0) return null;

            return estados.Last();
        }
    }
}
