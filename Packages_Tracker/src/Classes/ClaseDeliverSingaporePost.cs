/*
 * Queries Singapore Post tracking through an XML web service and maps its delivery status details
 * into ClaseEstado entries. Update posts an ItemTrackingDetailsRequest containing the tracking
 * number and decodes the reply with the charset the server declares. It then cuts out the
 * ItemsTrackingDetailList element and deserializes it through the four XML classes at the end of
 * the file into a tree of tracking details and status details. Only the first tracking detail's
 * events are used, and they go to CheckEstados with the manualUpdate flag. The error field ends at
 * 0, -1 after any exception, or -2 when the network is unavailable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSingaporePost : ClaseDeliverParser
    {
        public ClaseDeliverSingaporePost() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSingaporePost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The browser URL here does not depend on the tracking number, unlike the request body
            // built in Update.
            urlToNavigate = "http://www.singpost.com/track-items";
            nombreProv = "Singapore Post";
            pathImage = "ms-appx:///Assets/Icons/singaporepost-icon.png";
            providerColorBackground = "#FF0055A3";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.singpost.com/track-items";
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

                    HttpClient httpClient = new HttpClient(handler);
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                    httpClient.DefaultRequestHeaders.Add("Host", "esb.postsvcs.com:8443");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // numSeguimiento is concatenated into the XML body as it is, so it must not
                    // contain characters such as < or & if the body is to stay well-formed.
                    StringContent stringContent = new StringContent("<ItemTrackingDetailsRequest xmlns=\"http://singpost.com/paw/ns\"><SystemID>YOUR_SYSTEM_ID</SystemID>" +
                        "<ItemTrackingNumbers><TrackingNumber>" + numSeguimiento + "</TrackingNumber></ItemTrackingNumbers></ItemTrackingDetailsRequest>", Encoding.UTF8, "application/xml");

                    var response = await httpClient.PostAsync("https://esb.postsvcs.com:8443/ma/GetItemTrackingDetails", stringContent);
                    HttpContent content = response.Content;

                    string respString = null;

                    //Check the response stream for a charset, if one is available, then use that.
                    //Otherwise, check the http header response's charset and try to convert using that encoding.
                    StreamReader reader;
                    Stream stream;
                    // When the Content-Type header names a charset, the body is decoded with that
                    // encoding, and byte-order-mark detection may still override it; otherwise
                    // StreamReader's default detection is used.
                    if (response.Content.Headers.ContentType.CharSet != null)
                    {
                        stream = await content.ReadAsStreamAsync();
                        reader = new StreamReader(stream, Encoding.GetEncoding(response.Content.Headers.ContentType.CharSet), true);
                        using (reader)
                        {
                            respString = await reader.ReadToEndAsync();
                        }
                    }
                    else
                    {
                        stream = await content.ReadAsStreamAsync();
                        reader = new StreamReader(stream);
                        using (reader)
                        {
                            respString = await reader.ReadToEndAsync();
                        }
                    }
                    if (!String.IsNullOrEmpty(respString))
                    {
                        errorString = respString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // 26 is the length of "</ItemsTrackingDetailList>", so limit points just
                        // past the closing tag and the substring keeps the whole element with both
                        // tags. A missing opening tag gives position -1 and makes Substring throw,
                        // which ends in error -1.
                        int position = respString.IndexOf("<ItemsTrackingDetailList>");
                        int limit = respString.IndexOf("</ItemsTrackingDetailList>") + 26;

                        respString = respString.Substring(position, limit - position);

                        SingaporePostXML consultaEstadoSerialeable = new SingaporePostXML();
                        // XmlSerializer maps the ItemTrackingDetail, DeliveryStatusDetails and
                        // DeliveryStatusDetail elements onto the classes below by their XmlElement
                        // names.
                        XmlSerializer serializer = new XmlSerializer(typeof(SingaporePostXML));

                        using (TextReader reader2 = new StringReader(respString))
                        {
                            consultaEstadoSerialeable = (SingaporePostXML)serializer.Deserialize(reader2);
                        }

                        // Only the first ItemTrackingDetail is read; a reply with none throws here
                        // and ends in error -1.
                        foreach (SingaporePostDeliveryStatusDetail deliveryDetail in consultaEstadoSerialeable.trackingDetailList[0].deliveryDetails.deliveryDetail)
                        {
                            // Each Date string is parsed with the "jp" culture and reduced to its
                            // DateTime part, dropping the offset.
                            DateTimeOffset dateTimeOffset = DateTimeOffset.Parse(deliveryDetail.fecha, new System.Globalization.CultureInfo("jp"));
                            DateTime fecha = dateTimeOffset.DateTime;
                            string estado = deliveryDetail.estado;
                            // A Location of "-" counts as no location and is passed on as an empty
                            // string.
                            string lugar = deliveryDetail.lugar != "-" ? deliveryDetail.lugar : "";
                            _estados.Add(new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, lugar)));
                            _estados[_estados.Count - 1].AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception exe)
                {
                    errorString = "ex:" + exe.ToString() + System.Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            // isUpdating is reset on every path.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            return estados.Count > 0 ? estados.First() : null;
        }
    }

    /// <summary>
    /// Root of the deserialized reply, with one ItemTrackingDetail element for each entry in
    /// trackingDetailList.
    /// </summary>
    [XmlRoot("ItemsTrackingDetailList")]
    public class SingaporePostXML
    {
        [XmlElement("ItemTrackingDetail")]
        public List<SingaporePostTrackingDetail> trackingDetailList { get; set; }

        /// <summary>
        /// The constructor creates an empty list, so if the reply has no ItemTrackingDetail
        /// elements the list is empty rather than null.
        /// </summary>
        public SingaporePostXML() => trackingDetailList = new List<SingaporePostTrackingDetail>();
    }

    public class SingaporePostTrackingDetail
    {
        [XmlElement("DeliveryStatusDetails")]
        public SingaporePostDeliveryStatusDetails deliveryDetails { get; set; }

        /// <summary>
        /// A tracking detail without a DeliveryStatusDetails element keeps this empty child object
        /// instead of null.
        /// </summary>
        public SingaporePostTrackingDetail() => deliveryDetails = new SingaporePostDeliveryStatusDetails();
    }

    public class SingaporePostDeliveryStatusDetails
    {
        [XmlElement("DeliveryStatusDetail")]
        public List<SingaporePostDeliveryStatusDetail> deliveryDetail { get; set; }

        public SingaporePostDeliveryStatusDetails() => deliveryDetail = new List<SingaporePostDeliveryStatusDetail>();
    }

    /// <summary>
    /// One tracking event; StatusDescription, Date and Location are read as raw strings and
    /// converted in Update.
    /// </summary>
    public class SingaporePostDeliveryStatusDetail
    {
        [XmlElement("StatusDescription")]
        public string estado { get; set; }
        [XmlElement("Date")]
        public string fecha { get; set; }
        [XmlElement("Location")]
        public string lugar { get; set; }
    }
}
