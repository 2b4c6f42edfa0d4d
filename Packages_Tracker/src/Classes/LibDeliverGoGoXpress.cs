/*
 * Tracks a GoGo Xpress shipment by calling a JSON tracking API with the tracking number in the
 * path. Update downloads the body, deserializes it into PackageGoGoXpress and walks
 * data.attributes.events, turning each event's status name, local time and remarks into a state,
 * then calls CheckEstados. The error field ends as -1 after any exception, including one from a
 * response whose data, attributes or events are missing, and as -2 without network. The current
 * state is the last entry.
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
    /// Parser for one GoGo Xpress shipment, identified by its tracking number.
    /// </summary>
    [DataContract]
    public class ClaseDeliverGoGoXpress : ClaseDeliverParser
    {
        #region startClasses

        /// <summary>
        /// Parameterless constructor; all six base flags are false.
        /// </summary>
        public ClaseDeliverGoGoXpress() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverGoGoXpress(String nombre, String numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        //Completar datos adicionales
        private void Initialize()
        {
            // The navigation URL is the fixed tracking page without the number; the lookup itself
            // goes through the API.
            urlToNavigate = "https://app.gogoxpress.com/track";
            nombreProv = "GoGo Xpress";
            pathImage = "ms-appx:///Assets/Icons/gogoxpress-icon.png";
            providerColorBackground = "#FF22A3DD";
            providerColorForeground = "#FFC11E44";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://app.gogoxpress.com/track";
        }

        #endregion

        public override async Task Update(Boolean manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    //Conectar a GoGo Xpress
                    var httpClient = new HttpClient(new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
                    })
                    {
                        // Referer and Origin name the web app, while Host names the API host the
                        // request actually goes to.
                        DefaultRequestHeaders =
                        {
                            { "Accept-Encoding", "gzip, deflate" },
                            { "User-Agent", App.agent },
                            { "Referer", "https://app.gogoxpress.com/track" },
                            { "Origin", "https://app.gogoxpress.com" },
                            { "Host", "api.gogoxpress.com" },
                            { "Connection", "Keep-Alive" }
                        }
                    };
                    // The number is appended to the path without encoding.
                    var response = await httpClient.GetAsync(
                        "https://api.gogoxpress.com/v1/track/" + numSeguimiento);
                    var contenido = response.Content;

                    String result = null;
                    var responseStream = await contenido.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(responseStream))
                    {
                        result = await reader.ReadToEndAsync();
                    }

                    // Empty content skips parsing and keeps the existing states.
                    if (!String.IsNullOrEmpty(result))
                    {
                        this.errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        //Parse json response
                        PackageGoGoXpress package = JsonConvert.DeserializeObject<PackageGoGoXpress>(result);
                        // Only the top object is null-checked; a null data, attributes or events
                        // throws and ends the update with -1.
                        if (package != null)
                        {
                            //Estados
                            foreach (GoGoXpressEvents events in package.data.attributes.events)
                            {
                                DateTime fecha = new DateTime();

                                //Fecha
                                DateTimeOffset dateTimeOffset =
                                    DateTimeOffset.Parse(events.created_at, new CultureInfo("en"));

                                // created_at is parsed with English culture and converted to the
                                // device's local time, e.g. 10:00 UTC is stored as 12:00 on a
                                // device at UTC+2.
                                fecha = dateTimeOffset.LocalDateTime;

                                //Estado
                                ClaseEstado estado = new ClaseEstado(events.status_name, fecha);
                                // status_name becomes the state text and remarks its observation.
                                estado.observacion = events.remarks;
                                estado.AddCaracteristics(
                                    nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                                // An empty event list, or a null package, still reaches
                                // CheckEstados as an empty list.
                                _estados.Add(estado);
                            }
                        }

                        //Comprobar si hay nuevos estados
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text goes first, followed by the stored response.
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
            {
                this.error = -2;
            }
            isUpdating = false;
        }

        /// <summary>
        /// Delivery is matched on the English keyword "delivered".
        /// </summary>
        public override Boolean IsEntregado()
        {
            return IsDelivered(new List<String> { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null when there are no states; otherwise it returns the one parsed last.
            if (estados.Count <= 0) return null;

            return estados.Last();
        }
    }

    #region json classes

    /// <summary>
    /// Root of the JSON answer; the data, attributes and events nesting follows the response.
    /// </summary>
    public class PackageGoGoXpress
    {
        public GoGoXpressData data { get; set; }
    }

    public class GoGoXpressData
    {
        public GoGoXpressAttributes attributes { get; set; }
    }

    public class GoGoXpressAttributes
    {
        public List<GoGoXpressEvents> events { get; set; }
    }

    /// <summary>
    /// One tracking event; all three fields are strings, and created_at is parsed later in Update.
    /// </summary>
    public class GoGoXpressEvents
    {
        public string status_name { get; set; }
        public string remarks { get; set; }
        public string created_at { get; set; }
    }
    #endregion
}
