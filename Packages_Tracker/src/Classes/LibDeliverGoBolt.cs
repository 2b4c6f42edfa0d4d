/*
 * Tracks a GoBolt shipment through a JSON search API instead of page scraping. Update requests the
 * label search for the tracking number and treats an empty body, or a package without transit
 * steps, as an error by throwing into its own catch. Otherwise it sets timeEstimated from
 * estimated_delivery_date and turns each transit step into a state with a geocoded location before
 * calling CheckEstados. PackageGoBolt and GoBoltTransitSteps are the shapes the JSON is
 * deserialized into. The current state is the first entry.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using System.Globalization;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Web;
using System.Collections.Generic;
using System.Linq;
using Packages_Tracker;

namespace Classes
{
    /// <summary>
    /// Parser for one GoBolt shipment, identified by its tracking number.
    /// </summary>
    [DataContract]
    public class ClaseDeliverGoBolt : ClaseDeliverParser
    {
        #region startClasses

        /// <summary>
        /// Parameterless constructor; all six base flags are false.
        /// </summary>
        public ClaseDeliverGoBolt() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverGoBolt(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        //Completar datos adicionales
        private void Initialize()
        {
            // The navigation URL is the public tracking page, while the data itself comes from a
            // separate API host below.
            urlToNavigate = "https://galileo.gobolt.com/tracking/" + numSeguimiento;
            nombreProv = "GoBolt";
            pathImage = "ms-appx:///Assets/Icons/gobolt-icon.png";
            providerColorBackground = "#FF07282B";
            providerColorForeground = "#FFF9BC54";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://galileo.gobolt.com/tracking/" + numSeguimiento;
        }

        #endregion

        public override async Task Update(Boolean manualUpdate = false)
        {
            // Uses the same codes as the other parsers: -2 without network and -1 on exception.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
            }
            else
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    //Conectar a Gobolt
                    var httpClient = new HttpClient(new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    })
                    {
                        DefaultRequestHeaders = {
                            { "Accept", "application/json" },
                            { "Accept-Encoding", "gzip" },
                            { "User-Agent", App.agent },
                            { "Connection", "Keep-Alive" },
							{ "Referer", "https://galileo.gobolt.com/" },
							{ "Origin", "https://galileo.gobolt.com" },
							{ "Authorization", "Bearer" },
							{ "Sec-Fetch-Dest", "empty" },
							{ "Sec-Fetch-Mode", "cors" },
							{ "Sec-Fetch-Site", "cross-site" },
						}
                    };
                    // The search endpoint takes the tracking number as a query parameter, appended
                    // without encoding.
                    var response = await httpClient.GetAsync(
                        "https://api.secondcloset.com/logistics/api/v1/bolt_shipping_labels/search?tracking_number=" + numSeguimiento);

                    String result = await GetContent(response, false, "UTF-8");

                    // Unlike the scraping parsers, this one treats an empty body as a failure: the
                    // bare exception is caught below and sets error to -1.
                    if (String.IsNullOrEmpty(result))
                    {
                        throw new Exception();
                    }

                    errorString = result;
                    List<ClaseEstado> _estados = new List<ClaseEstado>();

                    PackageGoBolt package = JsonConvert.DeserializeObject<PackageGoBolt>(result);

                    // A missing package or an empty step list is also reported as -1, so
                    // CheckEstados is never called with an empty list here.
                    if (package == null || package.transit_steps == null || package.transit_steps.Count == 0)
                    {
                        throw new Exception();
                    }

                    // ETA
                    System.DateTimeOffset.TryParse(package.estimated_delivery_date, new CultureInfo("en"),
                                                   System.Globalization.DateTimeStyles.None, out DateTimeOffset eta);

                    // If TryParse fails, eta keeps its default value, and that value is still
                    // converted to local time and assigned.
                    timeEstimated = eta.LocalDateTime;

                    //States
                    foreach (var step in package.transit_steps)
                    {
                        // Step times are parsed with German culture, and .DateTime keeps the clock
                        // time as written and drops the offset, unlike the ETA, which is converted
                        // to local time.
                        DateTimeOffset dateTimeOffset =
                            DateTimeOffset.Parse(step.created_at, new CultureInfo("de"));
                        DateTime date = dateTimeOffset.DateTime;

                        // Each step's location text is geocoded, one step at a time.
                        ClaseEstado estado = new ClaseEstado(
                                estado: step.description,
                                fecha: date,
                                location: await GetCoordinatesFromLugar(date, step.location)
                        );

                        estado.AddCaracteristics(
                            nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                        _estados.Add(estado);
                    }

                    //Comprobar si hay nuevos estados
                    CheckEstados(_estados, manualUpdate);
                }
                catch (Exception ex)
                {
                    // The exception text goes first, followed by the stored response body.
                    errorString = $"ex: {ex}{Environment.NewLine}{errorString}";
                    error = -1;
                }
            }
            isUpdating = false;
        }

        public override Boolean IsEntregado()
        {
            return IsDelivered(new List<String> { "delivered" });
        }

        /// <summary>
        /// Returns null when estados is null or empty; otherwise it returns the first entry.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            return estados?.FirstOrDefault();
        }

        /// <summary>
        /// Parameterless overload that calls the base version with false.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(false);
        }
    }

    #region json classes
    /// <summary>
    /// Only these two JSON fields are mapped; Newtonsoft ignores the other fields in the response
    /// by default.
    /// </summary>
    public class PackageGoBolt
    {
        /// <summary>
        /// Must be non-empty for Update to produce states.
        /// </summary>
        public List<GoBoltTransitSteps> transit_steps { get; set; }
        /// <summary>
        /// Parsed with English culture into timeEstimated.
        /// </summary>
        public string estimated_delivery_date { get; set; }
    }

    /// <summary>
    /// Holds one entry per transit step in the response.
    /// </summary>
    public class GoBoltTransitSteps
    {
        public string description { get; set; }
        public string location { get; set; }
        /// <summary>
        /// Timestamp text, parsed with German culture in Update.
        /// </summary>
        public string created_at { get; set; }
    }
    #endregion
}
