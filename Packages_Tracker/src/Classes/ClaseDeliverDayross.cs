/*
 * Reads a shipment's sender, receiver and tracking events from a carrier's JSON API. Update first
 * downloads the public tracking page to extract an API key from its HTML. It then reuses the same
 * client, with JSON headers and a Bearer token, to request the detailed tracking record. Sender
 * and receiver names and addresses fill the base-class fields, and each tracking item becomes a
 * ClaseEstado carrying the coordinates from the response. Network availability is checked through
 * NetworkInterface.
 */
using Newtonsoft.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDayross : ClaseDeliverParser
    {
        public ClaseDeliverDayross()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDayross(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://dayross.com/view-shipment-tracking?division=Sameday&probillNumber=" + numSeguimiento;
            nombreProv = "Dayross";

            pathImage = "ms-appx:///Assets/Icons/dayross-icon.png";
            providerColorBackground = "#FFFE4D01";
            providerColorForeground = "#FF000000";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://dayross.com/view-shipment-tracking?division=Sameday&probillNumber=" + numSeguimiento;
        }

        public async override Task Update(bool manualUpdate = false)
        {
            // NetworkInterface.GetIsNetworkAvailable reports whether any network connection is up.
            // Without one, error is set to -2.
            if (NetworkInterface.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    var handler1 = new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    };

                    var client = new HttpClient(handler1);

                    client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    HttpResponseMessage response = await client.GetAsync("https://dayross.com/view-shipment-tracking?division=Sameday&probillNumber=" + numSeguimiento);

                    var content = await GetContent(response);

                    string apikey = String.Empty;

                    // For example, from the text service_apiKey": "ABC", cutting at ":" and then
                    // past the next quote leaves ABC", and reading up to the following quote gives
                    // ABC. If content is null the key stays empty and the header is just "Bearer
                    // ". If the marker is missing, Substring(-1) throws and the update ends with
                    // error -1.
                    if (content != null)
                    {
                        string content2 = content.Substring(content.IndexOf("service_apiKey"));
                        content2 = content2.Substring(content2.IndexOf(":"));
                        content2 = content2.Substring(content2.IndexOf('"') + 1);
                        apikey = content2.Substring(0, content2.IndexOf('"'));
                    }

                    // Accept is removed first because Add on an existing header appends another
                    // value instead of replacing the old one.
                    client.DefaultRequestHeaders.Remove("Accept");
                    client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                    client.DefaultRequestHeaders.Add("Referer", "https://dayross.com/");
                    client.DefaultRequestHeaders.Add("Origin", "https://dayross.com");
                    client.DefaultRequestHeaders.Add("Authorization", "Bearer " + apikey);

                    // Requests English text, which is why observacion is later taken from
                    // detailsEN.
                    HttpResponseMessage response2 = await client.GetAsync("https://prd-dr-dmz-web.mccain.com/ECEShippingAPI/v1.1/Shipments/Sameday/" + numSeguimiento + "/tracking-detailed?language=EN"); //json

                    var content2b = await GetContent(response2);
                    if (!string.IsNullOrEmpty(content2b))
                    {
                        errorString = content2b;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        PackageDayross package = JsonConvert.DeserializeObject<PackageDayross>(content2b);
                        if (package != null)
                        {
                            if (package.from != null)
                            {
                                // The company name wins over the contact name. When both are
                                // empty, the previous sender value is kept.
                                if (!string.IsNullOrEmpty(package.from.companyName)) sender = package.from.companyName;
                                else if (!string.IsNullOrEmpty(package.from.contactName)) sender = package.from.contactName;
                                string address = String.Empty;
                                address = AddNewStringToLocation(address, package.from.address1, ", ");
                                address = AddNewStringToLocation(address, package.from.city, ", ");
                                address = AddNewStringToLocation(address, package.from.provinceCode, ", ");
                                // The postal code is wrapped in " (" and ")" instead of using the
                                // ", " separator that the other address parts use.
                                address = AddNewStringToLocation(address, package.from.postalCode, " (", ")");
                                address = AddNewStringToLocation(address, package.from.countryCode, ", ");
                                senderAddress = address;
                            }

                            if (package.to != null)
                            {
                                if (!string.IsNullOrEmpty(package.to.companyName)) receiver = package.to.companyName;
                                else if (!string.IsNullOrEmpty(package.to.contactName)) receiver = package.to.contactName;
                                string address = String.Empty;
                                address = AddNewStringToLocation(address, package.to.address1, ", ");
                                address = AddNewStringToLocation(address, package.to.city, ", ");
                                address = AddNewStringToLocation(address, package.to.provinceCode, ", ");
                                address = AddNewStringToLocation(address, package.to.postalCode, " (", ")");
                                address = AddNewStringToLocation(address, package.to.countryCode, ", ");
                                receiverAddress = address;
                            }

                            // Declared outside the loop, so an unparseable date reuses the
                            // previous event's date. Only a failing first event falls back to
                            // today.
                            DateTime fechaDateTime = DateTime.Today;
                            foreach (var status in package.trackingItems)
                            {
                                string lugar = string.Empty;
                                try
                                {
                                    fechaDateTime = DateTimeOffset.Parse(status.date, new CultureInfo("en")).DateTime;
                                }
                                catch
                                {
                                }

                                // The place is built from city, province code and country code,
                                // joined through AddNewStringToLocation.
                                lugar = status.city;
                                lugar = AddNewStringToLocation(lugar, status.provinceCode, ", ");
                                lugar = AddNewStringToLocation(lugar, status.countryCode, ", ");

                                // Coordinates come straight from the response, so no
                                // GetCoordinatesFromLugar lookup is made here.
                                ClaseEstado estado = new ClaseEstado(status.status, fechaDateTime, lugar, status.latitude, status.longitude) { observacion = status.detailsEN };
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
            List<string> estados = new List<string> { "delivered" };
            return IsDelivered(estados);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first stored state, or null when none is stored.
            return (estados.Count > 0) ? estados.First() : null;
        }
    }

    public class PackageDayross
    {
        /// <summary>
        /// Either from or to may be null; Update then leaves the matching sender or receiver fields
        /// untouched.
        /// </summary>
        public DayrossFromTo from { get; set; }
        public DayrossFromTo to { get; set; }
        /// <summary>
        /// A null list makes the foreach throw, which ends the update with error -1.
        /// </summary>
        public List<DayrossTrackingItems> trackingItems { get; set; }
    }
    public class DayrossFromTo
    {
        public string companyName { get; set; }
        public string contactName { get; set; }
        public string address1 { get; set; }
        public string city { get; set; }
        public string provinceCode { get; set; }
        public string countryCode { get; set; }
        public string postalCode { get; set; }
    }
    public class DayrossTrackingItems
    {
        public string status { get; set; }
        public string date { get; set; }
        /// <summary>
        /// Passed straight to ClaseEstado. A coordinate missing from the JSON stays at the double
        /// default of 0.
        /// </summary>
        public double latitude { get; set; }
        public double longitude { get; set; }
        public string provinceCode { get; set; }
        public string countryCode { get; set; }
        public string city { get; set; }
        public string detailsEN { get; set; }
    }
}
