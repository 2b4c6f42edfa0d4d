/*
 * Scrapes a parcel tracking page for an optional estimated delivery date and a list of events.
 * Update fetches the page for numSeguimiento and reads the text of the estimated-delivery element
 * into timeEstimated inside its own try, so a failure there leaves timeEstimated unchanged and
 * parsing goes on. It then walks each "tracking-event row" after the last "tracking-events-list"
 * marker. A date cell and a time cell are merged into one DateTime, and the description becomes
 * the status. The states go to CheckEstados, and error is 0 on success, -1 after an exception and
 * -2 when offline.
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
using System.Threading.Tasks;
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
   public class ClaseDeliverYodel : ClaseDeliverParser
   {
       /// <summary>
       /// 
       /// </summary>
       public ClaseDeliverYodel() : base(false, false, false, false, false, false)
       {
           Initialize();
       }

       /// <summary>
       /// 
       /// </summary>
       /// <param name="nombre"></param>
       /// <param name="numSeguimiento"></param>
       public ClaseDeliverYodel(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
       {
           Initialize();
       }

       private void Initialize()
       {
           // Both the browser URL and the page Update fetches are built from the tracking number.
           urlToNavigate = "https://www.yodel.co.uk/tracking/" + numSeguimiento;
           nombreProv = "Yodel";
           pathImage = "ms-appx:///Assets/Icons/yodel-icon.png";
           providerColorBackground = "#FF99CC01";
           providerColorForeground = "#FFFFFFFF";
       }

       public override void ChangeDataURL()
       {
           urlToNavigate = "https://www.yodel.co.uk/tracking/" + numSeguimiento;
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
                   var handler = new HttpClientHandler();
                   handler.AutomaticDecompression = DecompressionMethods.GZip;
                   var httpClient = new System.Net.Http.HttpClient(handler)
                   {
                       DefaultRequestHeaders = {
                           { "Accept-Encoding", "gzip" },
                           { "User-Agent", App.agent },
                           { "Host", "www.yodel.co.uk" },
                           { "Connection", "Keep-Alive" }
                       }
                   };

                   var response = await httpClient.GetAsync("https://www.yodel.co.uk/tracking/" + numSeguimiento);

                   System.Net.Http.HttpContent content2 = response.Content;
                   string result = null;
                   var stream = await content2.ReadAsStreamAsync();
                   using (var reader = new StreamReader(stream))
                   {
                       result = await reader.ReadToEndAsync();
                   }
                   if (!string.IsNullOrEmpty(result))
                   {
                       // The raw page is kept so the catch block can prefix any exception text to
                       // it.
                       errorString = result;

                       List<ClaseEstado> _estados = new List<ClaseEstado>();

                       // Using LastIndexOf means events are taken after the last marker on the
                       // page. If the marker is absent, -1 + 1 gives 0 and the whole page is
                       // searched.
                       var substr = result.Substring(result.LastIndexOf("tracking-events-list") + 1);

                       // The estimate is optional. The empty catch below swallows any failure to
                       // find or parse it.
                       if (result.Contains("estimated-delivery-date"))
                       {
                           try
                           {
                               // The text is narrowed step by step: first to the value div, then
                               // past its opening tag, then up to its closing "</div>".
                               var auxString = result.Substring(result.IndexOf("estimated-delivery-date"));

                               auxString = auxString.Substring(auxString.IndexOf("estimated-delivery-date-value parcel-status-value"));
                               auxString = auxString.Substring(auxString.IndexOf(">") + 1);

                               auxString = auxString.Substring(0, auxString.IndexOf("</div>")).Trim();
                               // Drops the first word, then strips the ordinal suffixes so the
                               // text parses, e.g. "Friday 21st March" becomes "21 March". Only
                               // suffixes that follow a digit are removed, so "August" stays whole.
                               auxString = System.Text.RegularExpressions.Regex.Replace(auxString.Substring(auxString.IndexOf(" ") + 1), @"(\d)(st|nd|rd|th) ", "$1 ");

                               // The text has no year, so DateTimeOffset.Parse fills in the
                               // current year.
                               var dateOfferSet = DateTimeOffset.Parse(auxString, new CultureInfo("en"));

                               timeEstimated = dateOfferSet.DateTime;
                           }
                           catch { }
                       }

                       var index = substr.IndexOf("tracking-event row");
                       // Each pass searches only the text after the previous event's description,
                       // so every event is read once.
                       while (index != -1)
                       {

                           substr = substr.Substring(index);

                           DateTime fecha = new DateTime();

                           substr = substr.Substring(substr.IndexOf("tracking-event-date-year"));
                           substr = substr.Substring(substr.IndexOf(">") + 1);
                           // This is the date cell, parsed with the German culture. Only its date
                           // part is kept at the merge below.
                           DateTimeOffset dateOfferSet = DateTimeOffset.Parse(substr.Substring(0, substr.IndexOf("</div>")).Trim(), new CultureInfo("de"));

                           fecha = dateOfferSet.DateTime;

                           substr = substr.Substring(substr.IndexOf("tracking-event-date-time"));
                           substr = substr.Substring(substr.IndexOf(">") + 1);
                           // This is the time cell, also parsed with the German culture. Only its
                           // hour, minute and second are used.
                           DateTimeOffset aux2 = DateTimeOffset.Parse(substr.Substring(0, substr.IndexOf("</div>")).Trim(), new CultureInfo("de"));

                           // A time of exactly 00:00 becomes 00:01, for example "00:00" gives
                           // 00:01:00, while "14:05" stays 14:05:00. Seconds are kept as parsed.
                           var aux3 = new TimeSpan(aux2.Hour, aux2.Hour == 0 && aux2.Minute == 0 ? 1 : aux2.Minute, aux2.Second);
                           // The time of day from the date cell is discarded and replaced by the
                           // time cell's value.
                           fecha = fecha.Date + aux3;

                           // After the description marker, the text from the next ">" up to
                           // "</div>" is trimmed and becomes the status.
                           substr = substr.Substring(substr.IndexOf("tracking-event-description") + 1);
                           substr = substr.Substring(substr.IndexOf(">") + 1);

                           var aux4 = new ClaseEstado(substr.Substring(0, substr.IndexOf("</div>")).Trim(), fecha);
                           aux4.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                           _estados.Add(aux4);

                           index = substr.IndexOf("tracking-event row");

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
               // No request is made when the network is unavailable.
               error = -2;
           }
           isUpdating = false;
       }

       public override bool IsEntregado()
       {
           // Delivery is decided by IsDelivered with the single keyword "delivered".
           return IsDelivered(new List<string>() { "delivered" }, null);
       }

       public override ClaseEstado GetClaseEstadoActual()
       {
           // Returns the first stored state, or null when there are none.
           if (estados.Count > 0)
           {
               return estados.First();
           }
           return null;
       }
   }
}
