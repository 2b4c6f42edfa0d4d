/*
 * Tracks an Eco Scooting shipment by calling a JSON tracking endpoint and turning each returned
 * status into a ClaseEstado. Both constructors run Initialize, which sets the provider name, icon,
 * colours and browser link. Update rebuilds the link and requests the API. It fills receiver
 * details from the first details entry and hands the collected states to the base CheckEstados.
 * Results are reported through shared base fields: error is 0 on success, -1 after an exception
 * and -2 when no network is seen, and isUpdating is cleared at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Linq;
using System.Runtime.Serialization;
using Packages_Tracker;

namespace Classes
{
  [DataContract]
  public class ClaseDeliverEcoScooting : ClaseDeliverParser
  {
    public ClaseDeliverEcoScooting()
      : base(false, false, false, false, false, false)
    {
      this.Initialize();
    }

    public ClaseDeliverEcoScooting(string nombre, string numSeguimiento)
      : base(nombre, numSeguimiento)
    {
      this.Initialize();
    }

    private void Initialize()
    {
      // The browser link embeds the tracking number; ChangeDataURL repeats this assignment so the
      // link follows the current numSeguimiento at each Update.
      urlToNavigate = "https://play.ecoscooting.com/tracking/"+ numSeguimiento;
      nombreProv = "Eco Scooting";
      pathImage = "ms-appx:///Assets/Icons/ecoscooting-icon.png";
      providerColorBackground = "#FF37B207";
      providerColorForeground = "#FFFFFFFF";
    }
      
    public override void ChangeDataURL()
    {
      urlToNavigate = "https://play.ecoscooting.com/tracking/" + numSeguimiento;
    }

    public override async Task Update(bool manualUpdate = false)
    {
      if (NetworkStatusMonitor.GetIsNetworkAvailable())
      {
        try
        {
          this.error = 0;
          this.isUpdating = true;
          this.isUpdated = false;
          this.ChangeDataURL();
          var language = App.currentCulture.Substring(0, 2);
          var clientHandler = new HttpClientHandler
          {
            AutomaticDecompression = DecompressionMethods.GZip
          };
          // The headers present the request as coming from the play.ecoscooting.com page to the
          // API host on port 3002, and the handler decompresses gzip responses.
          HttpClient client = new HttpClient(clientHandler)
          {
            DefaultRequestHeaders =
            {
              {
                "Accept",
                "application/json, text/plain, */*"
              },
              {
                "Accept-Encoding",
                "gzip"
							},
							{
								"User-Agent",
								App.agent
							},
							{
								"Referer",
								"https://play.ecoscooting.com/"
							},
							{
                "Origin",
                "https://play.ecoscooting.com"
              },
              {
								"Sec-Fetch-Dest",
								"empty"
							},
              {
								"Sec-Fetch-Mode",
								"cors"
							},
							{
								"Sec-Fetch-Site",
								"same-site"
							},
              {
                        "Host",
                        "api.ecoscooting.com:3002"
              }
						}

					};
					HttpResponseMessage response = await client.GetAsync("https://api.ecoscooting.com:3002/tracking/" + numSeguimiento + "/");
          var _content = await this.GetContent(response, false, "UTF-8");
          if (!string.IsNullOrEmpty(_content))
          {
            // The raw body is kept in errorString so that, if the parsing below throws, the catch
            // puts the exception in front of it and the body stays available.
            this.errorString = _content;
            List<ClaseEstado> _estados = new List<ClaseEstado>();
            /* Hemos encontrado.*/

            PackageEcoScooting package = JsonConvert.DeserializeObject<PackageEcoScooting>(_content);
            if (package != null)
            {
              // Receiver name and address come from the first details entry only; with null or
              // empty details they keep their previous values.
              if (package.details != null && package.details.Count > 0)
              {
                this.receiver = package.details.First().name;
                this.receiverAddress = package.details.First().address;
              }
              // A null status list makes this loop throw, which the catch turns into error -1
              // without reaching CheckEstados.
              foreach (var estado in package.status)
              {
                DateTime fecha = new DateTime();
                // Timestamps are parsed with Spanish culture rules; taking DateTime keeps the
                // clock time as written and drops the offset.
                fecha = DateTimeOffset.Parse(estado.datetime, new System.Globalization.CultureInfo("es")).DateTime;
                ClaseEstado claseEstado = new ClaseEstado(estado.description, fecha);
                claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                _estados.Add(claseEstado);
              }
            }
            // Also runs when the body deserialised to null, in which case an empty list is passed.
            this.CheckEstados(_estados, manualUpdate);
          }
        }
        catch (Exception ex)
        {
          // The exception text goes in front of whatever errorString already held, such as the
          // response body stored above.
          this.errorString = $"ex: {ex}{Environment.NewLine}{errorString}";
          this.error = -1;
        }
      }
      else
        this.error = -2;
      this.isUpdating = false;
    }

    public override bool IsEntregado()
    {
      // Delivery is judged by the base IsDelivered using the single term "entregado".
      return IsDelivered(new List<string>() { "entregado" });
    }

    public override ClaseEstado GetClaseEstadoActual()
    {
      // Returns the last stored state, or null when none are stored.
      if (estados.Count > 0)
      {
        return estados.Last();
      }
      return null;
    }

    public List<ClaseLocation> GetLocations()
    {
      // Forwards to the base overload with false.
      return base.GetLocations(false);
    }
  }
  
    /// <summary>
    /// Deserialisation target for the tracking response: status holds the timeline entries and
    /// details the receiver data, of which only name and address are read here.
    /// </summary>
    public class PackageEcoScooting
    {
        public List<EcoScootingStatus> status { get; set; }
        public List<EcoScootingDetails> details { get; set; }
    }

    public class EcoScootingStatus
    {
        public string description { get; set; }
        public string datetime { get; set; }
    }

    public class EcoScootingDetails
    {
        public string name { get; set; }
        public string address { get; set; }
        public string latitude { get; set; }
        public string longitude { get; set; }
    }
}
