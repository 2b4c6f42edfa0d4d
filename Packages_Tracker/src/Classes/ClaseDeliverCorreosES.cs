/*
 * Fetches a Correos shipment's event history from a JSON endpoint and turns each event into a
 * ClaseEstado for the shared tracking model. Update builds the request URL from numSeguimiento and
 * downloads the body through GetContent. It deserializes the body into PackageCorreosES and reads
 * only the first element. It fills timeEstimated, auxBool and a fresh event list, then hands that
 * list to CheckEstados. The error, errorString, isUpdating and isUpdated fields report how the run
 * ended. IsEntregado and GetClaseEstadoActual read the state left behind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverCorreosES : ClaseDeliverParser
    {
        /// <summary>
        /// Both constructors finish with Initialize, so the provider name, icon, colours and web
        /// URL are set however the object is created.
        /// </summary>
        public ClaseDeliverCorreosES() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverCorreosES(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // With a null numSeguimiento, string concatenation treats it as empty, so the URL ends
            // right after the equals sign.
            urlToNavigate = "https://www.correos.es/es/es/herramientas/localizador/envios/detalle?tracking-number=" + numSeguimiento;
            nombreProv = "Correos";
            pathImage = "ms-appx:///Assets/Icons/correoses-icon.png";
            providerColorBackground = "#FFF0DE00";
            providerColorForeground = "#FF023F76";
        }

        public override void ChangeDataURL()
        {
            // Rebuilds the same URL as Initialize from the current numSeguimiento, so it must run
            // after the tracking number changes.
            urlToNavigate = "https://www.correos.es/es/es/herramientas/localizador/envios/detalle?tracking-number=" + numSeguimiento;
        }

        public async override System.Threading.Tasks.Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Resets the status flags before any network work; error stays 0 only if no
                    // exception reaches the catch below.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    string URL = "https://localizador.correos.es/canonico/eventos_envio_servicio/" + numSeguimiento + "?codAplicacion=60&codCanal=3&codIdioma=ES&indUltEvento=N";

                    var httpClientHandler = new HttpClientHandler
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip
                    };

                    var httpClient = new HttpClient(httpClientHandler)
                    {
                        DefaultRequestHeaders =
                        {
                            { "Accept-Encoding", "gzip" },
                            { "User-Agent", "Dalvik/2.1.0 (Linux; U; Android)" },
                            { "Host", "localizador.correos.es" },
                            { "Connection", "Keep-Alive" }
                        }
                    };

                    //We call the API
                    var response = await httpClient.GetAsync(URL);

                    // If the response has no Content-Type header, this line throws, and the run
                    // ends in the catch with error -1.
                    var responseString = await GetContent(response, response.Content.Headers.ContentType.CharSet != null, response.Content.Headers.ContentType.CharSet, false);

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        // Stores the raw body before parsing, so a later exception message is
                        // prepended to the payload that caused it.
                        errorString = responseString;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // The delivered flag is cleared on each update and rebuilt only from the
                        // events parsed in this run.
                        auxBool = false;

                        //Deserialize Clase
                        List<PackageCorreosES> jsonObject = Newtonsoft.Json.JsonConvert.DeserializeObject<List<PackageCorreosES>>(responseString);

                        if (jsonObject != null) //There are some candidates?
                        {
                            if (jsonObject.Count > 0) //Is there any candidate?
                            {
                                if (!string.IsNullOrEmpty(jsonObject.First().fec_calculada))
                                {
                                    // Only the calendar date is kept; any time or offset in
                                    // fec_calculada is dropped.
                                    DateTimeOffset horLocalDateOffsetAux = DateTimeOffset.Parse(jsonObject.First().fec_calculada, new CultureInfo("es"));
                                    timeEstimated = horLocalDateOffsetAux.Date;
                                }

                                // A null eventos list throws here and is reported as error -1.
                                foreach (var estado in jsonObject.First().eventos)
                                {
                                    DateTime fechaEvent;
                                    fechaEvent = new DateTime();

                                    // Parsing happens before the empty-text check below, so a
                                    // malformed date throws even for an event that would be
                                    // skipped.
                                    DateTimeOffset horLocalDateOffsetAux2 = DateTimeOffset.Parse(estado.fecEvento, new CultureInfo("es"));
                                    fechaEvent = horLocalDateOffsetAux2.DateTime;

                                    DateTimeOffset horLocalDateOffsetAux3 = DateTimeOffset.Parse(estado.horEvento, new CultureInfo("es"));
                                    // A time of exactly hour 0 and minute 0 becomes minute 1, so
                                    // "00:00:30" yields 00:01:30 and "14:05:00" stays 14:05:00.
                                    TimeSpan ts = new TimeSpan(horLocalDateOffsetAux3.Hour, (horLocalDateOffsetAux3.Hour == 0 && horLocalDateOffsetAux3.Minute == 0) ? (1) : (horLocalDateOffsetAux3.Minute), horLocalDateOffsetAux3.Second);
                                    // Joins the date taken from fecEvento with the time taken from
                                    // horEvento.
                                    fechaEvent = fechaEvent.Date + ts;

                                    if (!string.IsNullOrEmpty(estado.desTextoResumen) || !string.IsNullOrEmpty(estado.desTextoAmpliado))
                                    {
                                        if (!string.IsNullOrEmpty(estado.desTextoResumen))
                                        {
                                            // The flag is OR-ed, so any single event whose summary
                                            // is "entregado" in any letter case marks the package
                                            // delivered.
                                            auxBool = auxBool || (estado.desTextoResumen.ToString().ToLower() == "entregado");
                                        }

                                        if (estado.unidad == "NO_OFI")
                                        {
                                            // The unit value "NO_OFI" is blanked before it is
                                            // passed to GetCoordinatesFromLugar.
                                            estado.unidad = string.Empty;
                                        }

                                        //Add every single event to the _estados list
                                        var temporalClaseEstado = new ClaseEstado(estado.desTextoAmpliado, fechaEvent, await GetCoordinatesFromLugar(fechaEvent, estado.unidad));
                                        temporalClaseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                        _estados.Add(temporalClaseEstado);
                                    }
                                }
                            }
                        }

                        // Runs whenever the body was non-empty, even if no events were built.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + System.Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            // Cleared on every path, including the no-network branch and the catch.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Holds the result of the last update that got as far as parsing, and is false before
            // any update.
            return auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null for an empty list; otherwise the last entry is treated as the current
            // state.
            if (!(estados.Count > 0))
            {
                return null;
            }

            return estados.Last();
        }
    }

    /// <summary>
    /// Newtonsoft matches these property names to the JSON keys; Update reads only the first
    /// deserialized element.
    /// </summary>
    public class PackageCorreosES
    {
        public List<CorreosEventos> eventos { get; set; }
        public string fec_calculada { get; set; }
    }

    public class CorreosEventos
    {
        /// <summary>
        /// All fields stay as strings, and Update parses them with the Spanish culture.
        /// </summary>
        public string fecEvento { get; set; }
        public string horEvento { get; set; }
        public string desTextoAmpliado { get; set; }
        public string desTextoResumen { get; set; }
        public string unidad { get; set; }
    }
}
