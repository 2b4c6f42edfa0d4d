/*
 * Tracks a freight shipment by posting its number as form data to an XML service and deserializing
 * the reply. Update decodes the body with the charset from the Content-Type header when one is
 * given, cuts the text at the SHIPMENTS root and deserializes it into YRCXML with XmlSerializer.
 * Each YRCShipment yields one ClaseEstado built from its current status message and date. It also
 * overwrites timeEstimated with its estimated delivery date and ORs its delivered check into
 * auxBool, which IsEntregado returns. The browser URL built by Initialize and ChangeDataURL is
 * separate from the API endpoint that Update posts to.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Packages_Tracker;

namespace Classes
{
   /// <summary>
   /// 
   /// </summary>
   /// 
   [DataContract]
   public class ClaseDeliverYRC : ClaseDeliverParser
   {
       /// <summary>
       /// 
       /// </summary>
       public ClaseDeliverYRC() : base(false, false, false, false, false, false)
       {
           Initialize();
       }

       /// <summary>
       /// 
       /// </summary>
       /// <param name="nombre"></param>
       /// <param name="numSeguimiento"></param>
       public ClaseDeliverYRC(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
       {
           Initialize();
       }

       /// <summary>
       /// Shared by both constructors. The browser URL marks the tracking number as a PRO reference
       /// type.
       /// </summary>
       private void Initialize()
       {
           urlToNavigate = "https://my.yrc.com/tools/track/shipments?referenceNumber=" + numSeguimiento + "&referenceNumberType=PRO";
           nombreProv = "YRC";
           pathImage = "ms-appx:///Assets/Icons/yrc-icon.png";
           providerColorBackground = "#FF004B8D";
           providerColorForeground = "#FFF89829";
       }

       public override void ChangeDataURL()
       {
           urlToNavigate = "https://my.yrc.com/tools/track/shipments?referenceNumber=" + numSeguimiento + "&referenceNumberType=PRO";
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

                   var handler = new HttpClientHandler
                   {
                       AutomaticDecompression = DecompressionMethods.GZip
                   };

                   var httpClient = new System.Net.Http.HttpClient(handler);
                   httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                   httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                   httpClient.DefaultRequestHeaders.Add("Host", "my.yrc.com");
                   httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");


                   FormUrlEncodedContent formContent = new FormUrlEncodedContent(new[]
                   {
                       new KeyValuePair<string, string>("PRONumber", numSeguimiento),
                       new KeyValuePair<string, string>("xml", "y")
                   });

                   // The service is sent two form fields: PRONumber holds the tracking number and
                   // xml is "y".
                   HttpResponseMessage response = await httpClient.PostAsync("http://my.yrc.com/dynamic/national/servlet?CONTROLLER=com.rdwy.ec.rextracking.http.controller.PublicTrailerHistoryAPIController", formContent);

                   System.Net.Http.HttpContent content2 = response.Content;
                   string result = null;
                   // When the header names a charset, that encoding decodes the body, with
                   // byte-order-mark detection left on. Otherwise StreamReader falls back to its
                   // default decoding.
                   if (response.Content.Headers.ContentType.CharSet != null)
                   {
                       var stream = await content2.ReadAsStreamAsync();
                       using (var reader = new StreamReader(stream, Encoding.GetEncoding(response.Content.Headers.ContentType.CharSet), true))
                       {
                           result = await reader.ReadToEndAsync();
                       }
                   }
                   else
                   {
                       var stream = await content2.ReadAsStreamAsync();
                       using (var reader = new StreamReader(stream))
                       {
                           result = await reader.ReadToEndAsync();
                       }
                   }
                   if (!string.IsNullOrEmpty(result))
                   {
                       // The raw reply is kept so the catch block can prefix any exception text to
                       // it.
                       errorString = result;

                       List<ClaseEstado> _estados = new List<ClaseEstado>();

                       // Anything before the root element is dropped so the serializer starts at
                       // SHIPMENTS. If the tag is missing, IndexOf gives -1, Substring throws, and
                       // the catch sets error to -1.
                       var index = result.IndexOf("<SHIPMENTS>");

                       result = result.Substring(index);

                       var b = new YRCXML();
                       XmlSerializer serializer = new XmlSerializer(typeof(YRCXML));
                       using (TextReader textReader = new StringReader(result))
                       {
                           b = (YRCXML)serializer.Deserialize(textReader);
                       }


                       // There is one state per SHIPMENT element, taken from its current status
                       // only, so the list never holds an event history.
                       foreach (var i in b.shipments)
                       {
                           // This is an OR, so auxBool stays true once any shipment reads
                           // "delivered" in any letter case. A shipment with no status code throws
                           // here and ends the update in the catch.
                           auxBool = auxBool || i.currentStatusCode.ToLower() == "delivered";

                           // Each shipment overwrites timeEstimated, so with several shipments the
                           // last one wins. An empty or unparsable date throws into the catch.
                           var dateOfferSet = DateTimeOffset.Parse(i.estimatedDeliveryDate, new CultureInfo("en"));
                           DateTime _estimatedDeliveryDate = dateOfferSet.DateTime;
                           timeEstimated = _estimatedDeliveryDate;

                           dateOfferSet = DateTimeOffset.Parse(i.currentStatusDate, new CultureInfo("en"));
                           DateTime _currentStatusDate = dateOfferSet.DateTime;

                           // This two-argument ClaseEstado takes no coordinates, unlike the
                           // scraping trackers.
                           var aux = new ClaseEstado(i.currentStatusMessage, _currentStatusDate);
                           aux.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                           _estados.Add(aux);
                       }

                       CheckEstados(_estados, manualUpdate);
                   }
               }
               catch (Exception ex)
               {
                   errorString = "ex:" + ex.ToString() + System.Environment.NewLine + errorString;
                   error = -1;
               }
           }
           else
           {
               error = -2;
           }
           isUpdating = false;
       }

       /// <summary>
       /// Delivery comes from the flag that Update sets, not from IsDelivered over the state texts.
       /// </summary>
       public override bool IsEntregado()
       {
           return auxBool;
       }

       public override ClaseEstado GetClaseEstadoActual()
       {
           if (estados.Count > 0)
           {
               return estados.First();
           }
           return null;
       }

       public List<ClaseLocation> GetLocations()
       {
           return base.GetLocations(false);
       }
   }

   /// <summary>
   /// Root type for XmlSerializer. The list starts empty, so a reply with no SHIPMENT elements
   /// leaves it empty and the loop in Update adds nothing.
   /// </summary>
   [XmlRoot("SHIPMENTS")]
   public class YRCXML
   {
       [XmlElement("SHIPMENT")]
       public List<YRCShipment> shipments { get; set; }

       public YRCXML()
       {
           shipments = new List<YRCShipment>();
       }
   }

   /// <summary>
   /// Each property binds to the child element of the same name and stays as raw text. Update reads
   /// only currentStatusCode, currentStatusDate, currentStatusMessage and estimatedDeliveryDate,
   /// and parses the two dates itself.
   /// </summary>
   public class YRCShipment
   {
       [XmlElement("returnCode")]
       public string returnCode { get; set; }
       [XmlElement("returnMessage")]
       public string returnMessage { get; set; }
       [XmlElement("freightBillNumber")]
       public string freightBillNumber { get; set; }
       [XmlElement("referenceNumber")]
       public string referenceNumber { get; set; }
       [XmlElement("originCity")]
       public string originCity { get; set; }
       [XmlElement("originState")]
       public string originState { get; set; }
       [XmlElement("originZip")]
       public string originZip { get; set; }
       [XmlElement("destinationCity")]
       public string destinationCity { get; set; }
       [XmlElement("destinationState")]
       public string destinationState { get; set; }
       [XmlElement("destinationZip")]
       public string destinationZip { get; set; }
       [XmlElement("pickupDate")]
       public string pickupDate { get; set; }
       [XmlElement("deliveredDate")]
       public string deliveredDate { get; set; }
       [XmlElement("tenderCode")]
       public string tenderCode { get; set; }
       [XmlElement("currentStatusCode")]
       public string currentStatusCode { get; set; }
       [XmlElement("currentStatusDate")]
       public string currentStatusDate { get; set; }
       [XmlElement("currentStatusMessage")]
       public string currentStatusMessage { get; set; }
       [XmlElement("estimatedDeliveryDate")]
       public string estimatedDeliveryDate { get; set; }

       /// <summary>
       /// XmlSerializer needs a public parameterless constructor to create instances.
       /// </summary>
       public YRCShipment() { }
   }
}
