/*
 * Retrieves shipment events from a carrier's portal search endpoint and converts them into
 * ClaseEstado entries. Update first loads the portal page for the app culture. It then adds JSON
 * Accept and Referer headers to the same client and requests the search result for numSeguimiento,
 * reading only the first shipment found. The estimated delivery timestamp sets timeEstimated, and
 * each event detail becomes a dated, geocoded state passed to CheckEstados. The nested classes at
 * the end mirror that JSON response.
 */
using Newtonsoft.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDBSchenkerPL : ClaseDeliverParser
    {
        public ClaseDeliverDBSchenkerPL()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDBSchenkerPL(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            string culture = App.currentCulture;
            // The link embeds App.currentCulture as a path segment. ChangeDataURL repeats this, so
            // a culture change takes effect on the next Update.
            urlToNavigate = "https://eschenker.dbschenker.com/nges-portal/public/" + culture + "/#!/tracking/schenker-search?refNumber=" + numSeguimiento;



            nombreProv = "DB Schenker Polska";

            pathImage = "ms-appx:///Assets/Icons/dbschenker-icon.png";
            providerColorBackground = "#FFFF0000";
            providerColorForeground = "#FF000000";
        }

        public override void ChangeDataURL()
        {
            string culture = App.currentCulture;
            urlToNavigate = "https://eschenker.dbschenker.com/nges-portal/public/" + culture + "/#!/tracking/schenker-search?refNumber=" + numSeguimiento;
        }

        public async override Task Update(bool manualUpdate = false)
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
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "eschenker.dbschenker.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    client.DefaultRequestHeaders.Add("Cookie", "trackingId=5b4f9446-ef10-443c-8b2e-b2c53bc88f3e");
                    client.DefaultRequestHeaders.Add("Cookie", "language_region=" + culture);

                    // The body of this first response is never read. It is sent before the JSON
                    // search, with the same client and the cookies set above.
                    HttpResponseMessage response = await client.GetAsync("https://eschenker.dbschenker.com/nges-portal/public/" + culture + "/");

                    // These headers are added only after the first request, so the page request
                    // goes without them and the search request carries them.
                    client.DefaultRequestHeaders.Add("Accept", "application/json");
                    client.DefaultRequestHeaders.Add("Referer", "https://eschenker.dbschenker.com/nges-portal/public/" + culture + "/");

                    HttpResponseMessage response2 = await client.GetAsync("https://eschenker.dbschenker.com/nges-portal/public/" + culture + "/resources/tracking/search/schenker?searchText=" + numSeguimiento);
                    
                    HttpContent content2 = response2.Content;

                    string content22ok = null;
                    // The body is read directly from the stream instead of through GetContent.
                    Stream streamContent22 = await content2.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(streamContent22))
                    {
                        content22ok = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(content22ok))
                    {
                        errorString = content22ok;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        PackageDBSchenkerPL package = JsonConvert.DeserializeObject<PackageDBSchenkerPL>(content22ok);
                        if (package != null)
                        {
                            // Indexing [0] throws when no shipment is found or the list is null,
                            // which ends the update with error -1.
                            if (package.foundShipmentOverviewItems[0].estimatedTimeOfDelivery != null)
                            {
                                // timeEstimated changes only when the response includes an
                                // estimate.
                                timeEstimated = Converters.GetDateTimeFromTimeStamp(package.foundShipmentOverviewItems[0].estimatedTimeOfDelivery.timestamp, false);
                            }

                            foreach (var pack in package.foundShipmentOverviewItems[0].shipmentInformation.details.eventDetailsItems)
                            {
                                // Event timestamps go through the same converter and flag as the
                                // delivery estimate.
                                DateTime fechaDateTime = Converters.GetDateTimeFromTimeStamp(pack.eventDate.timestamp, false);

                                // The place passed to geocoding is "location, country", or the
                                // location alone when country is empty.
                                ClaseEstado estado = new ClaseEstado(pack.description, fechaDateTime, await GetCoordinatesFromLugar(fechaDateTime, pack.location + (!String.IsNullOrEmpty(pack.country) ? ", " + pack.country : "")));
                                estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(estado);
                            }
                        }

                        // If deserialization yields null, an empty list is still passed on.
                        CheckEstados(_estados, manualUpdate);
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
            List<string> estados = new List<string> { "dostarczono" };
            return IsDelivered(estados);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the last stored state, or null when none is stored. Events are added in
            // response order without sorting.
            return (estados.Count > 0) ? estados.Last() : null;
        }

        /// <summary>
        /// Parameterless overload that forwards false to the base method.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(false);
        }
    }

    // json
    public class PackageDBSchenkerPL
    {
        /// <summary>
        /// Update reads only the first item of this list.
        /// </summary>
        public List<DBSchenkerFoundShipmentOverviewItems> foundShipmentOverviewItems { get; set; }
    }
    public class DBSchenkerFoundShipmentOverviewItems
    {
        public DBSchenkerEstimatedTimeOfDelivery estimatedTimeOfDelivery { get; set; }
        public DBSchenkerShipmentInformation shipmentInformation { get; set; }
    }
    public class DBSchenkerEstimatedTimeOfDelivery
    {
        /// <summary>
        /// A numeric timestamp handed to Converters.GetDateTimeFromTimeStamp.
        /// </summary>
        public long timestamp { get; set; }
    }
    public class DBSchenkerShipmentInformation
    {
        public DBSchenkerDetails details { get; set; }
    }
    public class DBSchenkerDetails
    {
        public List<DBSchenkerEventDetailsItems> eventDetailsItems { get; set; }
    }
    public class DBSchenkerEventDetailsItems
    {
        public string description { get; set; }
        public DBSchenkerEventDate eventDate { get; set; }
        public string location { get; set; }
        public string country { get; set; }
    }
    public class DBSchenkerEventDate
    {
        public long timestamp { get; set; }
    }
}
