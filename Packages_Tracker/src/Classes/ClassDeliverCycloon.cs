/*
 * Tracks a Cycloon parcel with one GET to a detailed track-and-trace JSON endpoint; the endpoint
 * needs a postal code as well as the tracking number. The answer is deserialized into the
 * PackageCycloon classes. Pickup and delivery addresses fill the sender and receiver fields, and
 * deliveryDate fills timeEstimated. Every sub-status of every display-history entry becomes one
 * ClaseEstado, flattened in order, and the list then goes to CheckEstados. error ends as -2
 * without network, -1 on an empty answer, a missing order or history, or any exception, and 0
 * otherwise.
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
    public class ClaseDeliverCycloon : ClaseDeliverParser
    {
        /// <summary>
        /// Passes true as the first base flag, where the other providers' parameterless
        /// constructors pass false.
        /// </summary>
        public ClaseDeliverCycloon() : base(true, false, false, false)
        {
            Initialize();
        }

        /// <summary>
        /// The postal code is handed to the base together with the string "codPostal". It is then
        /// used in both the browser URL and the API URL.
        /// </summary>
        public ClaseDeliverCycloon(string nombre, string numSeguimiento, string codPostal) : base(nombre, numSeguimiento, codPostal, "codPostal")
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.cycloon.eu/trackandtrace/" + numSeguimiento + "/" + codPostal;
            nombreProv = "Cycloon";
            pathImage = "ms-appx:///Assets/Icons/cycloon-icon.png";
            providerColorBackground = "#FFE4002B";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            // Tracking number and postal code are both path segments; rebuilding the address here
            // keeps the link in step with either value.
            urlToNavigate = "https://www.cycloon.eu/trackandtrace/" + numSeguimiento + "/" + codPostal;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                error = -2;
                isUpdating = false;
                return;
            }

            try
            {
                error = 0;
                isUpdating = true;
                isUpdated = false;

                ChangeDataURL();

                HttpClientHandler handler = new(); handler.AutomaticDecompression = DecompressionMethods.GZip;
                // The Referer carries only the tracking number, while the API path requested below
                // also includes the postal code.
                HttpClient httpClient = new(handler)
                {
                    DefaultRequestHeaders =
                    {
                        { "Accept", "application/json, text/plain, */*" },
                        { "Accept-Encoding", "gzip" },
                        { "User-Agent", Packages_Tracker.App.agent },
                        { "Referer", "https://www.cycloon.eu/trackandtrace/" + numSeguimiento },
                        { "Set-Fetch-Dest", "empty" },
                        { "Set-Fetch-Mode", "cors" },
                        { "Set-Fetch-Site", "same-origin" },
                        { "Connection", "Keep-Alive" }
                    }
                };
                HttpResponseMessage response = await httpClient.GetAsync("https://www.cycloon.eu/api/nl/tracktrace/detailed/" + numSeguimiento + "/" + codPostal);
                string content = await GetContent(response);
                // An empty answer returns early with error -1, and isUpdating is cleared by hand
                // because the reset at the end of the method is skipped.
                if (string.IsNullOrEmpty(content)) { isUpdating = false; error = -1; return; }

                errorString = content;

                List<ClaseEstado> _estados = [];
                PackageCycloon Package = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageCycloon>(content);

                // A null order throws, so the catch stores the content in errorString and sets
                // error to -1.
                if (Package?.order == null)
                {
                    throw new Exception();
                }

                // Each address is built from the street, then city, postal code and country
                // through AddNewStringToLocation with the shown separators. The postal code also
                // gets a closing parenthesis. An absent address object leaves the matching name
                // and address fields unchanged.
                if (Package.order.pickupAddress != null)
                {
                    sender = Package.order.pickupAddress.name;
                    senderAddress = Package.order.pickupAddress.street;
                    senderAddress = AddNewStringToLocation(senderAddress, Package.order.pickupAddress.city, ", ");
                    senderAddress = AddNewStringToLocation(senderAddress, Package.order.pickupAddress.postalCode, " (", ")");
                    senderAddress = AddNewStringToLocation(senderAddress, Package.order.pickupAddress.country, ", ");
                }

                if (Package.order.deliveryAddress != null)
                {
                    receiver = Package.order.deliveryAddress.name;
                    receiverAddress = Package.order.deliveryAddress.street;
                    receiverAddress = AddNewStringToLocation(receiverAddress, Package.order.deliveryAddress.city, ", ");
                    receiverAddress = AddNewStringToLocation(receiverAddress, Package.order.deliveryAddress.postalCode, " (", ")");
                    receiverAddress = AddNewStringToLocation(receiverAddress, Package.order.deliveryAddress.country, ", ");
                }

                // The delivery date is parsed with the French culture only when a value is
                // present.
                if (!string.IsNullOrEmpty(Package.order.deliveryDate))
                {
                    DateTimeOffset? res = DateTimeOffset.Parse(Package.order.deliveryDate, new CultureInfo("fr"));
                    timeEstimated = ((DateTimeOffset)res).DateTime;
                }

                // An absent or empty displayHistory counts as a failure rather than as a parcel
                // with no events, so here CheckEstados is never called with an empty list.
                if (Package.order.displayHistory == null || Package.order.displayHistory.Count == 0)
                {
                    throw new Exception();
                }

                // Reading Json
                foreach (CycloonDisplayHistory cycloonDisplayHistory in Package.order.displayHistory)
                {
                    // Sub-statuses of all history entries are flattened into one list in document
                    // order. A history entry whose subStatus is null throws and ends the update
                    // with error -1.
                    foreach (CycloonSubStatus cycloonSubStatus in cycloonDisplayHistory.subStatus)
                    {
                        DateTime dt = new();

                        string Raw = cycloonSubStatus.time;

                        // Times are parsed with the French culture and the offset is dropped; any
                        // time that does not parse aborts the whole update.
                        DateTimeOffset? dto = DateTimeOffset.Parse(Raw, new CultureInfo("fr"));
                        dt = ((DateTimeOffset)dto).DateTime;

                        ClaseEstado estado = new(cycloonSubStatus.description, dt);
                        estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                        _estados.Add(estado);
                    }
                }

                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                errorString = $"ex: {ex}{Environment.NewLine}{errorString}";
                error = -1;
            }

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Passes the single phrase "is bezorgd" to IsDelivered.
            return IsDelivered(["is bezorgd"]);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null for an empty list; otherwise the last stored state counts as the
            // current one.
            if (estados.Count <= 0)
            {
                return null;
            }

            return estados.Last();
        }
    }

    /// <summary>
    /// Mirror the order object of the JSON answer; Newtonsoft fills the matching keys and ignores
    /// the rest.
    /// </summary>
    public class PackageCycloon
    {
        public CycloonOrder order { get; set; }
    }

    public class CycloonOrder
    {
        public CycloonAddress deliveryAddress { get; set; }
        public CycloonAddress pickupAddress { get; set; }
        public string deliveryDate { get; set; }
        public List<CycloonDisplayHistory> displayHistory { get; set; }
    }

    public class CycloonAddress
    {
        public string name { get; set; }
        public string street { get; set; }
        public string nr { get; set; }
        public string postalCode { get; set; }
        public string city { get; set; }
        public string country { get; set; }
    }

    public class CycloonDisplayHistory
    {
        public List<CycloonSubStatus> subStatus { get; set; }
    }

    public class CycloonSubStatus
    {
        public string time { get; set; }
        public string description { get; set; }
    }
}
