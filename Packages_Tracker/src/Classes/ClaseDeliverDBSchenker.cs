/*
 * Fetches shipment events from a carrier's JSON tracking API in two steps and converts them into
 * ClaseEstado entries. Update first searches by numSeguimiento to obtain an stt identifier, then
 * requests the shipment record for that stt. It reads the estimated delivery date into
 * timeEstimated and turns each event into a dated, geocoded state. The list is sorted by date and
 * passed to CheckEstados, with error, isUpdating and errorString carrying the outcome. The small
 * classes at the end mirror the two JSON responses for Newtonsoft.Json.
 */
using Newtonsoft.Json;
using Packages_Tracker;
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
    public class ClaseDeliverDBSchenker : ClaseDeliverParser
    {
        public ClaseDeliverDBSchenker()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDBSchenker(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Only urlToNavigate depends on numSeguimiento; ChangeDataURL repeats the same assembly
        /// and runs at the start of each Update.
        /// </summary>
        private void Initialize()
        {
            pathImage = "ms-appx:///Assets/Icons/dbschenker-icon.png";
            providerColorBackground = "#FFFF0000";
            providerColorForeground = "#FF000000";

            string culture = App.currentCulture;
            urlToNavigate = "https://eschenker.dbschenker.com/app/tracking-public/?refNumber=" + numSeguimiento;

            nombreProv = "DB Schenker";
        }

        public override void ChangeDataURL()
        {
            string culture = App.currentCulture;
            urlToNavigate = "https://eschenker.dbschenker.com/app/tracking-public/?refNumber=" + numSeguimiento;
        }

        /// <summary>
        /// Uses the same error convention as the other updates: 0 when completed, -1 on any
        /// exception and -2 without network.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    var handler = new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    };

                    string culture = App.currentCulture;

                    var client = new HttpClient(handler);
                    client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "eschenker.dbschenker.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    client.DefaultRequestHeaders.Add("Cookie", "trackingId=trackingId=b81d17c9-0464-4ad6-ddd6-f03a5ff8c2b2");
                    // These are default headers on the single client, so both the search request
                    // and the shipment request carry the cookies and the language region taken
                    // from App.currentCulture.
                    client.DefaultRequestHeaders.Add("Cookie", "language_region=" + culture);

                    HttpResponseMessage response = await client.GetAsync("https://eschenker.dbschenker.com/nges-portal/api/public/tracking-public/shipments?query=" + numSeguimiento);

                    var content = await GetContent(response);
                    if (!string.IsNullOrEmpty(content))
                    {
                        PackageDBSchenkerResult package = JsonConvert.DeserializeObject<PackageDBSchenkerResult>(content);
                        // A search with no hits leaves the stored states unchanged and error at 0.
                        // A null result list throws here and ends with error -1.
                        if (package.result.Count > 0)
                        {
                            // Only the first search hit is followed; any further hits are ignored.
                            string stt = package.result.First().stt;

                            HttpResponseMessage response2 = await client.GetAsync("https://eschenker.dbschenker.com/nges-portal/api/public/tracking-public/shipments/land/" + stt); //json

                            var content3 = await GetContent(response2);
                            if (!string.IsNullOrEmpty(content3))
                            {
                                errorString = content3;
                                List<ClaseEstado> _estados = new List<ClaseEstado>();
                                PackageDBSchenker package2 = JsonConvert.DeserializeObject<PackageDBSchenker>(content3);
                                // A null record still reaches CheckEstados, but with an empty
                                // list.
                                if (package2 != null)
                                {
                                    if (package2.deliveryDate != null && !String.IsNullOrEmpty(package2.deliveryDate.estimated))
                                    {
                                        // Parsed with English culture rules; timeEstimated is only
                                        // overwritten when the response carries an estimate.
                                        DateTimeOffset timeEstimated = DateTimeOffset.Parse(package2.deliveryDate.estimated, new CultureInfo("en"));
                                        this.timeEstimated = timeEstimated.DateTime;
                                    }

                                    foreach (var pack in package2.events)
                                    {
                                        DateTime fechaDateTime = new DateTime();
                                        string lugar = string.Empty;
                                        fechaDateTime = DateTimeOffset.Parse(pack.date, new CultureInfo("en")).DateTime;
                                        if (pack.location != null)
                                        {
                                            // The place is "name, countryCode", or just the name
                                            // when no country code is given. An event without a
                                            // location is geocoded from an empty string.
                                            lugar = pack.location.name + (!String.IsNullOrEmpty(pack.location.countryCode) ? ", " + pack.location.countryCode : "");
                                        }

                                        // The geocoding call is awaited once per event, one after
                                        // another, before the next event is handled.
                                        ClaseEstado estado = new ClaseEstado(pack.comment, fechaDateTime, await GetCoordinatesFromLugar(fechaDateTime, lugar));
                                        estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                        _estados.Add(estado);
                                    }

                                    // Sorted oldest first, so the last entry is the most recent
                                    // event.
                                    _estados = _estados.OrderBy(d => d.fecha).ToList();

                                }
                                CheckEstados(_estados, manualUpdate);
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
           List<string> estados = new List<string> { "delivered", "dostarczono" };
           return IsDelivered(estados);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the last stored state, matching the oldest-first order built in Update, or
            // null when the list is empty.
            return (estados.Count > 0) ? estados.Last() : null;
        }
    }

    // json
    public class PackageDBSchenkerResult
    {
        public List<DBSchenkerResult> result { get; set; }
    }
    /// <summary>
    /// One search hit; its stt value becomes the last path segment of the second request.
    /// </summary>
    public class DBSchenkerResult
    {
        public string stt { get; set;}
    }

    //land
    public class PackageDBSchenker
    {
        /// <summary>
        /// Each entry becomes one ClaseEstado. A null list makes the foreach throw, which is caught
        /// as error -1.
        /// </summary>
        public List<DBSchenkerEvents> events { get; set; }
        public DBSchenkerDeliveryDate deliveryDate { get; set; }
    }
    public class DBSchenkerEvents
    {
        public string comment { get; set; }
        /// <summary>
        /// Kept as text and parsed with English culture rules in Update.
        /// </summary>
        public string date { get; set; }
        public DBSchenkerLocation location { get; set; }
    }
    public class DBSchenkerLocation
    {
        public string name { get; set; }
        public string countryCode { get; set; }
    }
    public class DBSchenkerDeliveryDate
	{
        public string estimated { get; set; }
    }
}
