/*
 * Tracks an eBay order rather than a parcel: numSeguimiento is sent as the OrderID of a Trading
 * API GetOrders call. That call is authenticated with an access token obtained from the stored
 * eBay login. The XML reply is deserialized into the EbayOrder classes, and the first order yields
 * up to three states: shipped, paid, and courier details from its first transaction. When the
 * courier name is recognised, AddNewParserProvider and AddNewParserNumSeg are set to another
 * parser's class name and the courier tracking number. GetTextoEstado supplies the localized state
 * texts, and error is 0, -1 on any exception or -2 without network.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;

using Android.Content.PM;
using Android.Views;
using Android.Widget;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Graphics;

using static Packages_Tracker.App;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverEbay : ClaseDeliverParser
    {
        /// <summary>
        /// Both the backing property and its wrapper are ignored by the data contract, so the order
        /// date is not kept when the object is serialized. Update does not set it.
        /// </summary>
        [IgnoreDataMember]
        private DateTime _orderDate { get; set; }
        [IgnoreDataMember]
        public DateTime orderDate
        {
            get { return _orderDate; }
            set { _orderDate = value; }
        }

        /// <summary>
        /// _user is the serialized member and user is its unserialized wrapper, so the value is
        /// stored once, under _user.
        /// </summary>
        [DataMember]
        private string _user { get; set; }
        [IgnoreDataMember]
        public string user
        {
            get { return _user; }
            set { _user = value; }
        }

        public ClaseDeliverEbay() : base (false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverEbay(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// urlToNavigate does not depend on the tracking number or the culture, unlike the parsers
        /// that scrape a tracking page.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://www.ebay.com";

            nombreProv = "Ebay";
            pathImage = "ms-appx:///Assets/Icons/ebay-icon.png";
            providerColorBackground = "#FFCA0147";
            providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Keeps the same fixed URL as Initialize.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.ebay.com";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // The status flags are reset before any network or parse step; isUpdated is
                    // left false here.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    HttpClientHandler handler = new HttpClientHandler() { AutomaticDecompression = System.Net.DecompressionMethods.GZip };

                    // When no user has been recorded yet, the account from userService is copied
                    // into user, which is persisted through _user. The login itself is loaded for
                    // userService.
                    if(string.IsNullOrEmpty(user)&& !string.IsNullOrEmpty(userService))
                        user=userService;
                    var deliversService = IO.LoadService(ServicesLogin.eBay, userService);
                    errorString = "deliversService: " + (deliversService != null ? deliversService.ToString() : "null");

                    // The token obtained from the loaded login is sent below as the
                    // X-EBAY-API-IAF-TOKEN header. errorString already records whether a login was
                    // found, so a failed call can be traced.
                    var accessToken = await ClaseEbayLogin.GetAccessToken(deliversService);

                    HttpClient client = new HttpClient(handler);

                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", agent);
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    client.DefaultRequestHeaders.Add("Host", "api.ebay.com");
                    // The call name header selects GetOrders, whose reply has to match
                    // EbayOrderXML. The compatibility level and site id are fixed values.
                    client.DefaultRequestHeaders.Add("X-EBAY-API-CALL-NAME", "GetOrders");
                    client.DefaultRequestHeaders.Add("X-EBAY-API-COMPATIBILITY-LEVEL", "1177");
                    client.DefaultRequestHeaders.Add("X-EBAY-API-IAF-TOKEN", accessToken);
                    client.DefaultRequestHeaders.Add("X-EBAY-API-SITEID", "0");

                    // The request asks for exactly one order, whose ID is the stored tracking
                    // number, with error messages in English.
                    StringContent content = new StringContent("<?xml version=\"1.0\" encoding=\"utf-8\"?><GetOrdersRequest xmlns=\"urn:ebay:apis:eBLBaseComponents\"><OrderIDArray><OrderID>" + numSeguimiento + "</OrderID></OrderIDArray><ErrorLanguage>en_US</ErrorLanguage></GetOrdersRequest>", Encoding.UTF8, "application/xml");
                    HttpResponseMessage response = await client.PostAsync("https://api.ebay.com/ws/api.dll ", content);
                    var result = response.Content;
                    string stringResult = null;
                    // The body is read from a stream into one string, which is used by both the
                    // deserializer and errorString.
                    using (Stream receiveStream = await result.ReadAsStreamAsync())
                    using (StreamReader reader = new StreamReader(receiveStream))
                        stringResult = await reader.ReadToEndAsync();

                    var OrderXML = new EbayOrderXML();

                    // Deserialize throws when the root is not GetOrdersResponse in the eBay
                    // namespace or the XML is malformed. The outer catch then sets error to -1 and
                    // no states change. A reply without Order elements deserializes to an empty
                    // list, so CheckEstados receives no states.
                    XmlSerializer serializer = new XmlSerializer(typeof(EbayOrderXML));
                    using (TextReader reader = new StringReader(stringResult))
                        OrderXML = (EbayOrderXML)serializer.Deserialize(reader);

                    if (OrderXML != null)
                    {
                        errorString = errorString + Environment.NewLine + stringResult;
                        var _estados = new List<ClaseEstado>();

                        // Only the first order is used, even if several come back.
                        if (OrderXML.orderArray.order.Count > 0)
                        {
                            EbayOrderOrder order = OrderXML.orderArray.order.FirstOrDefault();

                            // The timestamps stay strings in the XML classes and are parsed here.
                            // A value without an offset, say 10:00, is taken as 10:00 UTC, and
                            // .DateTime gives 10:00 clock time with no conversion to local time. A
                            // malformed value throws into the outer catch.
                            if (order.shippedTime != null)
                            {
                                // Shipped is added before Payment, so the list starts with the
                                // shipment when both exist.
                                ClaseEstado estado1 = new ClaseEstado(GetTextoEstado("Shipped"), DateTimeOffset.Parse(order.shippedTime, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).DateTime);
                                estado1.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(estado1);
                            }

                            if (order.paidTime != null)
                            {
                                ClaseEstado estado2 = new ClaseEstado(GetTextoEstado("Payment"), DateTimeOffset.Parse(order.paidTime, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).DateTime);
                                estado2.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(estado2);
                            }

                            // All courier handling sits in its own try. A failure here is
                            // swallowed, and the shipped and payment states already added still
                            // reach CheckEstados. For example, tracking details present but no
                            // ShippedTime make DateTimeOffset.Parse(null) throw, which drops only
                            // the courier state.
                            try
                            {
                                if (order.transactionArray.transaction.Count > 0)
                                {
                                    var transaction = order.transactionArray.transaction.FirstOrDefault();
                                    // The constructors of the XML classes create each nested
                                    // object, so these checks pass even when the reply has no
                                    // ShippingDetails. The carrier and tracking strings can still
                                    // be null.
                                    if (transaction != null && transaction.shippingDetails != null && transaction.shippingDetails.shipmentTrackingDetails != null)
                                    {
                                        // The text is built line by line: the heading, then the
                                        // courier name and the tracking number, each only when
                                        // non-empty. In English, with carrier UPS and tracking
                                        // number X, it reads "Additional tracking information.",
                                        // "Courier: UPS" and "Tracking number: X" on three lines.
                                        string _texto = GetTextoEstado("ShippedCourier");

                                        if (!string.IsNullOrEmpty(transaction.shippingDetails.shipmentTrackingDetails.shippingCarrierUsed))
                                            _texto += Environment.NewLine + GetTextoEstado("ShippedCourierName") + transaction.shippingDetails.shipmentTrackingDetails.shippingCarrierUsed;

                                        if (!string.IsNullOrEmpty(transaction.shippingDetails.shipmentTrackingDetails.shipmentTrackingNumber))
                                            _texto += Environment.NewLine + GetTextoEstado("ShippedCourierTrackingNumber") + transaction.shippingDetails.shipmentTrackingDetails.shipmentTrackingNumber;

                                        // The courier state reuses the order's shipped time as its
                                        // date.
                                        ClaseEstado estado = new ClaseEstado(_texto, DateTimeOffset.Parse(order.shippedTime, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).DateTime);
                                        estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                        _estados.Add(estado);

                                        // This has its own try because ToLower on a null carrier
                                        // name throws. That exception is swallowed, which leaves
                                        // AddNewParserProvider as it was.
                                        try
                                        {
                                            // Maps the lower-cased carrier name reported by eBay
                                            // to the class name of the parser for that courier;
                                            // "deutsche post" and "dhl" share the DHL parser. A
                                            // name not listed leaves AddNewParserProvider with
                                            // whatever value it already held.
                                            switch (transaction.shippingDetails.shipmentTrackingDetails.shippingCarrierUsed.ToLower())
                                            {
                                                case "4px":                                         //4PX
                                                    AddNewParserProvider = "ClaseDeliver4px";
                                                    break;
                                                case "australia post":                              //Australia Post
                                                    AddNewParserProvider = "ClaseDeliverAustraliaPost";
                                                    break;
                                                case "bulgarian posts":                             //Bulgarian Posts
                                                    AddNewParserProvider = "ClaseDeliverBgpost";
                                                    break;
                                                case "china post":                                  //China Post
                                                    AddNewParserProvider = "ClaseDeliverChinaPost";
                                                    break;
                                                case "correos":                                     //Correos
                                                    AddNewParserProvider = "ClaseDeliverCorreosES";
                                                    break;
                                                case "deutsche post":                               //Deutsche Post
                                                    AddNewParserProvider = "ClaseDeliverDHL";
                                                    break;
                                                case "dhl":                                         //DHL
                                                    AddNewParserProvider = "ClaseDeliverDHL";
                                                    break;
                                                case "dhl global mail":                             //DHL eCommerce
                                                    AddNewParserProvider = "ClaseDeliverDHLeCommerce";
                                                    break;
                                                case "dpd":                                         //DPD
                                                    AddNewParserProvider = "ClaseDeliverDPD";
                                                    break;
                                                case "fedex":                                       //FedEx
                                                    AddNewParserProvider = "ClaseDeliverFedEx";
                                                    break;
                                                case "flyt":                                        //Flyt
                                                    AddNewParserProvider = "ClaseDeliverFlyt";
                                                    break;
                                                case "gls":                                         //GLS
                                                    AddNewParserProvider = "ClaseDeliverGLS";
                                                    break;
                                                case "hermes":                                      //Hermes
                                                    AddNewParserProvider = "ClaseDeliverHermes";
                                                    break;
                                                case "hong kong post":                              //Hong Kong Post
                                                    AddNewParserProvider = "ClaseDeliverHongKongPost";
                                                    break;
                                                case "japan post":                                  //Japan Post
                                                    AddNewParserProvider = "ClaseDeliverJapanPost";
                                                    break;
                                                case "lietuvos pastas":                             //Lietuvos Pastas
                                                    AddNewParserProvider = "ClaseDeliverLietuvosPastas";
                                                    break;
                                                case "nexive":                                      //Nexive
                                                    AddNewParserProvider = "ClaseDeliverNexive";
                                                    break;
                                                case "pbi":                                         //Pitney Bowes
                                                    AddNewParserProvider = "ClaseDeliverPitneyBowes";
                                                    break;
                                                case "post nl":                                     //PostNL
                                                    AddNewParserProvider = "ClaseDeliverPostNL";
                                                    break;
                                                case "poste italiane":                              //Poste Italiane
                                                    AddNewParserProvider = "ClaseDeliverPosteItaliane";
                                                    break;
                                                case "singapore post":                              //Singapore Post
                                                    AddNewParserProvider = "ClaseDeliverSingaporePost";
                                                    break;
                                                case "shunyou post":                                //SYTrack
                                                    AddNewParserProvider = "ClaseDeliverSytrack";
                                                    break;
                                                case "speedpak":                                    //Speedpak
                                                    AddNewParserProvider = "ClaseDeliverSpeedpak";
                                                    break;
                                                case "startrack":                                   //StarTrack Express
                                                    AddNewParserProvider = "ClaseDeliverStarTrackExpress";
                                                    break;
                                                case "topyou":                                      //TOPYOU
                                                    AddNewParserProvider = "ClaseDeliverTopyou";
                                                    break;
                                                case "yanwen":                                      //Yanwen
                                                    AddNewParserProvider = "ClaseDeliverYanwen";
                                                    break;
                                                case "yun express":                                 //YunExpress
                                                    AddNewParserProvider = "ClaseDeliverYunExpress";
                                                    break;
                                                case "ubi":                                         //UBI
                                                    AddNewParserProvider = "ClaseDeliverUBI";
                                                    break;
                                                case "uk mail":                                     //UK Mail
                                                    AddNewParserProvider = "ClaseDeliverUKMail";
                                                    break;
                                                case "ups":                                         //UPS
                                                    AddNewParserProvider = "ClaseDeliverUPS";
                                                    break;
                                                case "usps":                                        //USPS
                                                    AddNewParserProvider = "ClaseDeliverUSPS";
                                                    break;
                                                case "winit":                                       //Winit
                                                    AddNewParserProvider = "ClaseDeliverWinit";
                                                    break;
                                            }

                                            // The courier's tracking number, possibly null, is
                                            // recorded only when a parser name is set, so the two
                                            // values go together.
                                            if (!string.IsNullOrEmpty(AddNewParserProvider))
                                                AddNewParserNumSeg = transaction.shippingDetails.shipmentTrackingDetails.shipmentTrackingNumber;
                                        }
                                        catch { }

                                    }
                                }
                            }
                            catch { }
                        }

                        // This is called even when no order came back, in which case the list is
                        // empty.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    // The exception text goes in front of the diagnostics gathered so far, which
                    // hold the login presence and, if it was reached, the raw reply.
                    errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                // -2 marks an update skipped for lack of network: no request is made and the
                // states are unchanged.
                error = -2;
            }

            // Reached on every path, because the try catches all exceptions.
            isUpdating = false;
        }

        /// <summary>
        /// Passes only the English keyword to the base IsDelivered check.
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "delivered" });
        }

        /// <summary>
        /// Returns the first stored state, or null when none exist.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
                return estados.First();
            else
                return null;
        }

        /// <summary>
        /// Returns the text for a fixed English key in the language given by the first two letters
        /// of currentCulture. Czech, German, Italian, Spanish, French, Dutch, Polish and Portuguese
        /// have translations; any other prefix falls back to English, and an unknown key gives an
        /// empty string. For example, "Payment" with culture de-DE returns "Die Zahlung ist
        /// erfolgt".
        /// </summary>
        private string GetTextoEstado(string estado)
        {
            if (estado == "Shipped")
            {
                switch (currentCulture.Substring(0, 2))
                {
                    case "cs":
                        return "Zásilka byla provedena";
                    case "de":
                        return "Der Transport wurde durchgeführt";
                    case "it":
                        return "La spedizione è stata fatta";
                    case "es":
                        return "El envío se ha realizado";
                    case "fr":
                        return "L'envoi a été effectué";
                    case "nl":
                        return "De zending is gemaakt";
                    case "pl":
                        return "Przesyłka została dokonana";
                    case "pt":
                        return "O envio foi feito";
                }
                return "The shipment has been made";
            }
            if (estado == "Payment")
            {
                switch (currentCulture.Substring(0, 2))
                {
                    case "cs":
                        return "Platba byla provedena";
                    case "de":
                        return "Die Zahlung ist erfolgt";
                    case "it":
                        return "Il pagamento è stato effettuato";
                    case "es":
                        return "El pago ha sido realizado";
                    case "fr":
                        return "Le paiement a été effectué";
                    case "nl":
                        return "Betaling heeft plaatsgevonden";
                    case "pl":
                        return "Płatność została dokonana";
                    case "pt":
                        return "O pagamento foi efectuado";
                }
                return "Payment has been made";
            }
            // The heading used as the first line of the courier state.
            if (estado == "ShippedCourier")
            {
                switch (currentCulture.Substring(0, 2))
                {
                    case "cs":
                        return "Další informace o sledování";
                    case "de":
                        return "Zusätzliche Tracking-Informationen.";
                    case "it":
                        return "Informazioni aggiuntive per il monitoraggio.";
                    case "es":
                        return "Información adicional de seguimiento.";
                    case "fr":
                        return "Informations de suivi supplémentaires.";
                    case "nl":
                        return "Aanvullende traceerinformatie.";
                    case "pl":
                        return "Dodatkowe informacje o śledzeniu.";
                    case "pt":
                        return "Informação adicional de rastreio.";
                }
                return "Additional tracking information.";
            }
            // The label keys end in ": ", so Update appends the value directly after them.
            if (estado == "ShippedCourierTrackingNumber")
            {
                switch (currentCulture.Substring(0, 2))
                {
                    case "cs":
                        return "Sledovací číslo: ";
                    case "de":
                        return "Tracking-Nummer: ";
                    case "it":
                        return "Numero di tracciamento: ";
                    case "es":
                        return "Número de seguimiento: ";
                    case "fr":
                        return "Numéro de suivi: ";
                    case "nl":
                        return "Volgnummer: ";
                    case "pl":
                        return "Numer identyfikacyjny: ";
                    case "pt":
                        return "Número de rastreio: ";
                }
                return "Tracking number: ";
            }
            if (estado == "ShippedCourierName")
            {
                switch (currentCulture.Substring(0, 2))
                {
                    case "cs":
                        return "Kurýr: ";
                    case "de":
                        return "Kurier: ";
                    case "it":
                        return "Corriere: ";
                    case "es":
                        return "Proveedor: ";
                    case "fr":
                        return "Courrier: ";
                    case "nl":
                        return "Koerier: ";
                    case "pl":
                        return "Kurier: ";
                    case "pt":
                        return "Correio: ";
                }
                return "Courier: ";
            }
            return "";
        }
    }

    /// <summary>
    /// Root of the GetOrders reply. Each class below creates its nested object or list in its
    /// constructor, and the serializer replaces only what the XML contains, so the property chain
    /// used in Update does not hit null when an element is missing.
    /// </summary>
    [XmlRoot("GetOrdersResponse", Namespace = "urn:ebay:apis:eBLBaseComponents", IsNullable = false)]
    public class EbayOrderXML
    {
        [XmlElement("OrderArray")]
        public EbayOrderOrderArray orderArray { get; set; }

        public EbayOrderXML()
        {
            orderArray = new EbayOrderOrderArray();
        }
    }

    /// <summary>
    /// Each repeated Order element becomes one list item, with no wrapper element between them;
    /// Update reads only the first.
    /// </summary>
    public class EbayOrderOrderArray
    {
        [XmlElement("Order")]
        public List<EbayOrderOrder> order { get; set; }

        public EbayOrderOrderArray()
        {
            order = new List<EbayOrderOrder>();
        }
    }

    /// <summary>
    /// The times are kept as the raw strings from the XML and are null when the element is absent;
    /// Update parses them as UTC.
    /// </summary>
    public class EbayOrderOrder
    {
        [XmlElement("PaidTime")]
        public string paidTime { get; set; }

        [XmlElement("ShippedTime")]
        public string shippedTime { get; set; }

        [XmlElement("TransactionArray")]
        public EbayOrderTransactionArray transactionArray { get; set; }

        public EbayOrderOrder()
        {
            transactionArray = new EbayOrderTransactionArray();
        }
    }

    /// <summary>
    /// Each Transaction element becomes one list item; Update uses only the first.
    /// </summary>
    public class EbayOrderTransactionArray
    {
        [XmlElement("Transaction")]
        public List<EbayOrderTransaction> transaction { get; set; }

        public EbayOrderTransactionArray()
        {
            transaction = new List<EbayOrderTransaction>();
        }
    }

    /// <summary>
    /// Its constructor presets ShippingDetails, so the courier checks in Update find an object even
    /// when the element is missing.
    /// </summary>
    public class EbayOrderTransaction
    {
        [XmlElement("ShippingDetails")]
        public EbayOrderShippingDetails shippingDetails { get; set; }

        public EbayOrderTransaction()
        {
            shippingDetails = new EbayOrderShippingDetails();
        }
    }

    /// <summary>
    /// Its constructor presets the tracking details object for the same reason.
    /// </summary>
    public class EbayOrderShippingDetails
    {
        [XmlElement("ShipmentTrackingDetails")]
        public EbayOrderShipmentTrackingDetails shipmentTrackingDetails { get; set; }

        public EbayOrderShippingDetails()
        {
            shipmentTrackingDetails = new EbayOrderShipmentTrackingDetails();
        }
    }

    /// <summary>
    /// These two strings have no defaults and are null when their elements are absent. Update tests
    /// both with IsNullOrEmpty before adding them to the courier text.
    /// </summary>
    public class EbayOrderShipmentTrackingDetails
    {
        [XmlElement("ShippingCarrierUsed")]
        public string shippingCarrierUsed { get; set; }

        [XmlElement("ShipmentTrackingNumber")]
        public string shipmentTrackingNumber { get; set; }
    }
}
