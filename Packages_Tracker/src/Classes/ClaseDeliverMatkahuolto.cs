/*
 * Queries the Matkahuolto JSON tracking service for the parcel and turns each tracking event into
 * a ClaseEstado; CheckEstados then receives them as one list. The event's date and time strings
 * are joined and parsed with Finnish culture. Coordinates come straight from the event when it has
 * a non-zero longitude, and from GetCoordinatesFromLugar on the place name otherwise. Error codes
 * are 0 at the start, -1 after an exception and -2 without network. Delivery is detected by two
 * status markers, and the first entry of estados is taken as current.
 */
using Newtonsoft.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Net.Http;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverMatkahuolto : ClaseDeliverParser
    {
        public ClaseDeliverMatkahuolto() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverMatkahuolto(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.matkahuolto.fi/seuranta/tilanne/?package_code=" + numSeguimiento;
            nombreProv = "Matkahuolto";
            pathImage = "ms-appx:///Assets/Icons/matkahuolto-icon.png";
            providerColorBackground = "#FF007AC1";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.matkahuolto.fi/seuranta/tilanne/?package_code=" + numSeguimiento;
        }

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
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip
                    };

                    var httpClient = new HttpClient(handler);
                    httpClient.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    httpClient.DefaultRequestHeaders.Add("Referer", "https://www.matkahuolto.fi/");
                    httpClient.DefaultRequestHeaders.Add("Origin", "https://www.matkahuolto.fi");
                    httpClient.DefaultRequestHeaders.Add("Host", "wwwservice.matkahuolto.fi");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    var response = await httpClient.GetAsync(@"https://wwwservice.matkahuolto.fi/search/trackingInfo?language=fi&parcelNumber=" + numSeguimiento);
                    // An empty body skips parsing, leaving error at 0 and estados unchanged.
                    var webResponse = await GetContent(response);
                    if (!string.IsNullOrEmpty(webResponse))
                    {
                        // The raw JSON is kept so an exception report includes the response that
                        // caused it.
                        errorString = webResponse;
                        var _estados = new List<ClaseEstado>();

                        PackageMatkahuolto package = JsonConvert.DeserializeObject<PackageMatkahuolto>(webResponse);
                        // A null package passes an empty list to CheckEstados; a package whose
                        // trackingEvents is null makes the foreach throw, giving error -1.
                        if (package != null)
                        {
                            foreach (MatkahuoltoTrackingEvents trackingEvent in package.trackingEvents)
                            {
                                var newTime = new DateTime();
                                // The date and time fields are joined with a single space before
                                // parsing; a combination the Finnish culture cannot read throws
                                // and ends the update with error -1.
                                var newDate = DateTimeOffset.Parse(trackingEvent.date + " " + trackingEvent.time, new CultureInfo("fi"));
                                newTime = newDate.DateTime;

                                var eventStatus = trackingEvent.description;
                                var eventTime = newTime;
                                // GetValueOrDefault turns a missing longitude into 0, so both null
                                // and an exact 0 fall back to geocoding the place. Otherwise
                                // latitude and longitude are used as given, and a missing latitude
                                // becomes 0.
                                var _estado = new ClaseEstado(eventStatus, eventTime,
                                    trackingEvent.longitude.GetValueOrDefault() == 0 ? await GetCoordinatesFromLugar(newTime, trackingEvent.place) : new ClaseLocation(trackingEvent.place, newTime, trackingEvent.latitude.GetValueOrDefault(), trackingEvent.longitude.GetValueOrDefault()));
                                _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(_estado);
                            }
                        }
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
            var possibleValues = new List<string>();
            // Both markers go to IsDelivered; either one counts.
            possibleValues.Add("toimitetaan");
            possibleValues.Add("toimitettu");
            return IsDelivered(possibleValues);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;
            // The first entry of estados is treated as current; the method returns null when it is
            // empty.
            return estados.First();
        }
    }

    public class PackageMatkahuolto
    {
        /// <summary>
        /// This is the shape of the JSON body: a single trackingEvents array.
        /// </summary>
        public List<MatkahuoltoTrackingEvents> trackingEvents { get; set; }
    }
    /// <summary>
    /// Latitude and longitude are nullable, so values absent from the JSON deserialize as null
    /// rather than 0.
    /// </summary>
    public class MatkahuoltoTrackingEvents
    {
        public string time { get; set; }
        public string description { get; set; }
        public string date { get; set; }
        public string place { get; set; }
        public double? latitude { get; set; }
        public double? longitude { get; set; }
    }
}
