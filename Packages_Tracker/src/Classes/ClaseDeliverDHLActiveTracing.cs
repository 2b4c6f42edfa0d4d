/*
 * Tracks a shipment under the "DHL Active Tracing" provider name, but reads its data from the same
 * DHL shipment-tracking API as ClaseDeliverDHL. Update builds an HttpClient, adds a language
 * parameter for some cultures, parses the JSON into PackageDHLAPI and passes ClaseEstado entries
 * from the first shipment's events to CheckEstados. The browser link is fixed and does not include
 * the tracking number. IsEntregado ignores the parsed delivered flag and instead matches stored
 * state texts against delivered words in several languages.
 */
using Newtonsoft.Json;
using Packages_Tracker;
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
	[DataContract]
	public class ClaseDeliverDHLActiveTracing : ClaseDeliverParser
	{
		public ClaseDeliverDHLActiveTracing() : base(false, false, false, false, false, false)
		{
			Initialize();
		}

		public ClaseDeliverDHLActiveTracing(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
		{
			Initialize();
		}

		/// <summary>
		/// Sets the provider's name, icon and colours and the fixed link. No UpdTime is set here,
		/// unlike ClaseDeliverDHL.
		/// </summary>
		void Initialize()
		{
			urlToNavigate = @"https://activetracing.dhl.com/DatPublic/datSelection.do";
			nombreProv = "DHL Active Tracing";
			pathImage = "ms-appx:///Assets/Icons/dhl-icon.png";
			providerColorBackground = "#FFFFCC00";
			providerColorForeground = "#FFD40511";
		}

		public override void ChangeDataURL()
		{
			urlToNavigate = @"https://activetracing.dhl.com/DatPublic/datSelection.do";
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
					// Resets the fixed link before each fetch.
					ChangeDataURL();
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

					// The first two characters of the culture, e.g. "de-DE" becomes "de". A
					// shorter culture throws and ends as error -1.
					var currentCulture = App.currentCulture[..2];

					switch (currentCulture)
					{
						// These cultures and "cs" send a language parameter. Any other culture
						// omits it.
						case "de" or "fr" or "es" or "pl" or "nl" or "it":
							loQueSea = $@"https://api-eu.dhl.com/track/shipments?trackingNumber=" + numSeguimiento + $@"&language=" + currentCulture;
							break;
						case "cs":
							loQueSea = $@"https://api-eu.dhl.com/track/shipments?trackingNumber=" + numSeguimiento + $@"&language=" + currentCulture;
							break;
						default:
							loQueSea = $@"https://api-eu.dhl.com/track/shipments?trackingNumber=" + numSeguimiento;
							break;
					}

					var request2 = await client.GetAsync(loQueSea);

					var html = await GetContent(request2);
					// An empty body skips parsing and CheckEstados entirely and leaves error at 0.
					if (!string.IsNullOrEmpty(html))
					{
						errorString = html;
						auxBool = false;
						var estados = new System.Collections.Generic.List<ClaseEstado>();

						var myDeserializedClass = JsonConvert.DeserializeObject<PackageDHLAPI>(html);

						// A null shipments list throws here, which the catch records as error -1.
						if (myDeserializedClass != null && myDeserializedClass.shipments.Count > 0)
						{
							if (!string.IsNullOrEmpty(myDeserializedClass.shipments.First().estimatedTimeOfDelivery))
							{
								timeEstimated = DateTimeOffset.Parse(myDeserializedClass.shipments.First().estimatedTimeOfDelivery, new CultureInfo("de")).DateTime;
							}

							if(myDeserializedClass.shipments.First().status != null && !string.IsNullOrEmpty(myDeserializedClass.shipments.First().status.statusCode))
							{
								auxBool = myDeserializedClass.shipments.First().status.statusCode.ToLower() == "delivered";
							}

							if (myDeserializedClass.shipments.First().origin != null && myDeserializedClass.shipments.First().origin.address != null)
							{
								// addressLocality is assigned as is, so it can be null.
								senderAddress = myDeserializedClass.shipments.First().origin.address.addressLocality;
							}

							if (myDeserializedClass.shipments.First().destination != null && myDeserializedClass.shipments.First().destination.address != null)
							{
								receiverAddress = myDeserializedClass.shipments.First().destination.address.addressLocality;
							}

							// A missing events array throws, which the catch records as error -1.
							if (myDeserializedClass.shipments.First().events.Count > 0)
							{
								foreach (DHLAPIEvents item in myDeserializedClass.shipments.First().events)
								{
									//ENTREGADO CHECK
									auxBool = auxBool || item.statusCode == "delivered" || item.description.ToLower() == "delivered";

									ClaseEstado estadoTmp;
									DateTime timeTmp = new DateTime();
									timeTmp = DateTimeOffset.Parse(item.timestamp, new CultureInfo("de")).DateTime;
									string estadoTmp2 = item.description.ToUpper();
									DateTime timeTmp2 = timeTmp;

									if (item.location != null)
									{
										estadoTmp = new ClaseEstado(estadoTmp2, timeTmp2, await GetCoordinatesFromLugar(timeTmp, item.location.address.addressLocality));
									}
									else
									{
										estadoTmp = new ClaseEstado(estadoTmp2, timeTmp2, null);
									}
									estadoTmp.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
									estados.Add(estadoTmp);
								}
							}
						}

						// Runs even when no shipment was found, and then receives an empty list.
						CheckEstados(estados, manualUpdate);
					}
				}
				catch (Exception e)
				{
					errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
					error = -1;
				}
			}
			else
			{
				// Unlike ClaseDeliverDHL, isUpdating is reset below on every path, and
				// timeLastUpdate is not touched here.
				error = -2;
			}

			isUpdating = false;
		}

		/// <summary>
		/// Compares each full state text, lower-cased, to these words. States are stored
		/// upper-cased, so "ZUGESTELLT" matches, but "DELIVERED TO NEIGHBOUR" does not, because the
		/// whole string must be equal.
		/// </summary>
		public override bool IsEntregado()
		{
			foreach (var estado in estados)
			{
				if (estado.estado.ToLower() == "livré" ||
					estado.estado.ToLower() == "delivered" ||
					estado.estado.ToLower() == "zugestellt" ||
					estado.estado.ToLower() == "entregado" ||
					estado.estado.ToLower() == "entregue" ||
					estado.estado.ToLower() == "consegnato" ||
					estado.estado.ToLower() == "geleverd" ||
					estado.estado.ToLower() == "dostarczone" ||
					estado.estado.ToLower() == "tillgänglig")
				{
					return true;
				}
			}

			return false;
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
}
