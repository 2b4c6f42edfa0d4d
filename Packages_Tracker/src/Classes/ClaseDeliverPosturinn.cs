/*
 * Tracks an Iceland Post shipment through a JSON endpoint and turns each tracking event into a
 * ClaseEstado. Update first fetches the site home page so that the handler's cookie container
 * receives an ASP.NET_SessionId. It copies that value into an explicit Cookie header and then
 * posts the number and a language code to the tracker endpoint. The JSON reply is deserialized
 * into PackagePosturinn, PosturinnPackage and PosturinnTrackingDataModifiedList. Their string day,
 * month, year and time fields are assembled into dates before CheckEstados receives the list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Globalization;
using System.Linq;
using Packages_Tracker;

namespace Classes
{
  [DataContract()]
  public class ClaseDeliverPosturinn : ClaseDeliverParser
  {
    public ClaseDeliverPosturinn() : base(false, false, false, false, false, false)
    {
      Initialize();
    }

    public ClaseDeliverPosturinn(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
    {
      Initialize();
    }

    /// <summary>
    /// The tracking number is part of urlToNavigate, so ChangeDataURL rebuilds it at each Update
    /// from the current numSeguimiento.
    /// </summary>
    private void Initialize()
    {
      urlToNavigate = "https://www.postur.is/einstaklingar/senda-pakka-innanlands/finna-sendingu/?TrackingNumber=" + numSeguimiento;
      nombreProv = "Pósturinn - Iceland Post";
      pathImage = "ms-appx:///Assets/Icons/posturinn-icon.png";
      providerColorBackground = "#FFB2281B";
      providerColorForeground = "#FFFFFFFF";
    }

    public override void ChangeDataURL()
    {
      urlToNavigate = "https://www.postur.is/einstaklingar/senda-pakka-innanlands/finna-sendingu/?TrackingNumber=" + numSeguimiento;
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
                        AutomaticDecompression = DecompressionMethods.GZip
                    };

                    var cookies = new CookieContainer();

                    HttpClient client = new HttpClient(handler);
                    // The container is attached before the first request, because
                    // HttpClientHandler rejects property changes once it has started sending.
                    handler.CookieContainer = cookies;

                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.postur.is");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The response is ignored; this request only serves to obtain the session
                    // cookie read below.
                    await client.GetAsync("http://www.postur.is/");

                    var uri = new Uri("http://www.postur.is/");
                    var siteCookies = cookies.GetCookies(uri).Cast<Cookie>();
                    var idr = "";

                    // If several cookies named ASP.NET_SessionId exist, the last one wins; with
                    // none, idr stays empty and the header carries an empty session value.
                    foreach (Cookie cookie in siteCookies)
                    {
                        if (cookie.Name == "ASP.NET_SessionId")
                        {
                            idr = cookie.Value;
                        }
                    }

                    var culture = App.currentCulture;

                    client.DefaultRequestHeaders.Add("Cookie", "ASP.NET_SessionId=" + idr);

                    // Any culture string containing "is", such as "is-IS", sends IS; others, such
                    // as "en-US", send EN.
                    var data = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("number", numSeguimiento),
                        new KeyValuePair<string, string>("lang", culture.ToLower().Contains("is") ? "IS" : "EN"),
                    });

          var respuesta2 = await client.PostAsync("https://www.postur.is/Umbraco/Surface/PackageTrackerApi/Handle", data);

          var content2 = respuesta2.Content;
          string cs2 = null;
          Stream stream2 = await content2.ReadAsStreamAsync();

          using (var reader = new StreamReader(stream2))
          {
            cs2 = await reader.ReadToEndAsync();
          }

          if (!string.IsNullOrEmpty(cs2))
          {
            errorString = cs2;
            List<ClaseEstado> _estados = new List<ClaseEstado>();

            var pack = JsonConvert.DeserializeObject<PackagePosturinn>(cs2);

            // A null result skips parsing, but pack.package must be present or the null access
            // throws into the catch; an empty event list leads to CheckEstados with an empty list.
            if (pack != null && pack.package.TrackingDataModifiedList.Count > 0)
            {
              foreach (var transito in pack.package.TrackingDataModifiedList)
              {
                int month = 0;

                // Month arrives as a three-letter Icelandic abbreviation. Text outside these
                // twelve cases leaves month at 0, so the DateTime constructor below throws and the
                // update ends with error -1.
                switch (transito.Month.ToLower())
                {
                  //Jan-Feb-Mar-Apr-Maí-Jún-Júl-Ágú-Sep-Okt-Nóv-Des
                  case "jan":
                    month = 1;
                    break;
                  case "feb":
                    month = 2;
                    break;
                  case "mar":
                    month = 3;
                    break;
                  case "apr":
                    month = 4;
                    break;
                  case "maí":
                    month = 5;
                    break;
                  case "jún":
                    month = 6;
                    break;
                  case "júl":
                    month = 7;
                    break;
                  case "ágú":
                    month = 8;
                    break;
                  case "sep":
                    month = 9;
                    break;
                  case "okt":
                    month = 10;
                    break;
                  case "nóv":
                    month = 11;
                    break;
                  case "des":
                    month = 12;
                    break;
                }

                // Year and Day must be numeric strings; Convert.ToInt32 throws on other text, and
                // a day that does not exist in the month also throws.
                var datePart = new DateTime(Convert.ToInt32(transito.Year), month, Convert.ToInt32(transito.Day));

                // Time is parsed with the device culture and only its hours, minutes and seconds
                // are kept; midnight is nudged forward, so "00:00" gives 00:01:00 and "09:15"
                // gives 09:15:00.
                var timeOfDay = DateTimeOffset.Parse(transito.Time, System.Globalization.CultureInfo.CurrentCulture);

                var timeOfDay2 = new TimeSpan(timeOfDay.Hour, (timeOfDay.Hour == 0 && timeOfDay.Minute == 0) ? 1 : timeOfDay.Minute, timeOfDay.Second);

                datePart = datePart.Date + timeOfDay2;

                var estadoEnt = transito.Description;
                var dateEnt = datePart;

                // Description becomes the state text, and Location is resolved to coordinates
                // together with the event date.
                ClaseEstado clase_estado = new ClaseEstado(estadoEnt, dateEnt, await GetCoordinatesFromLugar(datePart, transito.Location));

                clase_estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                _estados.Add(clase_estado);
              }
            }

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

      foreach (ClaseEstado ce in estados)
      {
        // Delivered when any state text contains "delivered" or the Icelandic "afhent", compared
        // in lower case.
        if (!string.IsNullOrEmpty(ce.estado) && (ce.estado.ToLower().Contains("delivered") || ce.estado.ToLower().Contains("afhent")))
        {
          return true;
        }
      }

      return false;
    }

    public override ClaseEstado GetClaseEstadoActual()
    {
      if (estados.Count > 0)
      {
        return estados.Last();
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Parameterless overload that calls the base GetLocations with false.
    /// </summary>
    public List<ClaseLocation> GetLocations()
    {
      return base.GetLocations(false);
    }
  }


  /// <summary>
  /// Root of the JSON reply; Json.NET fills package from the matching property of the reply.
  /// </summary>
  public class PackagePosturinn
  {
    public PosturinnPackage package { get; set; }
  }

  public class PosturinnPackage
  {
    public string DestinationText { get; set; }
    public List<PosturinnTrackingDataModifiedList> TrackingDataModifiedList { get; set; }
  }

  /// <summary>
  /// One tracking event; every part arrives as a string and is converted in Update.
  /// </summary>
  public class PosturinnTrackingDataModifiedList
  {
    public string Day { get; set; }
    public string Month { get; set; }
    public string Year { get; set; }
    public string Time { get; set; }
    public string Location { get; set; }
    public string Description { get; set; }
  }
}
