/*
 * Fetches TCS shipment tracking as JSON and turns it into ClaseEstado entries for the shared
 * ClaseDeliverParser logic. Update posts the tracking number as a form field to the GetData
 * endpoint, reads the whole body and deserializes it into the small PackageTCS model at the
 * bottom. It builds one state per DeliveryInfo item, then one per Checkpoints item, geocodes each
 * through GetCoordinatesFromLugar, stamps it with the provider fields set in Initialize and hands
 * the list to CheckEstados. The error, isUpdating and errorString fields are the status Update
 * leaves behind for callers.
 */
#nullable disable
using Newtonsoft.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
	[DataContract]
	public class ClaseDeliverTCS : ClaseDeliverParser
	{
		/// <summary>
		/// Both constructors end in Initialize, so provider name, icon, colours and URL are set
		/// whichever one creates the object.
		/// </summary>
		public ClaseDeliverTCS() : base(false, false, false, false, false, false)
		{
			Initialize();
		}

		public ClaseDeliverTCS(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
		{
			Initialize();
		}

		private void Initialize()
		{
			urlToNavigate = "https://www.tcsexpress.com/Tracking";
			nombreProv = "TCS";
			pathImage = "ms-appx:///Assets/Icons/tcs-icon.png";
			providerColorBackground = "#FFC30F1A";
			providerColorForeground = "#FFFFFFFF";
		}

		/// <summary>
		/// The TCS page URL does not depend on the tracking number, so this only restores the fixed
		/// address.
		/// </summary>
		public override void ChangeDataURL()
		{
			urlToNavigate = "https://www.tcsexpress.com/Tracking";
		}

		public async override Task Update(bool manualUpdate = false)
		{
			// When no network is reported, no request is made and error becomes -2; isUpdating is
			// still cleared at the end of the method.
			if (NetworkStatusMonitor.GetIsNetworkAvailable())
			{
				try
				{
					// error 0 and isUpdating true mark a fresh attempt; any exception below
					// replaces error with -1.
					error = 0;
					isUpdating = true;
					isUpdated = false;
					ChangeDataURL();

					HttpClientHandler handler = new HttpClientHandler();
					handler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate | DecompressionMethods.Brotli;

					HttpClient httpClient = new HttpClient(handler);
					httpClient.DefaultRequestHeaders.Add("Accept", "application/json, text/javascript, */*; q=0.01");
					httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip, deflate, br");
					httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
					httpClient.DefaultRequestHeaders.Add("Host", "www.tcsexpress.com");
					httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
					httpClient.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
					httpClient.DefaultRequestHeaders.Add("Referer", "https://www.tcsexpress.com/Tracking");
					httpClient.DefaultRequestHeaders.Add("Origin", "https://www.tcsexpress.com");

					// The body carries the tracking number as the single form field
					// TrackingNumber.
					StringContent content = new StringContent("TrackingNumber=" + numSeguimiento, Encoding.UTF8, "application/x-www-form-urlencoded");

					HttpResponseMessage response = await httpClient.PostAsync("https://www.tcsexpress.com/Tracking/GetData", content);

					HttpContent responseContent = response.Content;
					string consulta = null;
					Stream stream = await responseContent.ReadAsStreamAsync();
					using (StreamReader reader = new StreamReader(stream))
					{
						consulta = await reader.ReadToEndAsync();
					}

					if (!string.IsNullOrEmpty(consulta))
					{
						// The raw body is kept in errorString so that a failure while parsing can
						// be reported together with the text that caused it.
						errorString = consulta;

						List<ClaseEstado> _estados = new();

						PackageTCS tempDeliver = JsonConvert.DeserializeObject<PackageTCS>(consulta);

						if (tempDeliver != null)
						{
							// DeliveryInfo entries are added before Checkpoints entries, so the
							// list follows the two JSON arrays one after the other; a missing
							// array makes the foreach throw, which ends in the catch with error
							// -1.
							foreach (TCSDeliveryInfo item in tempDeliver.TrackDetailReply.DeliveryInfo)
							{
								DateTime fecha = new DateTime();
								// Timestamps are read with English culture rules and the offset is
								// dropped, keeping only the DateTime part.
								fecha = DateTimeOffset.Parse(item.dateTime, new CultureInfo("en")).DateTime;

								ClaseEstado tempEstado = new(item.status, fecha, await GetCoordinatesFromLugar(fecha, item.station));
								tempEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

								_estados.Add(tempEstado);
							}

							foreach (TCSCheckpoints item in tempDeliver.TrackDetailReply.Checkpoints)
							{
								DateTime fecha = new DateTime();
								fecha = DateTimeOffset.Parse(item.dateTime, new CultureInfo("en")).DateTime;

								// For checkpoints, the recievedBy text is what gets geocoded as
								// the place.
								ClaseEstado tempEstado = new(item.status, fecha, await GetCoordinatesFromLugar(fecha, item.recievedBy));
								tempEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

								_estados.Add(tempEstado);
							}
						}

						CheckEstados(_estados, manualUpdate);
					}
				}
				catch (Exception ex)
				{
					// The exception text is put in front of whatever response was stored, so both
					// survive in errorString.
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
			// Delivery is decided by IsDelivered with the single keyword "delivered".
			return IsDelivered(new List<string> { "delivered" });
		}

		public override ClaseEstado GetClaseEstadoActual()
		{
			// Empty estados gives null; otherwise the first stored state is taken as the current
			// one.
			if (estados.Count <= 0)
			{
				return null;
			}

			return estados.First();
		}
	}

	/// <summary>
	/// Shape the JSON deserializer fills: TrackDetailReply holding the DeliveryInfo and Checkpoints
	/// arrays, each item with a place, a timestamp string and a status.
	/// </summary>
	public class PackageTCS
	{
		public TCSTrackDetailReply TrackDetailReply { get; set; }
	}

	public class TCSTrackDetailReply
	{
		public List<TCSDeliveryInfo> DeliveryInfo { get; set; }
		public List<TCSCheckpoints> Checkpoints { get; set; }
	}

	public class TCSDeliveryInfo
	{
		public string station { get; set; }
		public string dateTime { get; set; }
		public string status { get; set; }
	}

	public class TCSCheckpoints
	{
		public string recievedBy { get; set; }
		public string dateTime { get; set; }
		public string status { get; set; }
	}
}
