/*
 * Fetches Meest tracking as JSON and turns every event into a ClaseEstado with a UTC timestamp and
 * a geocoded "city, country" location, then passes them to CheckEstados. When the response names
 * Correos Express as the last-mile carrier, it stores that parser's class name and the last-mile
 * number in AddNewParserProvider and AddNewParserNumSeg, linking the shipment to
 * ClaseDeliverCorreosExpress. Error codes are -1 for an empty body or any exception and -2 without
 * network. Delivery is checked with "delivered", and the last entry of estados is current.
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
    public class ClaseDeliverMeest : ClaseDeliverParser
    {
        public ClaseDeliverMeest() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverMeest(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://t.meest-group.com/int/" + numSeguimiento;
            nombreProv = "Meest";
            pathImage = "ms-appx:///Assets/Icons/meestexpressukr-icon.png";
            providerColorBackground = "#FF014A97";
            providerColorForeground = "#FFFD2017";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://t.meest-group.com/int/" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // The URL is refreshed before the network check, so the web link is current even when
            // offline.
            ChangeDataURL();
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                error = -2;
                isUpdating = false;
                return;
            }

            try
            {
                #region Initialize response

                error = 0;
                isUpdating = true;
                isUpdated = false;
                ChangeDataURL();

                var handler = new HttpClientHandler()
                {
                    AutomaticDecompression = System.Net.DecompressionMethods.GZip
                };
                var httpClient = new HttpClient(handler);
                httpClient.DefaultRequestHeaders.Add("Accept", "application/json, text/javascript, */*; q=0.01");
                httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                httpClient.DefaultRequestHeaders.Add("Referer", "https://t.meest-group.com/int/" + numSeguimiento);
                httpClient.DefaultRequestHeaders.Add("Set-Fetch-Dest", "empty");
                httpClient.DefaultRequestHeaders.Add("Set-Fetch-Mode", "cors");
                httpClient.DefaultRequestHeaders.Add("Set-Fetch-Site", "same-origin");
                httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                var response = await httpClient.GetAsync(@"https://t.meest-group.com/get_int.php?what=tracking&out=json&lang=en&number=" + numSeguimiento);
                var webResponse = await GetContent(response);
                if (string.IsNullOrEmpty(webResponse))
                {
                    isUpdating = false;
                    error = -1;
                    return;
                }
                // The raw JSON is kept so an exception report includes the response that caused
                // it.
                errorString = webResponse;
                #endregion

                var _estados = new List<ClaseEstado>();
                PackageMeest package = JsonConvert.DeserializeObject<PackageMeest>(webResponse);
                // A null package is turned into an exception so it takes the same -1 path as a
                // parse error.
                if (package == null)
                    throw new Exception();

                // Both the last-mile number and the carrier must be non-empty, and only "correos
                // express", compared case-insensitively, selects a provider.
                if (!string.IsNullOrEmpty(package.lastMileTrackingNumber) && !string.IsNullOrEmpty(package.carrierLastMile))
                {
                    if (package.carrierLastMile.ToLower() == "correos express")
                        AddNewParserProvider = "ClaseDeliverCorreosExpress";
                    // This tests the field itself, so a value already set by an earlier update
                    // also lets the last-mile number be stored.
                    if (!string.IsNullOrEmpty(AddNewParserProvider))
                        AddNewParserNumSeg = package.lastMileTrackingNumber;
                }

                // A null events list makes the foreach throw, and the update ends with error -1.
                foreach (MeestEvents _event in package.events)
                {
                    var newTime = new DateTime();
                    var cityAndCountry = string.Empty;
                    // The space in eventDate becomes "T" and utcOffset is appended, giving an ISO
                    // 8601 string. UtcDateTime then shifts it to UTC, so a time of 12:00:00 with
                    // offset "+02:00" becomes 10:00:00 UTC.
                    newTime = DateTimeOffset.Parse(_event.eventDate.Replace(" ", "T") + _event.utcOffset, new CultureInfo("en")).UtcDateTime;
                    // City and then country are joined with ", " by AddNewStringToLocation before
                    // geocoding.
                    cityAndCountry = AddNewStringToLocation(cityAndCountry, _event.city, ", ", "");
                    cityAndCountry = AddNewStringToLocation(cityAndCountry, _event.country, ", ", "");

                    var eventStatus = _event.eventDescription;
                    var eventTime = newTime;
                    var _estado = new ClaseEstado(eventStatus, eventTime, await GetCoordinatesFromLugar(newTime, cityAndCountry));
                    _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                    _estados.Add(_estado);
                }
                CheckEstados(_estados, manualUpdate);
            }

            catch (Exception ex)
            {
                errorString = $"ex:{ex}{Environment.NewLine}{errorString}";
                error = -1;
            }
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            var possibleValues = new List<string>();
            possibleValues.Add("delivered");
            return IsDelivered(possibleValues);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;
            // The last entry of estados is treated as current; the method returns null when it is
            // empty.
            return estados.Last();
        }
    }

    /// <summary>
    /// lastMileTrackingNumber and carrierLastMile drive the last-mile handoff, and events drives
    /// the state list.
    /// </summary>
    public class PackageMeest
    {
        public string lastMileTrackingNumber { get; set; }
        public string carrierLastMile { get; set; }
        public List<MeestEvents> events { get; set; }
    }

    /// <summary>
    /// eventDate and utcOffset are combined into one timestamp, and city and country into one place
    /// name.
    /// </summary>
    public class MeestEvents
    {
        public string eventDate { get; set; }
        public string utcOffset { get; set; }
        public string country { get; set; }
        public string city { get; set; }
        public string eventDescription { get; set; }
    }
}
