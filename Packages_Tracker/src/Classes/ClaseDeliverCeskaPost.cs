/*
 * Tracks a Česká Pošta parcel by asking two sources in turn. Update first posts the tracking
 * number and a language code to a JSON endpoint. If the reply holds the English or Czech "no
 * record" message, it instead fetches the postaonline.cz page and scrapes the table rows that
 * follow the last "datatable2" marker. Both paths build ClaseEstado entries, look up coordinates
 * for each place and pass the list to CheckEstados. auxBool records which path produced the data,
 * and GetClaseEstadoActual uses it to choose the first or last state.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Packages_Tracker;
using Task = System.Threading.Tasks.Task;

namespace Classes;

[DataContract]
public class ClaseDeliverCeskaPost : ClaseDeliverParser
{
	public ClaseDeliverCeskaPost()
		: base(false, false, false, false, false, false)
	{
		Initialize();
	}

	public ClaseDeliverCeskaPost(string nombre, string numSeguimiento)
		: base(nombre, numSeguimiento)
	{
		Initialize();
	}

	/// <summary>
	/// Sets the provider's name, icon and colours and builds the URL from numSeguimiento as it is
	/// now; ChangeDataURL rebuilds the URL, and Update calls it before each query.
	/// </summary>
	private void Initialize()
	{
		urlToNavigate = "https://www.postaonline.cz/trackandtrace/-/zasilka/cislo?parcelNumbers=" + numSeguimiento;
		nombreProv = "Česká Pošta";
		pathImage = "ms-appx:///Assets/Icons/ceskapost-icon.png";
		providerColorBackground = "#FFFEDA3C";
		providerColorForeground = "#FF17207B";
	}

	public override void ChangeDataURL()
	{
		urlToNavigate = "https://www.postaonline.cz/trackandtrace/-/zasilka/cislo?parcelNumbers=" + numSeguimiento;
	}

	public override async Task Update(bool manualUpdate = false)
	{
		if (NetworkStatusMonitor.GetIsNetworkAvailable())
		{
			try
			{
				// error is 0 while the update runs, -1 if an exception is caught and -2 when no
				// network is available; isUpdating is cleared at the end whatever the outcome.
				error = 0;
				isUpdating = true;
				isUpdated = false;
				ChangeDataURL();
				HttpClientHandler handler = new HttpClientHandler
				{
					AutomaticDecompression = DecompressionMethods.GZip
				};
				HttpClient client = new HttpClient(handler);
				// Only the first two letters of the app culture are kept, and anything but Czech
				// becomes English: "cs-CZ" gives "cs", "de-DE" gives "en".
				string culture = App.currentCulture.Substring(0, 2);
				culture = ((culture == "cs") ? "cs" : "en");
				// These headers present the request as an Android client to the cptoe.foxtest.cz
				// host; "identity" asks for an uncompressed body even though the handler accepts
				// GZip.
				client.DefaultRequestHeaders.Add("Accept-Encoding", "identity");
				client.DefaultRequestHeaders.Add("User-Agent", "Dalvik/2.1.0 (Linux; U; Android 6.0)");
				client.DefaultRequestHeaders.Add("Host", "cptoe.foxtest.cz");
				client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
				client.DefaultRequestHeaders.Add("Cf-Yfmcpto-Iid", "mjumdjkz");
				FormUrlEncodedContent parameters = new FormUrlEncodedContent(new KeyValuePair<string, string>[2]
				{
					new KeyValuePair<string, string>("language", culture),
					new KeyValuePair<string, string>("idParcel[]", numSeguimiento)
				});
				HttpContent content2 = (await client.PostAsync("https://cptoe.foxtest.cz/android/v2/parcelHistory2", parameters)).Content;
				string resContentOld = null;
				using (Stream stream2 = await content2.ReadAsStreamAsync())
				{
					StreamReader reader = new StreamReader(stream2);
					try
					{
						resContentOld = await reader.ReadToEndAsync();
					}
					finally
					{
						if (reader != null)
						{
							((IDisposable)reader).Dispose();
						}
					}
				}
				// The fallback client reuses the same handler; the culture code also picks the
				// page language in the URL path.
				if (resContentOld.Contains("There is no record for a consignment with this posting") || resContentOld.Contains("Zásilka tohoto podacího čísla není v"))
				{
					HttpContent content = (await new HttpClient(handler)
					{
						DefaultRequestHeaders = 
						{
							{
								"Accept",
								"text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9"
							},
							{
								"User-Agent",
								App.agent
							},
							{
								"Host",
								"www.postaonline.cz"
							},
							{ "Connection", "Keep-Alive" }
						}
					}.GetAsync("https://www.postaonline.cz/" + culture + "/trackandtrace/-/zasilka/cislo?parcelNumbers=" + numSeguimiento)).Content;
					string res = null;
					using (Stream stream = await content.ReadAsStreamAsync())
					{
						StreamReader reader = new StreamReader(stream);
						try
						{
							res = await reader.ReadToEndAsync();
						}
						finally
						{
							if (reader != null)
							{
								((IDisposable)reader).Dispose();
							}
						}
					}
					if (!string.IsNullOrEmpty(res))
					{
						// auxBool true marks scraped data, for which GetClaseEstadoActual takes
						// the first state as the current one.
						auxBool = true;
						// The raw reply goes into errorString, so a later exception message is
						// followed by the content that was being parsed.
						errorString = res;
						List<ClaseEstado> _estados = new List<ClaseEstado>();
						// If the marker is missing, LastIndexOf gives -1 and the +1 makes it 0, so
						// the whole page is scanned.
						string stringConsulta = res.Substring(res.LastIndexOf("datatable2") + 1);
						// Parsing starts at the end of the first row after the marker, so that row
						// is not read as an event.
						int states = stringConsulta.IndexOf("</tr>");
						while (states != -1)
						{
							stringConsulta = stringConsulta.Substring(states);
							DateTime date = default(DateTime);
							string status = "";
							string location = "";
							string postoffice = "";
							// Each row is read as four cells in order: date, status, location and
							// post office. For each cell the text is cut to just after the "<td"
							// tag's ">", read up to "</td>", and stripped of <strong> tags.
							stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
							stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
							// The date is parsed with Czech culture, and .DateTime drops the
							// offset.
							date = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("<strong>", "").Replace("</strong>", "")
								.Trim(), new CultureInfo("cs")).DateTime;
							stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
							stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
							status = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("<strong>", "").Replace("</strong>", "")
								.Trim();
							stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
							stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
							location = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("<strong>", "").Replace("</strong>", "")
								.Trim();
							stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
							stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
							postoffice = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("<strong>", "").Replace("</strong>", "")
								.Trim();
							// When the post office cell holds a link, only the link text is kept.
							if (postoffice.Contains("<a"))
							{
								postoffice = postoffice.Substring(postoffice.IndexOf("<a") + 1);
								postoffice = postoffice.Substring(postoffice.IndexOf(">") + 1);
								postoffice = postoffice.Substring(0, postoffice.IndexOf("</a>"));
							}
							// For example, a post office "Praha 1" with location "Praha" becomes
							// "Praha 1 (Praha)"; if either one is empty, the post office is used
							// as it is.
							if (!string.IsNullOrEmpty(location) && !string.IsNullOrEmpty(postoffice))
							{
								postoffice = postoffice + " (" + location + ")";
							}
							// Coordinates are awaited one row at a time, so events are resolved in
							// page order.
							ClaseEstado _estado = new ClaseEstado(status, date, await GetCoordinatesFromLugar(date, postoffice));
							_estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
							_estados.Add(_estado);
							// The loop ends when no "<tr" remains, when "</table" comes before it,
							// or when no "</table" is left at all, because that -1 is below any
							// found index.
							states = stringConsulta.IndexOf("<tr");
							if (stringConsulta.IndexOf("</table") < states)
							{
								states = -1;
							}
						}
						CheckEstados(_estados, manualUpdate);
					}
				}
				else if (!string.IsNullOrEmpty(resContentOld))
				{
					// auxBool false marks JSON data, for which GetClaseEstadoActual takes the last
					// state as the current one.
					auxBool = false;
					errorString = resContentOld;
					List<ClaseEstado> _estados = new List<ClaseEstado>();
					// Only the first parcel in the returned list is used.
					List<PackageCeska> listData = JsonConvert.DeserializeObject<List<PackageCeska>>(resContentOld);
					if (listData != null && listData.Count > 0)
					{
						// timeEstimated is changed only when the reply carries a delivery date.
						if (!string.IsNullOrEmpty(listData[0].deliveryDate))
						{
							DateTimeOffset dto2 = DateTimeOffset.Parse(listData[0].deliveryDate, new CultureInfo("cs"));
							timeEstimated = dto2.DateTime;
						}
						foreach (CeskaStates dataEvent in listData[0].states)
						{
							DateTime dateEvent = DateTimeOffset.Parse(dataEvent.date, new CultureInfo("cs")).DateTime;
							string stringConsulta = dataEvent.text;
							ClaseEstado _estado = new ClaseEstado(stringConsulta, dateEvent, await GetCoordinatesFromLugar(dateEvent, dataEvent.postoffice));
							_estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
							_estados.Add(_estado);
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
		// Passes the English and Czech words for "delivered" to IsDelivered.
		return IsDelivered(new List<string> { "delivered", "dodáno" }, null);
	}

	public override ClaseEstado GetClaseEstadoActual()
	{
		// Returns null when there are no states; otherwise it returns the last state for JSON data
		// and the first for scraped data.
		if (!auxBool)
		{
			if (estados.Count <= 0)
			{
				return null;
			}
			return estados.Last();
		}
		if (estados.Count <= 0)
		{
			return null;
		}
		return estados.First();
	}

	/// <summary>
	/// Calls the base GetLocations with false.
	/// </summary>
	public List<ClaseLocation> GetLocations()
	{
		return base.GetLocations(false);
	}
}
