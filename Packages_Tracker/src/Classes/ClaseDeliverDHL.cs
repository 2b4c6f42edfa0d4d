/*
 * Tracks a DHL shipment through DHL's shipment-tracking web API. Update checks the network,
 * matches the tracking number against a list of number formats, and hands off to CallDHL or
 * CallDHLDeutsche. Each call method builds an HttpClient and picks a browser link (urlToNavigate)
 * and an API URL from the two-letter UI culture. It then deserializes the JSON into PackageDHLAPI
 * and turns the first shipment's events into ClaseEstado entries for CheckEstados. The delivered
 * flag lives in auxBool, which IsEntregado returns. The plain classes after the parser are JSON
 * shapes for Newtonsoft.
 */
using Newtonsoft.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Classes
{
	[DataContract]
	public class ClaseDeliverDHL : ClaseDeliverParser
	{
		/// <summary>
		/// Initialize reads numSeguimiento, so the link it builds here carries whatever value the
		/// base constructor leaves after the six false flags.
		/// </summary>
		public ClaseDeliverDHL() : base(false, false, false, false, false, false)
		{
			Initialize();
		}

		public ClaseDeliverDHL(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
		{
			Initialize();
		}

		/// <summary>
		/// Sets the provider's name, icon and colours. The link set here is replaced by a
		/// culture-specific one each time CallDHL or CallDHLDeutsche runs.
		/// </summary>
		void Initialize()
		{
			urlToNavigate = @"https://www.dhl.com/en/express/tracking.html?AWB=" + numSeguimiento + @"&brand=DHL";
			nombreProv = "DHL";
			pathImage = "ms-appx:///Assets/Icons/dhl-icon.png";
			providerColorBackground = "#FFFFCC00";
			providerColorForeground = "#FFD40511";
			UpdTime = 75;
        }

		/// <summary>
		/// Rebuilds the same link as Initialize from the current numSeguimiento, so it follows a
		/// changed tracking number.
		/// </summary>
		public override void ChangeDataURL()
		{
			urlToNavigate = @"https://www.dhl.com/en/express/tracking.html?AWB=" + numSeguimiento + @"&brand=DHL";
		}

		/// <summary>
		/// error ends as 0 on success, -1 on an exception or empty body, and -2 without network.
		/// The no-network path returns before timeLastUpdate is set, while the exception path still
		/// sets it.
		/// </summary>
		public override async Task Update(bool manualUpdate = false)
		{
			if (NetworkStatusMonitor.GetIsNetworkAvailable())
			{
				try
				{
                    // auxString holds the small JSON flag that CallDHLPostDe writes when its API
                    // call fails.
                    if(!string.IsNullOrEmpty(auxString))
                    {
                        DHLApiFailed? myDeserializedClass = Newtonsoft.Json.JsonConvert.DeserializeObject<DHLApiFailed>(auxString);
                    }

					error = 0;
					isUpdating = true;
					isUpdated = false;
					// Keeps the first two characters of the culture, e.g. "es-ES" becomes "es". A
					// culture shorter than two characters throws here and ends as error -1.
					var currentCulture = App.currentCulture[..2];
					// A number that matches none of these formats goes to the generic API. One
					// that matches goes to the parcel-de service. For example, "JJD" followed by
					// 18 digits, or 12 digits not starting with 77 or 78, goes to CallDHLDeutsche,
					// while a 10-digit number goes to CallDHL.
					Regex rgx = new Regex(@"^JJD[0-9]{18}$|^JJD[0-9]{18}[A-Z]$|^JJD[0-9]{24}$|^JJD[0-9]{13}$|^JJD[0-9]{21}$|^0034[0-9]{16}$|^34[0-9]{16}$|^(?!7[7-8])[0-9]{12}$|^C[A-Z][0-9]{9}DE$|^R[A-Z][0-9]{9}DE$|^L[A-Z][0-9]{9}DE$|^[A-Z][A-Z][0-9]{9}JP$|^(?![A-Z]{19,20})A([A-Z]|[0-9]){19}$");
					if (!rgx.Match(numSeguimiento).Success)
					{
						await CallDHL(manualUpdate, currentCulture);
					}
					else
					{
						Regex rgx2 = new Regex(@"^C[A-Z][0-9]{9}DE$|^R[A-Z][0-9]{9}DE$|^L[A-Z][0-9]{9}DE$|^(?![A-Z]{19,20})A([A-Z]|[0-9]){19}$");
						rgx2.Match(numSeguimiento);

						await CallDHLDeutsche(manualUpdate, currentCulture);
					}
				}
				catch (Exception e)
				{
					// errorString already holds the last raw response body, so the exception text
					// is put in front of it and both remain for diagnosis.
					errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
					error = -1;
				}
			}
			else
			{
				error = -2;
				isUpdating = false;
				return;
			}

			timeLastUpdate = DateTime.Now;
			isUpdating = false;
		}

		/// <summary>
		/// Queries the API without a service parameter. An empty body returns early with error -1,
		/// and a response without shipments throws so that Update's catch records error -1.
		/// </summary>
		private async Task CallDHL(bool manualUpdate, string currentCulture)
		{
			HttpClientHandler handler = new HttpClientHandler()
			{
				AutomaticDecompression = System.Net.DecompressionMethods.GZip
			};

			HttpClient client = new HttpClient(handler);
			client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
			client.DefaultRequestHeaders.Add("User-Agent", App.agent);
			client.DefaultRequestHeaders.Add("DHL-API-Key", "YOUR_DHL_API_KEY");
			client.DefaultRequestHeaders.Add("Connection", "keep-alive");

			var loQueSea = string.Empty;

			switch (currentCulture)
			{
				// For these cultures the web link uses a path such as "es-es" and the API gets a
				// language parameter. "cs" uses the "cz-cs" path. Any other culture gets the
				// "us-en" page and no language parameter.
				case "de" or "fr" or "es" or "pl" or "nl" or "it":
					urlToNavigate = $@"https://www.dhl.com/{currentCulture}-{currentCulture}/home/tracking/tracking-parcel.html?submit=1&tracking-id={numSeguimiento}";
					loQueSea = $@"https://api-eu.dhl.com/track/shipments?trackingNumber=" + numSeguimiento + $@"&language=" + currentCulture;
					break;
				case "cs":
					urlToNavigate = $@"https://www.dhl.com/cz-cs/home/tracking/tracking-parcel.html?submit=1&tracking-id=" + numSeguimiento;
					loQueSea = $@"https://api-eu.dhl.com/track/shipments?trackingNumber=" + numSeguimiento + $@"&language=" + currentCulture;
					break;
				default:
					urlToNavigate = $@"https://www.dhl.com/us-en/home/tracking/tracking-parcel.html?submit=1&tracking-id=" + numSeguimiento;
					loQueSea = $@"https://api-eu.dhl.com/track/shipments?trackingNumber=" + numSeguimiento;
					break;
			}

			// The status code is not checked here, so any non-empty body, including an error
			// response, reaches the JSON parser.
			var response = await client.GetAsync(loQueSea);

			var html = await GetContent(response);
			if (string.IsNullOrEmpty(html))
			{
				isUpdating = false;
				error = -1;
				return;
			}

			errorString = html;
			auxBool = false;
			List<ClaseEstado> _estados = new List<ClaseEstado>();

			PackageDHLAPI? myDeserializedClass = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageDHLAPI>(html);

			// A bare exception is thrown so that the catch in Update handles the failure.
			if (myDeserializedClass == null || myDeserializedClass.shipments == null || myDeserializedClass.shipments?.Count == 0)
			{
				throw new Exception();
			}

			ClaseEstado estadoTmp;
			DateTime timeTmp;
			string estadoTmpString;
			DateTime timeTmp2;

			if (!string.IsNullOrEmpty(myDeserializedClass.shipments.First().estimatedTimeOfDelivery))
			{
				// Parsed with the German culture. The DateTime property keeps the clock time as
				// written and drops the offset.
				timeEstimated = DateTimeOffset.Parse(myDeserializedClass.shipments.First().estimatedTimeOfDelivery, new CultureInfo("de")).DateTime;
			}

			// Starts from the shipment's overall status code, compared case-insensitively. The
			// loop below can only turn the flag on, never back off.
			auxBool = myDeserializedClass.shipments.First().status?.statusCode?.ToLower() == "delivered";

			senderAddress = myDeserializedClass.shipments.First().origin?.address?.addressLocality ?? string.Empty;
			receiverAddress = myDeserializedClass.shipments.First().destination?.address?.addressLocality ?? string.Empty;

			// A missing events array throws here, which Update reports as error -1.
			foreach (DHLAPIEvents item in myDeserializedClass.shipments.First().events)
			{
				auxBool = auxBool || item.statusCode == "delivered" || item.description.ToLower() == "delivered";

				timeTmp = new DateTime();
				timeTmp = DateTimeOffset.Parse(item.timestamp, new CultureInfo("de")).DateTime;
				estadoTmpString = item.description.ToUpper();
				timeTmp2 = timeTmp;

				if (item.location != null)
				{
					// Coordinates are looked up one event at a time, awaiting each lookup before
					// the next. A location without an address throws.
					estadoTmp = new ClaseEstado(estadoTmpString, timeTmp2, await GetCoordinatesFromLugar(timeTmp, item.location.address.addressLocality));
				}
				else
				{
					estadoTmp = new ClaseEstado(estadoTmpString, timeTmp2, null);
				}
				// Copies provider name, icon, colours and tracking number onto each state.
				estadoTmp.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
				_estados.Add(estadoTmp);
			}

			// States are passed in the order the API lists them. GetClaseEstadoActual returns the
			// first entry of the stored list, so the "current" state depends on how CheckEstados
			// orders them.
			CheckEstados(_estados, manualUpdate);
		}

		/// <summary>
		/// Queries the post-de service. It returns true after a failed call, with auxString set to
		/// {"isAPIFailed": true}, and false after a parse. A response with no events falls back to
		/// the shipment status as a single state.
		/// </summary>
		private async Task<bool> CallDHLPostDe(bool manualUpdate, string currentCulture)
		{
			HttpClientHandler handler = new HttpClientHandler()
			{
				AutomaticDecompression = System.Net.DecompressionMethods.GZip
			};
			HttpClient client = new HttpClient(handler);
			client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
			client.DefaultRequestHeaders.Add("User-Agent", App.agent);
			client.DefaultRequestHeaders.Add("DHL-API-Key", "YOUR_DHL_API_KEY");
			client.DefaultRequestHeaders.Add("Connection", "keep-alive");

			string loQueSea = string.Empty;

			switch (currentCulture)
			{
				case "de" or "fr" or "es" or "cs" or "pl" or "nl" or "it":
					urlToNavigate = $@"https://nolp.dhl.de/nextt-online-public/{currentCulture}/search?piececode={numSeguimiento}&cid=dhlde";
					loQueSea = $@"https://api-eu.dhl.com/track/shipments?trackingNumber=" + numSeguimiento + $@"&service=post-de&language=" + currentCulture;
					break;
				default:
					urlToNavigate = $@"https://nolp.dhl.de/nextt-online-public/en/search?piececode=" + numSeguimiento + $@"&cid=dhlde";
					loQueSea = $@"https://api-eu.dhl.com/track/shipments?trackingNumber=" + numSeguimiento + $@"&service=post-de&language=en";
					break;
			}

			var response = await client.GetAsync(loQueSea);

			// TooManyRequests is let through like OK, so a rate-limit body is read and parsed
			// rather than flagged as failed.
			if (response.StatusCode != System.Net.HttpStatusCode.OK && response.StatusCode != System.Net.HttpStatusCode.TooManyRequests)
			{
				auxString = "{ \"isAPIFailed\" : true }";
				return true;
			}

			var html = await GetContent(response);
			if (string.IsNullOrEmpty(html))
			{
				isUpdating = false;
				error = -1;
				auxString = "{ \"isAPIFailed\" : true }";
                return true;
            }

			errorString = html;

			List<ClaseEstado> _estados = new List<ClaseEstado>();

			PackageDHLAPI? myDeserializedClass = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageDHLAPI>(html);

			if (myDeserializedClass == null || myDeserializedClass.shipments?.Count == 0)
			{
				throw new Exception();
			}

			if (!string.IsNullOrEmpty(myDeserializedClass.shipments.First().estimatedTimeOfDelivery))
			{
				timeEstimated = DateTimeOffset.Parse(myDeserializedClass.shipments.First().estimatedTimeOfDelivery, new CultureInfo("de")).DateTime;
			}

			senderAddress = myDeserializedClass.shipments.First().origin?.address?.addressLocality ?? string.Empty;
			receiverAddress = myDeserializedClass.shipments.First().destination?.address?.addressLocality ?? string.Empty;

			ClaseEstado estadoTmp;
			DateTime timeTmp;
			string estadoTmpString;
			DateTime timeTmp2;
			//If we dont have more info in the API

			if (myDeserializedClass.shipments.First().events != null)
			{
				// auxBool is reset only when events exist. In the status-only branch below, the
				// flag is ORed with its previous value, so a delivered result from an earlier
				// update carries over.
				auxBool = false;
				foreach (DHLAPIEvents item in myDeserializedClass.shipments.First().events)
				{
					auxBool = auxBool || item.statusCode == "delivered";

					timeTmp = new DateTime();
					timeTmp = DateTimeOffset.Parse(item.timestamp, new CultureInfo("de")).DateTime;
					estadoTmpString = item.description.ToUpper();
					timeTmp2 = timeTmp;

					if (item.location != null)
					{
						estadoTmp = new ClaseEstado(estadoTmpString, timeTmp2, await GetCoordinatesFromLugar(timeTmp, item.location.address.addressLocality));
					}
					else
					{
						estadoTmp = new ClaseEstado(estadoTmpString, timeTmp2, null);
					}
					estadoTmp.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
					_estados.Add(estadoTmp);
				}
			}
			else if (myDeserializedClass.shipments.First().status != null)
			{
                // The status object has the same shape as an event, so it becomes one state with
                // the same fields.
                var item = myDeserializedClass.shipments.First().status;

                auxBool = auxBool || item.statusCode == "delivered";

                timeTmp = new DateTime();
                timeTmp = DateTimeOffset.Parse(item.timestamp, new CultureInfo("de")).DateTime;
                estadoTmpString = item.description.ToUpper();
                timeTmp2 = timeTmp;

                if (item.location != null)
                {
                    estadoTmp = new ClaseEstado(estadoTmpString, timeTmp2, await GetCoordinatesFromLugar(timeTmp, item.location.address.addressLocality));
                }
                else
                {
                    estadoTmp = new ClaseEstado(estadoTmpString, timeTmp2, null);
                }
                estadoTmp.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                _estados.Add(estadoTmp);
            }

            CheckEstados(_estados, manualUpdate);

			return false;
		}

		/// <summary>
		/// Queries the parcel-de service. Polish and Czech are absent from the language list here,
		/// so they get the English page and API. A missing events array falls back to the shipment
		/// status, and HTML links in descriptions are reduced to their text.
		/// </summary>
		private async Task CallDHLDeutsche(bool manualUpdate, string currentCulture)
		{
			HttpClientHandler handler = new HttpClientHandler()
			{
				AutomaticDecompression = System.Net.DecompressionMethods.GZip
			};
			HttpClient client = new HttpClient(handler);
			client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
			client.DefaultRequestHeaders.Add("User-Agent", App.agent);
			client.DefaultRequestHeaders.Add("DHL-API-Key", "YOUR_DHL_API_KEY");
			client.DefaultRequestHeaders.Add("Connection", "keep-alive");

			string loQueSea = ""; ;

			switch (currentCulture)
			{
				case "de" or "fr" or "es" or "nl" or "it":
					urlToNavigate = @"https://nolp.dhl.de/nextt-online-public/" + currentCulture + @"/search?piececode=" + numSeguimiento + @"&cid=dhlde";
					loQueSea = $@"https://api-eu.dhl.com/track/shipments?trackingNumber=" + numSeguimiento + $@"&service=parcel-de&language=" + currentCulture;
					break;
				default:
					urlToNavigate = @"https://nolp.dhl.de/nextt-online-public/en/search?piececode=" + numSeguimiento + @"&cid=dhlde";
					loQueSea = $@"https://api-eu.dhl.com/track/shipments?trackingNumber=" + numSeguimiento + $@"&service=parcel-de&language=en";
					break;
			}

			var request2 = await client.GetAsync(loQueSea);

			var html = await GetContent(request2);
			if (string.IsNullOrEmpty(html))
			{
				isUpdating = false;
				error = -1;
				return;
			}
			errorString = html;

			auxBool = false;
			List<ClaseEstado> _estados = new List<ClaseEstado>();

			PackageDHLAPI? myDeserializedClass = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageDHLAPI>(html);

			if (myDeserializedClass == null || myDeserializedClass.shipments?.Count == 0)
			{
				throw new Exception();
			}

			if (!string.IsNullOrEmpty(myDeserializedClass.shipments.First().estimatedTimeOfDelivery))
			{
				timeEstimated = DateTimeOffset.Parse(myDeserializedClass.shipments.First().estimatedTimeOfDelivery, new CultureInfo("de")).DateTime;
			}

            auxBool = myDeserializedClass.shipments.First().status?.statusCode?.ToLower() == "delivered";

            // Deutsche DHL gets different info from the other ones
            foreach (DHLAPIEvents item in myDeserializedClass.shipments.First().events ?? (myDeserializedClass.shipments.First().status != null ? new List<DHLAPIEvents> { myDeserializedClass.shipments.First().status } : new List<DHLAPIEvents>()))
			{
				auxBool = auxBool || item.statusCode == "delivered" || item.description.ToLower() == "delivered";

				DateTime timeTmp = new DateTime();
				timeTmp = DateTimeOffset.Parse(item.timestamp, new CultureInfo("de")).DateTime;
				ClaseEstado estadoTmp;

				// Only the first link and the first span inside it are handled. For example, "At
				// <a href=x>Box <span>12</span></a> (info)" becomes "Box <span>12</span>", then
				// "Box 12". The text is then rejoined as "At " + "Box 12" + " (info)" and passed
				// through DeleteBlankSpaces.
				if (item.description.Contains("<a"))
				{
					string tmp = item.description.Substring(item.description.IndexOf("<a"));
					tmp = tmp.Substring(0, tmp.IndexOf("</a>") + 4);
					tmp = tmp.Substring(tmp.IndexOf(">") + 1);
					tmp = tmp.Substring(0, tmp.IndexOf("</a>"));

					if (tmp.Contains("<span"))
					{
						string tmp3 = tmp.Substring(tmp.IndexOf("<span"));
						tmp3 = tmp3.Substring(tmp3.IndexOf(">") + 1);
						tmp3 = tmp3.Substring(0, tmp3.IndexOf("</span>"));

						string tmp4 = tmp.Substring(tmp.IndexOf("<span"));
						tmp4 = tmp4.Substring(0, tmp4.IndexOf("</span>") + 7);

						tmp = tmp.Replace(tmp4, tmp3);
					}

					string tmp2 = item.description.Substring(item.description.IndexOf("</a>") + 4);

					item.description = DeleteBlankSpaces(item.description.Substring(0, item.description.IndexOf("<a")) + tmp + tmp2);
					// Removes an empty "()" and any " )" left behind once the link markup is gone.
					item.description = item.description.Replace("()", "");
					item.description = item.description.Replace(" )", "");
				}

				string estadoTmp2 = item.description.ToUpper();
				DateTime timeTmp2 = timeTmp;

				if (item.location != null)
				{
					// Unlike the other loops, a missing address here gives an empty locality
					// instead of throwing.
					estadoTmp = new ClaseEstado(estadoTmp2, timeTmp2, await GetCoordinatesFromLugar(timeTmp, item.location.address?.addressLocality ?? string.Empty));
				}
				else
				{
					estadoTmp = new ClaseEstado(estadoTmp2, timeTmp2, null);
				}
				estadoTmp.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
				_estados.Add(estadoTmp);
			}

			CheckEstados(_estados, manualUpdate);
		}

		/// <summary>
		/// Returns the flag from the last successful parse, not a scan of the stored states.
		/// </summary>
		public override bool IsEntregado()
		{
			return auxBool;
		}

		/// <summary>
		/// Returns null when no states are stored.
		/// </summary>
		public override ClaseEstado GetClaseEstadoActual()
		{
			if (estados.Count > 0)
			{
				return estados.First();
			}

			return null;
		}
	}

    /// <summary>
    /// Shape of the flag that CallDHLPostDe stores in auxString.
    /// </summary>
    public class DHLApiFailed
    {
        public bool isAPIFailed { get; set; }
    }

    /// <summary>
    /// Every property in this group is nullable, so JSON keys that are absent stay null.
    /// </summary>
    public class PackageDHL
	{
		public List<DHLResults>? results { get; set; }
	}

	public class DHLResults
	{
		public DHLDelivery? delivery { get; set; }
		public DHLEdd? edd { get; set; }
		public List<DHLCheckPoints>? checkpoints { get; set; }
	}

	public class DHLDelivery
	{
		public string? code { get; set; }
		public string? status { get; set; }
	}

	public class DHLEdd
	{
		public string? date { get; set; }
	}

	public class DHLCheckPoints
	{
		public string? date { get; set; }
		public string? time { get; set; }
		public string? location { get; set; }
		public string? description { get; set; }
	}


	/// <summary>
	/// Shape of the shipment-tracking API response. Only the first shipment is read by the parsers.
	/// </summary>
	public class PackageDHLAPI
	{
		public List<DHLAPIShipments> shipments { get; set; }
		public string title { get; set; }
	}

	public class DHLAPIShipments
	{
		public List<DHLAPIEvents> events { get; set; }
		/// <summary>
		/// Status shares the event shape, which lets CallDHLDeutsche put it in the event loop when
		/// events is null.
		/// </summary>
		public DHLAPIEvents status { get; set; }
		public string estimatedTimeOfDelivery { get; set; }
		public DHLAPIOrigDest origin { get; set; }
		public DHLAPIOrigDest destination { get; set; }
	}

	public class DHLAPIEvents
	{
		public string timestamp { get; set; }
		/// <summary>
		/// The parsers read location.address.addressLocality as the place name passed to
		/// GetCoordinatesFromLugar.
		/// </summary>
		public DHLeCommerceLocation location { get; set; }
		public string statusCode { get; set; }
		public string description { get; set; }
	}

	/// <summary>
	/// address.addressLocality becomes senderAddress or receiverAddress.
	/// </summary>
	public class DHLAPIOrigDest
	{
		public DHLeCommerceAddress address { get; set; }
	}


	public class PackageDHL4
	{
		public List<DHL4Events> events { get; set; }
	}

	public class DHL4Events
	{
		public string category { get; set; }
		public string localTimestamp { get; set; }
		public string facility { get; set; }
	}


	public class PackageDHLDeutsche
	{
		public List<DHLDeutscheSendungen>? sendungen { get; set; }
	}

	public class DHLDeutscheSendungen
	{
		public bool hasCompleteDetails { get; set; }
		public DHLDeutscheSendungsDetails? sendungsdetails { get; set; }
	}

	public class DHLDeutscheSendungsDetails
	{
		public DHLDeutscheZustellung? zustellung { get; set; }
		public DHLDeutscheSendungsVerlauf? sendungsverlauf { get; set; }
		public bool istZugestellt { get; set; }
	}

	public class DHLDeutscheSendungsVerlauf
	{
		public string? datumAktuellerStatus { get; set; }
		public string? aktuellerStatus { get; set; }
		public List<DHLDeutscheEvents>? events { get; set; }
	}

	public class DHLDeutscheEvents
	{
		public string? datum { get; set; }
		public string? status { get; set; }
		public string? ort { get; set; }
	}

	public class DHLDeutscheZustellung
	{
		public string? zustellzeitfensterVon { get; set; }
	}
}
