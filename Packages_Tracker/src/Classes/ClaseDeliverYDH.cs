/*
 * Tracks a shipment by scraping an HTML tracking page for its timeline entries. Both constructors
 * call Initialize, which sets the browser URL, display name, icon and colours. Update rebuilds the
 * URL, sends one GET to the query page and a second one carrying the tracking number and a
 * language cookie, then cuts each timeline list item into a date, a place and a status. Each item
 * becomes a ClaseEstado tagged with the provider fields, and the whole list is passed to
 * CheckEstados. error is 0 on success, -1 after any exception and -2 when no network is reported.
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
   public class ClaseDeliverYDH : ClaseDeliverParser
   {
       /// <summary>
       /// 
       /// </summary>
       public ClaseDeliverYDH() : base(false, false, false, false, false, false)
       {
           Initialize();
       }

       /// <summary>
       /// 
       /// </summary>
       /// <param name="nombre"></param>
       /// <param name="numSeguimiento"></param>
       public ClaseDeliverYDH(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
       {
           Initialize();
       }

       /// <summary>
       /// Shared by both constructors so every instance gets the same provider fields, which Update
       /// later copies onto each ClaseEstado through AddCaracteristics.
       /// </summary>
       private void Initialize()
       {
           urlToNavigate = "https://www.ydhex.com/tools/inquire?number=" + numSeguimiento;
           nombreProv = "YDH";
           pathImage = "ms-appx:///Assets/Icons/ydh-icon.png";
           providerColorBackground = "#FF0070C4";
           providerColorForeground = "#FFFFFFFF";
       }

       /// <summary>
       /// Update calls this first, so a tracking number changed after construction is reflected in
       /// the URL.
       /// </summary>
       public override void ChangeDataURL()
       {
           urlToNavigate = "https://www.ydhex.com/tools/inquire?number=" + numSeguimiento;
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
                   httpClient.DefaultRequestHeaders.Add("Host", "track.ydhex.com");
                   httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                   // The second GetAsync replaces this response, so only the second page is ever
                   // read.
                   var response = await httpClient.GetAsync("https://track.ydhex.com/track_query.aspx");

                   // This header is added after the first request, so only the second request
                   // carries the cookie.
                   httpClient.DefaultRequestHeaders.Add("Cookie", "i18next=en");

                       response = await httpClient.GetAsync("https://track.ydhex.com/track_query.aspx?track_number=" + numSeguimiento);

                   System.Net.Http.HttpContent content2 = response.Content;
                   string result = null;
                   var stream = await content2.ReadAsStreamAsync();
                   using (var reader = new StreamReader(stream))
                   {
                       result = await reader.ReadToEndAsync();
                   }
                   if (!string.IsNullOrEmpty(result))
                   {
                       // The raw page is kept so the catch block can prefix the exception text to
                       // it.
                       errorString = result;
                       List<ClaseEstado> _estados = new List<ClaseEstado>();

                       // If the marker is missing, IndexOf returns -1 and the +1 makes it 0, so
                       // the whole page is scanned.
                       String stringConsulta = result.Substring(result.IndexOf("vertical-timeline") + 1);

                       var index = stringConsulta.IndexOf("<li>");
                       while (index != -1)
                       {
                           stringConsulta = stringConsulta.Substring(index);

                           DateTime fecha = new DateTime();
                           string estado = "";
                           string observacion = "";

                           // Each item is read as three icon tags: the date follows the first
                           // "</i>", the place follows the second and the status follows the third
                           // up to "</li". For example "<li><i></i> Mar 3, 2021 10:00 <i></i> Hub
                           // A <i></i> Departed</li>" gives the date "Mar 3, 2021 10:00", the
                           // observacion "Hub A" and the estado "Departed".
                           stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("</i>") + 4);

                           // The date is parsed with the English culture and the offset is
                           // dropped. A parse failure throws into the catch, so one bad entry
                           // discards the whole update.
                           fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("<i")).Trim(), new CultureInfo("en")).DateTime;
                           stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("</i>") + 4);

                           observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("<i")).Trim();
                           stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("</i>") + 4);
                           estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</li")).Trim();

                           // The place text and the date are turned into coordinates for each
                           // entry before the state is built.
                           var aux = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, observacion));
                           aux.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                           _estados.Add(aux);

                           index = stringConsulta.IndexOf("<li>");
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
           return IsDelivered(new List<string>() { "delivered" }, null);
       }

       /// <summary>
       /// Returns the first stored state, or null when there are none.
       /// </summary>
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
}
