/*
 * Fetches a waybill's history from a JSON endpoint and turns it into ClaseEstado entries. Update
 * returns early with error -2 when offline. Otherwise it posts a one-element JSON array holding
 * the tracking number with browser-like headers, reads the body through GetContent and
 * deserializes it into a list of PackageYTO. Only the first package is used: each of its
 * YTOWaybillProcessInfo entries gives opName as the status and description as the observacion, and
 * the list goes to CheckEstados. The browser URL is fixed and never includes the tracking number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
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
   public class ClaseDeliverYTO : ClaseDeliverParser
   {
       /// <summary>
       /// 
       /// </summary>
       public ClaseDeliverYTO() : base(false, false, false, false, false, false)
       {
           Initialize();
       }

       /// <summary>
       /// 
       /// </summary>
       /// <param name="nombre"></param>
       /// <param name="numSeguimiento"></param>
       public ClaseDeliverYTO(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
       {
           Initialize();
       }

       private void Initialize()
       {
           urlToNavigate = "https://www.yto.net.cn/tracesimple.html/";
           nombreProv = "YTO Express";
           pathImage = "ms-appx:///Assets/Icons/ytoexpress-icon.png";
           providerColorBackground = "#FF4B168E";
           providerColorForeground = "#FFFFFFFF";
       }

       public override void ChangeDataURL()
       {
           urlToNavigate = "https://www.yto.net.cn/tracesimple.html/";
       }

       public override async Task Update(bool manualUpdate = false)
       {
           // This path clears isUpdating itself because it returns before the last line.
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

               var handler = new HttpClientHandler
               {
                   AutomaticDecompression = DecompressionMethods.GZip
               };

               var httpClient = new System.Net.Http.HttpClient(handler);
               httpClient.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
               httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
               httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
               httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
               httpClient.DefaultRequestHeaders.Add("Origin", "https://www.yto.net.cn");
               httpClient.DefaultRequestHeaders.Add("Referer", "https://www.yto.net.cn/tracesimple.html/");
               httpClient.DefaultRequestHeaders.Add("Set-Fetch-Dest", "empty");
               httpClient.DefaultRequestHeaders.Add("Set-Fetch-Mode", "cors");
               httpClient.DefaultRequestHeaders.Add("Set-Fetch-Site", "same-origin");

               // Formato JSON
               var content = new StringContent($"[\"{numSeguimiento}\"]", Encoding.UTF8, "application/json");

               // For a tracking number X, the body sent is ["X"].
               var response = await httpClient.PostAsync(
                   "https://www.yto.net.cn/ec/order/gwWaybillInfoList", content);

               var result = await GetContent(response, false, "UTF-8", false);

               // An empty body ends the update with error -1, and CheckEstados is not called.
               if (string.IsNullOrEmpty(result))
               {
                   isUpdating = false;
                   error = -1;
                   return;
               }

               errorString = result; // para depuración

               List<ClaseEstado> _estados = new List<ClaseEstado>();
               var json = JsonConvert.DeserializeObject<List<PackageYTO>>(result);

               // Throwing sends a null or empty list into the catch, which records the exception
               // and sets error to -1.
               if (json == null || json.Count == 0)
                   throw new Exception();

               // Any packages after the first are ignored. A null waybillProcessInfo throws in the
               // foreach and ends the update in the catch.
               var _estadoActual = json.First();
               foreach (var i in _estadoActual.waybillProcessInfo)
               {
                   // opTime is parsed with the Polish culture and the offset is dropped. A parse
                   // failure throws into the catch and discards every entry.
                   var parsedDate = DateTimeOffset.Parse(i.opTime, new CultureInfo("pl"));
                   var fecha = parsedDate.DateTime;

                   var aux = new ClaseEstado(i.opName, fecha);
                   aux.observacion = i.description;
                   aux.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                   _estados.Add(aux);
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
           return IsDelivered(new List<string>() { "delivered" }, null);
       }

       public override ClaseEstado GetClaseEstadoActual()
       {
           // Returns null both when estados is null and when it is empty.
           return estados?.FirstOrDefault();
       }
   }

    /// <summary>
    /// Newtonsoft.Json matches JSON property names to these properties without regard to case, and
    /// JSON fields that have no matching property are skipped.
    /// </summary>
    public class PackageYTO
    {
        public List<YTOWaybillProcessInfo> waybillProcessInfo { get; set; }
    }

    /// <summary>
    /// These three strings are the only fields read from each history entry.
    /// </summary>
    public class YTOWaybillProcessInfo
    {
        public string opTime { get; set; }
        public string opName { get; set; }
        public string description { get; set; }
    }

}
