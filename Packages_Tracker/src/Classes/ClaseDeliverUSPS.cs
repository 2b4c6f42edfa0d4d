/*
 * Tracks a parcel through two HTTP calls. The first fetches the device's public IP address as
 * JSON. The second sends an XML track request built from that IP and the tracking number. The XML
 * reply is deserialized into USPSXML, USPSTrackInfoXML and USPSTrackDetail, and Update turns the
 * summary and each detail into ClaseEstado entries for CheckEstados, also filling timeEstimated
 * and the sender and receiver addresses. Update reports through the shared base fields: error is 0
 * on success, -1 when anything throws and -2 when offline, and isUpdating is cleared at the end in
 * each case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Exception = System.Exception;
using Task = System.Threading.Tasks.Task;

namespace Classes
{
    // USPS - Parser
    [DataContract]
    public class ClaseDeliverUSPS : ClaseDeliverParser
    {
        /// <summary>
        /// Both constructors end in Initialize, so the provider name, icon, colors and browser URL
        /// are set however the object is built.
        /// </summary>
        public ClaseDeliverUSPS()
                : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverUSPS(string nombre, string numSeguimiento)
                : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Built from numSeguimiento as it is at construction time; ChangeDataURL repeats the
            // same formula, so the two must be kept in step.
            urlToNavigate = "https://tools.usps.com/go/TrackConfirmAction?tRef=fullpage&tLc=2&text28777=&tLabels=" + numSeguimiento + "%2C";

            nombreProv = "USPS";

            pathImage = "ms-appx:///Assets/Icons/usps-icon.png";
            providerColorBackground = "#FF333366";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            // Update calls this first, so the browser URL follows any later change to
            // numSeguimiento.
            urlToNavigate = "https://tools.usps.com/go/TrackConfirmAction?tRef=fullpage&tLc=2&text28777=&tLabels=" + numSeguimiento + "%2C";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // When offline, nothing is requested and estados is left untouched; only error becomes
            // -2.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                var _estados = new List<ClaseEstado>();
                try
                {
                    // Flags are reset before any request, so a stale error from an earlier run
                    // never survives a new attempt.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    // A new HttpClient is created on every update and reused for both requests
                    // below.
                    HttpClient client = new HttpClient();

                    var response = await client.GetAsync("https://tools.usps.com/UspsToolsRestServices/rest/security/ipAddress");

                    // The reply is expected to be JSON with a ClientIPAddress property; GetContent
                    // is the base helper that reads the response body.
                    var responseJson = JsonConvert.DeserializeObject<USPSIPRequest>(await GetContent(response));
                    // Loopback fallback is sent whenever the lookup gives no usable address.
                    var strIp = "127.0.0.1";
                    // A null ClientIPAddress makes the Match call throw, which lands in the catch
                    // and keeps the fallback.
                    try
                    {
                        strIp = responseJson.ClientIPAddress;

                        var r = new Regex("^[0-9]{1,3}.[0-9]{1,3}.[0-9]{1,3}.[0-9]{1,3}$");

                        if (!r.Match(strIp).Success)
                        {
                            strIp = "127.0.0.1";
                        }
                    }
                    catch
                    {
                        strIp = "127.0.0.1";
                    }

                    // Spaces are stripped from the tracking number, so "9400 1000 0000" is sent as
                    // "940010000000". The XML is appended to the query string as is.
                    var xmlRequest = "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?><TrackFieldRequest USERID=\"YOUR_USPS_USER_ID\"><Revision>1</Revision><ClientIp>" + strIp + "</ClientIp><SourceId>YOUR_SOURCE_ID</SourceId><TrackID ID=\"" + numSeguimiento.Replace(" ", "") + "\"></TrackID></TrackFieldRequest>";

                    response = await client.GetAsync("https://secure.shippingapis.com/ShippingAPI.dll?API=TrackV2&XML=" + xmlRequest);

                    var stringResult = await GetContent(response);

                    // An empty body is turned into an exception, so it ends in the catch with
                    // error -1.
                    if (string.IsNullOrEmpty(stringResult))
                    {
                        throw new Exception();
                    }

                    // Keeps the request, the response status and the raw body for diagnosis; the
                    // catch prepends the exception text to this.
                    errorString = "xmlRequest: " + xmlRequest + System.Environment.NewLine + "response: " + response + System.Environment.NewLine + stringResult;

                    USPSXML responseXML = new USPSXML();
                    XmlSerializer serializer = new XmlSerializer(typeof(USPSXML));
                    // Deserialize throws if the root element is not TrackResponse, which also ends
                    // the update with error -1.
                    using (TextReader reader = new StringReader(stringResult))
                    {
                        responseXML = (USPSXML)serializer.Deserialize(reader);
                    }

                    // The expected delivery date is parsed with English culture; without one,
                    // timeEstimated keeps its previous value.
                    if (!string.IsNullOrEmpty(responseXML.info.deliveryDate)) {
                        var date = DateTimeOffset.Parse(responseXML.info.deliveryDate, new CultureInfo("en"));
                        timeEstimated = date.DateTime;
                    }
                        
                    //ADDRESSES
                    senderAddress = AddNewStringToLocation(string.Empty, responseXML.info.originCity, ", ");
                    senderAddress = AddNewStringToLocation(senderAddress, responseXML.info.originCountryCode, ", ");

                    receiverAddress = AddNewStringToLocation(string.Empty, responseXML.info.destinationCity, ", ");
                    receiverAddress = AddNewStringToLocation(receiverAddress, responseXML.info.destinationCountryCode, ", ");

                    // For a destination code of exactly "ES", the parser records the
                    // ClaseDeliverCorreosES class name and this tracking number in
                    // AddNewParserProvider and AddNewParserNumSeg.
                    if (responseXML.info.destinationCountryCode == "ES") {
                        AddNewParserProvider = nameof(ClaseDeliverCorreosES);
                        AddNewParserNumSeg = numSeguimiento;
                    }

                    // Without a summary date, the summary event is stamped with the current time.
                    var fecha = DateTime.Now;
                    if (responseXML.info.summary != null)
                    {
                        if (!string.IsNullOrEmpty(responseXML.info.summary.fecha))
                        {
                            // A summary date that cannot be parsed is not caught here, so it fails
                            // the whole update.
                            fecha = DateTimeOffset.Parse(responseXML.info.summary.fecha, new CultureInfo("en")).DateTime;
                        }
                        if (!string.IsNullOrEmpty(responseXML.info.summary.hora))
                        {
                            // A bad time string is ignored, and fecha keeps whatever time it
                            // already had.
                            try
                            {
                                var d = DateTimeOffset.Parse(responseXML.info.summary.hora, new CultureInfo("en"));
                                // An exact midnight is moved one minute on, so "12:00 am" becomes
                                // 00:01 and 00:00:30 becomes 00:01:30; any other time is kept as
                                // is.
                                var time = new TimeSpan(d.Hour, (d.Hour == 0 && d.Minute == 0 ? 1 : d.Minute), d.Second);
                                fecha = fecha.Date + time;
                            }
                            catch
                            {
                            }
                        }

                        // Gives "City, ST" when a state is present, otherwise the city text alone.
                        var place =
                                !string.IsNullOrEmpty(responseXML.info.summary.state)
                                        ? $"{responseXML.info.summary.ciudad}, {responseXML.info.summary.state}"
                                        : responseXML.info.summary.ciudad;

                        // The longer phrase is tested first because it contains "distribution
                        // center". With no state, "JACKSONVILLE FL NETWORK DISTRIBUTION CENTER"
                        // loses the suffix to "JACKSONVILLE FL", and the comma inserted three
                        // characters from the end gives "JACKSONVILLE, FL".
                        if (place.ToLower().Contains("network distribution center"))
                        {
                            place = place.Replace(" NETWORK DISTRIBUTION CENTER", "");
                            place = place.Insert(place.Length - 3, ",");
                        }
                        else if (place.ToLower().Contains("distribution center"))
                        {
                            // Same trimming for the shorter suffix: "DALLAS TX DISTRIBUTION
                            // CENTER" becomes "DALLAS, TX".
                            place = place.Replace(" DISTRIBUTION CENTER", "");
                            place = place.Insert(place.Length - 3, ",");
                        }

                        // The summary event is added first, with coordinates looked up from the
                        // cleaned place text.
                        var ClaseEstado = new ClaseEstado(responseXML.info.summary.estado, fecha, await GetCoordinatesFromLugar(fecha, place));
                        ClaseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(ClaseEstado);
                    }
                    // Reset once, not per detail, so a detail with no date inherits the date of
                    // the detail before it.
                    fecha = DateTime.Now;
                    foreach (var detail in responseXML.info.details)
                    {
                        if (!string.IsNullOrEmpty(detail.fecha))
                        {
                            fecha = DateTimeOffset.Parse(detail.fecha, new CultureInfo("en")).DateTime;
                        }
                        if (!string.IsNullOrEmpty(detail.hora))
                        {
                            try
                            {
                                var d = DateTimeOffset.Parse(detail.hora, new CultureInfo("en"));
                                var time = new TimeSpan(d.Hour, (d.Hour == 0 && d.Minute == 0 ? 1 : d.Minute), d.Second);
                                fecha = fecha.Date + time;
                            }
                            catch
                            {
                            }
                        }

                        var place =
                                !string.IsNullOrEmpty(detail.state)
                                        ? $"{detail.ciudad}, {detail.state}"
                                        : detail.ciudad;

                        // Same place cleanup as for the summary; a change to one block should be
                        // made to both.
                        if (place.ToLower().Contains("network distribution center"))
                        {
                            place = place.Replace(" NETWORK DISTRIBUTION CENTER", "");
                            place = place.Insert(place.Length - 3, ",");
                        }
                        else if (place.ToLower().Contains("distribution center"))
                        {
                            place = place.Replace(" DISTRIBUTION CENTER", "");
                            place = place.Insert(place.Length - 3, ",");
                        }

                        var ClaseEstado = new ClaseEstado(detail.estado, fecha, await GetCoordinatesFromLugar(fecha, place));
                        ClaseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(ClaseEstado);
                    }

                    // The list reaches CheckEstados in the order built here: the summary first,
                    // then the details in response order.
                    CheckEstados(_estados, manualUpdate);


                }
                catch (Exception ex)
                {
                    // The exception text is put before the saved request and response, so both
                    // appear in the diagnostics.
                    errorString = "ex: " + ex + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }

            // Runs after success, after failure and when offline, so isUpdating never stays set.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is decided by the base IsDelivered helper using the single keyword
            // "delivered".
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The null-conditional returns null when estados is null as well as when it is empty.
            return estados?.FirstOrDefault();
        }
    }

    /// <summary>
    /// Maps the TrackResponse root; only the TrackInfo element is read, matching the single TrackID
    /// that is sent.
    /// </summary>
    [XmlRoot("TrackResponse")]
    public class USPSXML
    {
        [XmlElement("TrackInfo")]
        public USPSTrackInfoXML info { get; set; }
    }

    public class USPSTrackInfoXML
    {
        /// <summary>
        /// TrackDetail elements repeat directly under TrackInfo, with no wrapping element, so they
        /// bind straight into this list.
        /// </summary>
        [XmlElement("TrackDetail")]
        public List<USPSTrackDetail> details { get; set; }

        /// <summary>
        /// The summary has the same shape as a detail, which lets Update handle both the same way.
        /// </summary>
        [XmlElement("TrackSummary")]
        public USPSTrackDetail summary { get; set; }

        /// <summary>
        /// Kept as a string and parsed in Update only when it is not empty.
        /// </summary>
        [XmlElement("ExpectedDeliveryDate")]
        public string deliveryDate { get; set; }

        [XmlElement("OriginCity")]
        public string originCity { get; set; }

        [XmlElement("OriginCountryCode")]
        public string originCountryCode { get; set; }

        [XmlElement("DestinationCity")]
        public string destinationCity { get; set; }

        [XmlElement("DestinationCountryCode")]
        public string destinationCountryCode { get; set; }

        /// <summary>
        /// The list is created up front, so the loop in Update has a collection to walk when the
        /// response has no TrackDetail elements.
        /// </summary>
        public USPSTrackInfoXML()
        {
            details = new List<USPSTrackDetail>();
        }
    }

    /// <summary>
    /// Dates and times stay as raw strings and are parsed with English culture in Update.
    /// </summary>
    public class USPSTrackDetail
    {
        [XmlElement("Event")]
        public string estado { get; set; }

        [XmlElement("EventDate")]
        public string fecha { get; set; }

        [XmlElement("EventTime")]
        public string hora { get; set; }

        [XmlElement("EventCity")]
        public string ciudad { get; set; }

        [XmlElement("EventState")]
        public string state { get; set; }
    }

    /// <summary>
    /// Only ClientIPAddress is read from the IP lookup JSON; other properties are ignored.
    /// </summary>
    public class USPSIPRequest
    {
        public string ClientIPAddress { get; set; }
    }
}
