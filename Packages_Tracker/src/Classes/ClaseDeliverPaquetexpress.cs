/*
 * Fetches a Paquetexpress shipment's tracking history from a REST endpoint whose reply wraps JSON
 * in a Resultado(...) call, rewrites that into plain JSON and turns each entry into a ClaseEstado.
 * Both constructors run Initialize to set the provider's display data. Update resets the status
 * flags, sends one GET, parses the reply and passes the collected states to CheckEstados. Failures
 * set error to -1 and put the exception text in front of errorString; no network sets -2;
 * isUpdating is cleared on every path. IsEntregado and GetClaseEstadoActual then read the stored
 * estados.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverPaquetexpress : ClaseDeliverParser
    {
        /// <summary>
        /// Both constructors end in Initialize, so the provider name, icon and colours are set
        /// whichever one builds the object.
        /// </summary>
        public ClaseDeliverPaquetexpress() : base(false, false, false, false, false, false) { Initialize(); }
        public ClaseDeliverPaquetexpress(String nombre, String numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

        void Initialize()
        {
            urlToNavigate = "https://www.paquetexpress.com.mx/rastreo-de-envios";
            nombreProv = "Paquetexpress";
            pathImage = "ms-appx:///Assets/Icons/paquetexpress-icon.png";
            providerColorBackground = "#FF004D99";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.paquetexpress.com.mx/rastreo-de-envios";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // The flags are reset before any network work; the catch below and the final
                    // isUpdating line are what move them on.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    // HttpRequest
                    HttpClient client = new HttpClient(new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    });
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "cc.paquetexpress.com.mx");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // DateTime.Now changes on each call, so the query name "_<timestamp>=" makes
                    // every request URL different.
                    long timestamp = Converters.GetTimeStampFromDateTime(DateTime.Now, true);

                    HttpResponseMessage response = await client.GetAsync("https://cc.paquetexpress.com.mx/ptxws/rest/api/v2/guia/historico/" + numSeguimiento + "/@1@2@3@4@5?_" + timestamp.ToString() + "=");
                    var content = response.Content;
                    String responseString = null;

                    Stream stream = await content.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }

                    if (!String.IsNullOrEmpty(responseString))
                    {
                        // The raw reply is kept in errorString so that, if parsing throws, the
                        // exception text is put in front of the body that caused it.
                        errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // The reply must end with exactly one ')' for this to work. Example:
                        // Resultado([{...}]) becomes {"Resultado":[{...}]), then drops its last
                        // character and gets '}', giving {"Resultado":[{...}]}.
                        responseString = responseString.Replace("Resultado(", "{\"Resultado\":");
                        responseString = responseString.Substring(0, responseString.Length - 1);
                        responseString += "}";

                        // Deserialize the JSON string into a package object
                        PackagePaquetexpress result = JsonConvert.DeserializeObject<PackagePaquetexpress>(responseString);
                        // If result is null no entries are added, but CheckEstados below still
                        // runs with the empty list.
                        if(result != null)
                        {
                            foreach (PaqueteexpressResultado paqueteexpressResultado in result.Resultado)
                            {
                                DateTime timeAux;
                                // The parse below removes the case-sensitive substrings "Del" and
                                // "De" from fecha and reads the rest with the Spanish culture.
                                // Only the date part is kept; the clock time comes from hora.
                                timeAux = new DateTime();
                                // Fecha
                                DateTimeOffset dateTimeOffsetAux = DateTimeOffset.Parse(paqueteexpressResultado.fecha.Replace("Del", "").Replace("De", ""), new System.Globalization.CultureInfo("es"));
                                timeAux = dateTimeOffsetAux.DateTime;

                                // Hora

                                DateTimeOffset hourOffsetAux = DateTimeOffset.Parse(paqueteexpressResultado.hora, new System.Globalization.CultureInfo("es"));
                                // Example: hora "00:00" gives 00:01:00 and "00:30" stays 00:30:00.
                                // Seconds are carried through unchanged.
                                TimeSpan hourAux = new TimeSpan(hourOffsetAux.Hour, (hourOffsetAux.Hour == 0 && hourOffsetAux.Minute == 0) ? 1 : hourOffsetAux.Minute, hourOffsetAux.Second); // Si son las 12:00am ponemos la fecha mas 1 minuto para q se ordene mejor luego

                                // Fecha+Hora
                                timeAux = timeAux.Date + hourAux;

                                // Estado
                                String estadoAux = paqueteexpressResultado.status;


                                // Create estado
                                ClaseEstado estado = new ClaseEstado(estadoAux, timeAux, await GetCoordinatesFromLugar(timeAux, paqueteexpressResultado.sucursal));
                                estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(estado);
                            }
                        }
                        // This runs whenever the body was non-empty, even when no entries were
                        // parsed.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                // -2 marks a missing network, kept apart from the -1 used for request or parse
                // failures.
                error = -2;
            }

            isUpdating = false;

        }

        public override bool IsEntregado()
        {
            // This is a substring match on the lowercased text, so any state containing
            // "entregado" or "entregada" anywhere counts. An empty list returns false.
            foreach (ClaseEstado estado in estados)
            {
                if ((!string.IsNullOrEmpty(estado.estado) && estado.estado.ToLower().Contains("entregado")) || (!string.IsNullOrEmpty(estado.estado) && estado.estado.ToLower().Contains("entregada")))
                {
                    return true;
                }
            }
            return false;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // This returns the last stored state, whereas the other providers here take the first.
            // It returns null when there are none.
            if(estados.Count > 0)
            {
                return estados.Last();
            }
            return null;
        }
        public List<ClaseLocation> GetLocations()
        {
            // This forwards to the base overload with false.
            return GetLocations(false);
        }
    }

    /// <summary>
    /// Json.NET fills this from the rewritten {"Resultado":[...]} object; a missing key leaves
    /// Resultado null, and the foreach then throws into the catch.
    /// </summary>
    public class PackagePaquetexpress
    {
        public List<PaqueteexpressResultado> Resultado { get; set; }
    }

    public class PaqueteexpressResultado
    {
        public string fecha { get; set; }
        public string hora { get; set; }
        public string sucursal { get; set; }
        public string status { get; set; }
    }
}
