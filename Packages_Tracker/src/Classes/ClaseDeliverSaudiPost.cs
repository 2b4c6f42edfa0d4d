/*
 * Fetches a Saudi Post shipment's history as JSON from the splonline tracking API and turns it
 * into ClaseEstado entries. Update builds a new HttpClient and requests the trackshipment endpoint
 * with the tracking number. It deserializes the body into PackageSaudiPost objects and reads only
 * the first package: its estimated delivery date and its tracking items. Each item becomes a
 * status with an office name and coordinates. The collected list goes to CheckEstados, and error
 * records the outcome: 0 on success or an empty body, -1 after any exception, -2 when no network
 * is reported.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    /// <summary>
    /// Provider parser for Saudi Post; both constructors run Initialize, so the web URL, display
    /// name, icon and colours are set whichever constructor creates the object.
    /// </summary>
    [DataContract]
    public class ClaseDeliverSaudiPost : ClaseDeliverParser
	{
        public ClaseDeliverSaudiPost() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSaudiPost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The web page URL embeds numSeguimiento, so ChangeDataURL rebuilds it with the same
            // template before each update.
            urlToNavigate = $"https://splonline.com.sa/en/shipmentdetailsstatic/?tid={numSeguimiento}";
            nombreProv = "Saudi Post";
            pathImage = "ms-appx:///Assets/Icons/saudipost-icon.png";
			providerColorBackground = "#FF00C8E1";
			providerColorForeground = "#FF153C3F";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = $"https://splonline.com.sa/en/shipmentdetailsstatic/?tid={numSeguimiento}";
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Status flags are reset before any network work; isUpdating is cleared at the
                    // end on every path, because every exception is caught inside this method.
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    ChangeDataURL();
                    var httpClientHandler = new HttpClientHandler();
                    httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip;
                    HttpClient client = new HttpClient(httpClientHandler);
					client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
					client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
					client.DefaultRequestHeaders.Add("User-Agent", App.agent);
					client.DefaultRequestHeaders.Add("Referer", $"https://splonline.com.sa/en/shipmentdetailsstatic/?tid={numSeguimiento}");
					client.DefaultRequestHeaders.Add("Host", "splonline.com.sa");
					client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    HttpResponseMessage response = await client.GetAsync($"https://splonline.com.sa/umbraco/api/tools/trackshipment?shipmentCode={numSeguimiento}&language=en");
					String responseString = await GetContent(response, false, "UTF-8", false);

					// An empty body skips parsing and CheckEstados, leaving error at 0.
					if(!string.IsNullOrEmpty(responseString))
					{
						// The raw response is kept in errorString; if a later step fails, the
						// catch puts the exception text in front of it.
						this.errorString = responseString;
						List<ClaseEstado> _estados = new List<ClaseEstado>();

						// The API returns a JSON array and only its first element is read; a null
						// or empty array still reaches CheckEstados, with an empty list.
						List<PackageSaudiPost>? packages = Newtonsoft.Json.JsonConvert.DeserializeObject<List<PackageSaudiPost>>(responseString);
						if (packages != null && packages.Count > 0)
						{
							if (!string.IsNullOrEmpty(packages.First().EstimatedDeliveryDate))
							{
								// A malformed estimate is swallowed so it does not stop the
								// update, while a bad event date below falls through to the outer
								// catch with error -1.
								try
								{
									DateTimeOffset dt = DateTimeOffset.Parse(packages.First().EstimatedDeliveryDate, new System.Globalization.CultureInfo("en"));
									timeEstimated = dt.DateTime;
								}
								catch { }
							}

							foreach(SaudiPostTrackingInfoItemList item in packages.First().TrackingInfoItemList)
							{
								DateTime b = new DateTime();
								// Parsed with the English culture; taking DateTime drops the
								// offset and keeps the clock time as sent, so
								// 2024-03-05T14:30:00+03:00 becomes 14:30 on 5 March.
								b = DateTimeOffset.Parse(item.EventDateTime, new System.Globalization.CultureInfo("en")).DateTime;

								ClaseEstado estado = new ClaseEstado(item.EventDescription, b, new ClaseLocation(item.Office, item.Latitude, item.Longitude));
								estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
								_estados.Add(estado);
							}
						}

						CheckEstados(_estados, manualUpdate);
					}
                }
                catch (Exception ex)
                {
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
            {
                this.error = -2;
            }
            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
			// Passes delivered as the first list and delivered to post office, a phrase that
			// itself contains delivered, as the second list to IsDelivered.
			return IsDelivered(new List<string> { "delivered" }, new List<string> { "delivered to post office" });
        }

        public override ClaseEstado? GetClaseEstadoActual()
        {
            // Returns the last entry of estados, or null when there are none.
            if (estados.Count > 0)
            {
                return estados.Last();
            }

            return null;
        }


	}

    /// <summary>
    /// Shape of one element of the JSON array; Update reads only these two members.
    /// </summary>
    public class PackageSaudiPost
    {
        public string EstimatedDeliveryDate { get; set; }
        public List<SaudiPostTrackingInfoItemList> TrackingInfoItemList { get; set; }
    }

	public class SaudiPostTrackingInfoItemList
	{

		public string EventDescription { get; set; }
		public string Office { get; set; }
		public string EventDateTime { get; set; }
		/// <summary>
		/// The coordinates arrive as numbers and go straight into ClaseLocation together with the
		/// office name.
		/// </summary>
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}


}
