/*
 * Tracks an Econt shipment through a two-step web API. It first obtains an access token, then
 * posts the waybill number and reads back a JSON trace. The token comes from the Location header
 * of an authorize request whose redirect is not followed, and it is added as a Bearer header on
 * the same client before the POST. Each trace entry of the first track becomes a ClaseEstado whose
 * text is a translated event code plus the place name, with coordinates looked up from that place.
 * Results go to the base CheckEstados, and error and isUpdating follow the same 0, -1, -2 scheme
 * as the other providers.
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
  public class ClaseDeliverEcont : ClaseDeliverParser
  {
    public ClaseDeliverEcont()
      : base(false, false, false, false, false, false)
    {
      this.Initialize();
    }

    public ClaseDeliverEcont(string nombre, string numSeguimiento)
      : base(nombre, numSeguimiento)
    {
      this.Initialize();
    }

    private void Initialize()
    {
      // The browser link is a fixed tracking page and does not include the tracking number.
      urlToNavigate = "http://en.econt.com/tracking/";
      nombreProv = "Econt/Ekhot";
      pathImage = "ms-appx:///Assets/Icons/econt-icon.png";
      providerColorBackground = "#FF303092";
      providerColorForeground = "#FFFFFFFF";
    }

    public override void ChangeDataURL()
    {
      urlToNavigate = "http://en.econt.com/tracking/";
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
          // Auto-redirect is off so that the authorize response stays a redirect whose Location
          // header can be read for the token.
          HttpClientHandler clientHandler = new HttpClientHandler()
          {
            AutomaticDecompression = DecompressionMethods.GZip,
            AllowAutoRedirect = false
          };
          HttpClient client = new HttpClient(clientHandler);
          client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
          client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
          client.DefaultRequestHeaders.Add("User-Agent", App.agent);
          client.DefaultRequestHeaders.Add("Host", "www.econt.com");
          client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
					client.DefaultRequestHeaders.Add("Referer", "https://www.econt.com/trace/");
					// A response without a Location header makes ToString fail on null, which the
					// catch turns into error -1.
					string resp = (await client.GetAsync("https://www.econt.com/ms-oauth/oauth/authorize?response_type=token&client_id=prod_trace_page&redirect_uri=https://www.econt.com/trace/oauth/process-token.html")).Headers.Location.ToString();
					// The token is the text between "access_token=" and the next "&"; for example,
					// "...#access_token=abc&token_type=bearer" yields "abc". If no "&" follows,
					// Substring throws and the update ends with error -1.
					string token = resp.Substring(resp.IndexOf("access_token=")+ "access_token=".Length);
					token = token.Substring(0, token.IndexOf("&"));

					// The JSON Accept value replaces the HTML one for the API call, and the
					// Authorization header is added to the same client that fetched the token.
					client.DefaultRequestHeaders.Remove("Accept");
					client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
					client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
					// The body sends the tracking number as a one-element waybillNumber array,
					// together with fixed agreement, source and parameters fields.
					var content = new StringContent(JsonConvert.SerializeObject(new { waybillNumber = new[] { numSeguimiento }, agreementId = 24624370, source = "external", parameters = false }), System.Text.Encoding.UTF8, "application/json");


					HttpResponseMessage response = await client.PostAsync("https://www.econt.com/ms-trace/api/trace/waybill", content);
					var _content = await GetContent(response, false, "UTF-8");
          if (!string.IsNullOrEmpty(_content))
          {
            this.errorString = _content;
            List<ClaseEstado> _estados = new List<ClaseEstado>();
            /* Hemos encontrado.*/

            PackageECont package = JsonConvert.DeserializeObject<PackageECont>(_content.Replace("event","event1"));
            // Only the first track is read, even if the response lists several.
            if (package != null
              && package.tracks != null && package.tracks.Count > 0 
              && package.tracks.First().trace != null)
            {
              foreach (var estado in package.tracks.First().trace)
              {
                DateTime fecha = new DateTime();
                // Times are parsed with Romanian culture rules; the offset is dropped and the
                // clock time kept.
                fecha = DateTimeOffset.Parse(estado.time, new System.Globalization.CultureInfo("ro")).DateTime;
                // The status text joins the translated code and the place: "office" with nameLatin
                // "Varna" becomes "Arrival at an office - Varna", and with no place only the
                // translated code remains.
                ClaseEstado claseEstado = new ClaseEstado(this.TranslateStatus(estado.event1) + (!string.IsNullOrEmpty(estado.nameLatin) ? " - "+ estado.nameLatin : ""), fecha, await GetCoordinatesFromLugar(fecha, estado.nameLatin));
                claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                _estados.Add(claseEstado);
              }
            }
            this.CheckEstados(_estados, manualUpdate);
          }
        }
        catch (Exception ex)
        {
          this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
          this.error = -1;
        }
      }
      else
        this.error = -2;
      this.isUpdating = false;
    }

    private string TranslateStatus(string estado)
    {
			// Maps four known event codes to English text; any other code, null included, is
			// returned unchanged.
			switch (estado)
			{
				case "office":
					return "Arrival at an office";
				case "courier_direction":
					return "Submitted to courier";
        case "courier":
					return "Received by line-haul";
        case "client":
					return "Delivered";
				default:
          return estado;
			}
    }

    public override bool IsEntregado()
    {
      return IsDelivered(new List<string>() { "delivered" });
    }

    public override ClaseEstado GetClaseEstadoActual()
    {
      if (estados.Count > 0)
      {
        // Returns the last stored state, or null when none are stored.
        return estados.Last();
      }
      return null;
    }

    public List<ClaseLocation> GetLocations()
    {
      return base.GetLocations(false);
    }
  }


 

    /// <summary>
    /// Shape of the trace response. It holds a list of tracks, each with trace entries, and each
    /// entry holds an event code, a time text and a Latin-script place name; the event key is
    /// renamed to event1 before deserialising.
    /// </summary>
    public class PackageECont
    {
        public List<EcontTracks> tracks { get; set; }
    }

    public class EcontTracks
    {
        public List<EcontTrace> trace { get; set; }
    }

    public class EcontTrace
    {
        public string event1 { get; set; }
        public string time { get; set; }
        public string nameLatin { get; set; }
    }
}
