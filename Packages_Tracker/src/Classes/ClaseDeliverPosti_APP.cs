/*
 * Fetches one shipment's tracking history from Posti and turns it into ClaseEstado entries for the
 * app. Update first posts to an anonymous token endpoint, then adds the returned id token and
 * first role token as headers. It then posts a GraphQL query for the current tracking number and
 * reads only the first shipment view's parcel. From that parcel it fills the estimated delivery
 * time, sender and receiver addresses, a delivered flag and a list of states, which it hands to
 * CheckEstados. The small classes at the end mirror only the subset of the JSON response that
 * Update reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Classes;

/// <summary>
/// Provider parser for Posti. Its status fields (error, isUpdating, isUpdated, errorString,
/// auxBool) and its estados list come from ClaseDeliverParser and are set or read here.
/// </summary>
[DataContract]
public class ClaseDeliverPosti : ClaseDeliverParser
{
	/// <summary>
	/// Passes six false flags to the base constructor, then sets the provider fields through
	/// Initialize, as the other constructor does.
	/// </summary>
	public ClaseDeliverPosti()
		: base(false, false, false, false, false, false)
	{
		Initialize();
	}

	/// <summary>
	/// The base constructor receives the display name and tracking number, so numSeguimiento is
	/// already set when Initialize builds the tracking URL from it.
	/// </summary>
	public ClaseDeliverPosti(string nombre, string numSeguimiento)
		: base(nombre, numSeguimiento)
	{
		Initialize();
	}

	/// <summary>
	/// Sets the per-provider fields: tracking page URL, provider name, icon path and the two color
	/// strings. Each ClaseEstado built in Update receives the same values through
	/// AddCaracteristics.
	/// </summary>
	private void Initialize()
	{
		urlToNavigate = "http://www.posti.fi/henkiloasiakkaat/seuranta/#/lahetys/" + numSeguimiento;
		nombreProv = "Posti";
		pathImage = "ms-appx:///Assets/Icons/posti-icon.png";
		providerColorBackground = "#FFF2A690";
		providerColorForeground = "#FF3D4A58";
	}

	/// <summary>
	/// Rebuilds urlToNavigate from the current numSeguimiento. Update calls it at the start of
	/// every run, so the URL follows a tracking number changed after construction.
	/// </summary>
	public override void ChangeDataURL()
	{
		urlToNavigate = "http://www.posti.fi/henkiloasiakkaat/seuranta/#/lahetys/" + numSeguimiento;
	}

	/// <summary>
	/// Sets error to 0 at the start, -1 when any exception escapes the inner steps, and -2 when no
	/// network is reported. manualUpdate is only forwarded to CheckEstados. isUpdated is cleared
	/// here but not set again in this method.
	/// </summary>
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
				// GZip decompression pairs with the Accept-Encoding header below, so GetContent
				// receives decompressed text.
				HttpClientHandler httpClientHandler = new HttpClientHandler
				{
					AutomaticDecompression = DecompressionMethods.GZip
				};
				// A new client is built on every run. The authorization and role headers added
				// later therefore do not pile up across repeated updates.
				HttpClient client = new HttpClient(httpClientHandler);
				client.DefaultRequestHeaders.Add("Accept", "*/*");
				client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
				client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
				client.DefaultRequestHeaders.Add("Origin", "https://www.posti.fi");
				client.DefaultRequestHeaders.Add("Referer", "https://www.posti.fi/fi/seuranta");
				client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");				
				StringContent content = new StringContent("");
				// The token request has no body. Its response is read through GetContent and
				// deserialized. A null result skips the shipment request entirely and leaves the
				// previous data untouched.
				HttpResponseMessage response = await client.PostAsync("https://auth-service.posti.fi/api/v1/anonymous_token", null);
				PackagePostiTokens packageTokens = JsonConvert.DeserializeObject<PackagePostiTokens>(await GetContent(response, false, "UTF-8", false));
				if (packageTokens != null)
				{
					string auxTokenPosti = packageTokens.id_token;
					// Uses the first role token when the list has at least one entry, otherwise an
					// empty string. The x-omaposti-roles header is added in both cases.
					string auxRoleTokenPosti = ((packageTokens.role_tokens != null && packageTokens.role_tokens.Count > 0) ? packageTokens.role_tokens.First().token : string.Empty);
					// Headers go on DefaultRequestHeaders, so they are sent with the GraphQL
					// request that follows on the same client.
					client.DefaultRequestHeaders.Add("authorization", "Bearer " + auxTokenPosti);
					client.DefaultRequestHeaders.Add("x-omaposti-roles", auxRoleTokenPosti);
					// Builds the GraphQL request with the tracking number as the externalCode
					// variable. The query asks for many more fields than the DTO classes map.
					// Json.NET by default ignores the unmapped ones.
					StringContent content2 = new StringContent("{\"operationName\":\"getShipmentView\",\"variables\":{\"externalCode\":\"" + numSeguimiento + "\"},\"query\":\"query getShipmentView($externalCode: String) {\n  shipmentView(externalCode: $externalCode) {\n    id\n    displayId\n    displayName\n    shipmentType\n    userRole\n    parcel {\n      errandCode\n      otherTrackingNumber\n      estimatedDeliveryTime\n      selectedEarliestDeliveryTime\n      selectedLatestDeliveryTime\n      confirmedEarliestDeliveryTime\n      confirmedLatestDeliveryTime\n      lastCollectionDate\n      cashOnDelivery {\n        amount\n        currency\n        __typename\n      }\n      postpayValue {\n        amount\n        currency\n        __typename\n      }\n      packageQuantity {\n        value\n        __typename\n      }\n      createdAt\n      departure {\n        city\n        country\n        postcode\n        __typename\n      }\n      destination {\n        city\n        country\n        postcode\n        __typename\n      }\n      events {\n        city\n        eventCode\n        eventDescription {\n          lang\n          value\n          __typename\n        }\n        reasonCode\n        reasonDescription {\n          lang\n          value\n          __typename\n        }\n        recipientSignature\n        timestamp\n        lockerDetails {\n          lockerCode\n          lockerAddress\n          lockerDescription\n          lockerID\n          lockerRackID\n          __typename\n        }\n        shelfId\n        __typename\n      }\n      modifiedAt\n      parties {\n        consignee {\n          ...party\n          __typename\n        }\n        consignor {\n          ...party\n          __typename\n        }\n        delivery {\n          ...party\n          __typename\n        }\n        payer {\n          ...party\n          __typename\n        }\n        __typename\n      }\n      pickupPoint {\n        availabilityTime\n        city\n        country\n        county\n        latitude\n        locationCode\n        longitude\n        postcode\n        province\n        pupCode\n        state\n        street1\n        street2\n        street3\n        type\n        codPayableOnLocation\n        __typename\n      }\n      references {\n        consignor\n        postiOrderNumber\n        mpsCodGroup\n        __typename\n      }\n      status {\n        code\n        description {\n          lang\n          value\n          __typename\n        }\n        __typename\n      }\n      trackingNumber\n      volume {\n        unit\n        value\n        __typename\n      }\n      weight {\n        unit\n        value\n        __typename\n      }\n      width {\n        ...length\n        __typename\n      }\n      height {\n        ...length\n        __typename\n      }\n      length {\n        ...length\n        __typename\n      }\n      __typename\n    }\n    parcelExtensions {\n      actions {\n        actionType\n        actionUrl\n        __typename\n      }\n      exceptions {\n        exceptionType\n        __typename\n      }\n      powerOfAttorneyStatus\n      widget {\n        hasWidget\n        url\n        __typename\n      }\n      displayOptions {\n        type\n        __typename\n      }\n      deliveryMethod {\n        type\n        __typename\n      }\n      senderOptions {\n        type\n        __typename\n      }\n      digitalDeclaration {\n        status\n        action {\n          type\n          url\n          __typename\n        }\n        __typename\n      }\n      customsClearance {\n        status\n        __typename\n      }\n      general {\n        omaPostiShipmentUrl\n        __typename\n      }\n      __typename\n    }\n    freight {\n      cashOnDelivery {\n        amount\n        currency\n        __typename\n      }\n      selectedEarliestDeliveryTime\n      selectedLatestDeliveryTime\n      confirmedEarliestDeliveryTime\n      confirmedLatestDeliveryTime\n      createdAt\n      departure {\n        city\n        country\n        postcode\n        __typename\n      }\n      destination {\n        city\n        country\n        postcode\n        __typename\n      }\n      events {\n        city\n        eventCode\n        eventDescription {\n          lang\n          value\n          __typename\n        }\n        reasonCode\n        reasonDescription {\n          lang\n          value\n          __typename\n        }\n        recipientSignature\n        timestamp\n        __typename\n      }\n      goodsItems {\n        packageQuantity {\n          unit\n          value\n          __typename\n        }\n        packages {\n          trackingNumber\n          events {\n            city\n            eventCode\n            eventDescription {\n              lang\n              value\n              __typename\n            }\n            reasonCode\n            reasonDescription {\n              lang\n              value\n              __typename\n            }\n            recipientSignature\n            timestamp\n            __typename\n          }\n          __typename\n        }\n        __typename\n      }\n      modifiedAt\n      product {\n        additionalInfo {\n          lang\n          value\n          __typename\n        }\n        code\n        name {\n          lang\n          value\n          __typename\n        }\n        __typename\n      }\n      references {\n        consignor\n        postiOrderNumber\n        mpsCodGroup\n        __typename\n      }\n      status {\n        code\n        description {\n          lang\n          value\n          __typename\n        }\n        __typename\n      }\n      parties {\n        consignee {\n          ...party\n          __typename\n        }\n        consignor {\n          ...party\n          __typename\n        }\n        delivery {\n          ...party\n          __typename\n        }\n        __typename\n      }\n      totalLoadingMeters {\n        unit\n        value\n        __typename\n      }\n      totalPackageQuantity {\n        unit\n        value\n        __typename\n      }\n      totalWeight {\n        unit\n        value\n        __typename\n      }\n      totalFreightWeight {\n        unit\n        value\n        __typename\n      }\n      totalVolume {\n        unit\n        value\n        __typename\n      }\n      urls {\n        longEPodUrl\n        __typename\n      }\n      waybillNumber\n      deliveryDate {\n        ...dateRange\n        __typename\n      }\n      pickupDate {\n        ...dateRange\n        __typename\n      }\n      __typename\n    }\n    freightExtensions {\n      actions {\n        actionType\n        actionUrl\n        __typename\n      }\n      displayOptions {\n        type\n        __typename\n      }\n      deliveryMethod {\n        type\n        __typename\n      }\n      __typename\n    }\n    aftershipParcel {\n      courier\n      courierData {\n        country\n        defaultLanguage\n        iconUrl\n        id\n        name\n        otherLanguages\n        otherName\n        phone\n        url\n        __typename\n      }\n      departure {\n        city\n        country\n        postcode\n        __typename\n      }\n      destination {\n        city\n        country\n        postcode\n        __typename\n      }\n      estimatedDeliveryTime\n      selectedEarliestDeliveryTime\n      selectedLatestDeliveryTime\n      confirmedEarliestDeliveryTime\n      confirmedLatestDeliveryTime\n      events {\n        city\n        country\n        eventAdditionalInfo {\n          lang\n          value\n          __typename\n        }\n        eventCode\n        eventDescription {\n          lang\n          value\n          __typename\n        }\n        eventShortName {\n          lang\n          value\n          __typename\n        }\n        postcode\n        reasonCode\n        timestamp\n        __typename\n      }\n      modifiedAt\n      parties {\n        consignee {\n          ...party\n          __typename\n        }\n        consignor {\n          ...party\n          __typename\n        }\n        __typename\n      }\n      pickupPoint {\n        city\n        country\n        postcode\n        __typename\n      }\n      status {\n        code\n        description {\n          lang\n          value\n          __typename\n        }\n        __typename\n      }\n      trackingNumber\n      __typename\n    }\n    pendingTracking {\n      courier\n      courierData {\n        country\n        defaultLanguage\n        iconUrl\n        id\n        name\n        otherLanguages\n        otherName\n        phone\n        url\n        __typename\n      }\n      isPlusShipment\n      modifiedAt\n      trackingNumber\n      waybillNumber\n      __typename\n    }\n    __typename\n  }\n}\n\nfragment length on TrackingLength {\n  unit\n  value\n  __typename\n}\n\nfragment party on ShipmentViewParty {\n  name1\n  city\n  country\n  postcode\n  state\n  street1\n  street2\n  street3\n  account\n  __typename\n}\n\nfragment dateRange on TrackingDateRange {\n  earliest\n  latest\n  __typename\n}\"}", Encoding.UTF8, "application/json");
					HttpResponseMessage response2 = await client.PostAsync("https://oma.posti.fi/graphql/v2", content2);
					string result = await GetContent(response2, false, "UTF-8", false);
					if (!string.IsNullOrEmpty(result))
					{
						// The raw response is kept in errorString before parsing. If parsing later
						// throws, the catch block prepends the exception text to it, so the
						// response stays available for inspection.
						errorString = result;
						List<ClaseEstado> _estados = new List<ClaseEstado>();
						PackagePosti packagePosti = JsonConvert.DeserializeObject<PackagePosti>(result);
						// Only the first shipment view is used, and only when it has a parcel.
						// Otherwise no fields or states are changed by this run.
						if (packagePosti != null && packagePosti.data.shipmentView != null && packagePosti.data.shipmentView.Count > 0 && packagePosti.data.shipmentView.First().parcel != null)
						{
							// A missing or unparsable estimated time is swallowed here, so it
							// cannot stop the address and event steps below.
							try
							{
								if (!string.IsNullOrEmpty(packagePosti.data.shipmentView.First().parcel.estimatedDeliveryTime))
								{
									// Parses with Finnish culture and converts to device local
									// time. For example, 12:00 at offset +03:00 becomes 11:00 on a
									// device at +02:00.
									DateTimeOffset dateDeliverEstimated = DateTimeOffset.Parse(packagePosti.data.shipmentView.First().parcel.estimatedDeliveryTime, new CultureInfo("fi"));
									base.timeEstimated = dateDeliverEstimated.LocalDateTime;
								}
							}
							catch
							{
							}
							// Address failures are also swallowed independently, so the delivered
							// flag and events are still processed.
							try
							{
								if (packagePosti.data.shipmentView.First().parcel.departure != null)
								{
									// Starts from the city, then passes country with a ", " prefix
									// and postcode with " (" and ")" as prefix and suffix to
									// AddNewStringToLocation.
									base.senderAddress = packagePosti.data.shipmentView.First().parcel.departure.city;
									base.senderAddress = AddNewStringToLocation(base.senderAddress, packagePosti.data.shipmentView.First().parcel.departure.country, ", ", "");
									base.senderAddress = AddNewStringToLocation(base.senderAddress, packagePosti.data.shipmentView.First().parcel.departure.postcode, " (", ")");
								}
								if (packagePosti.data.shipmentView.First().parcel.destination != null)
								{
									base.receiverAddress = packagePosti.data.shipmentView.First().parcel.destination.city;
									base.receiverAddress = AddNewStringToLocation(base.receiverAddress, packagePosti.data.shipmentView.First().parcel.destination.country, ", ", "");
									base.receiverAddress = AddNewStringToLocation(base.receiverAddress, packagePosti.data.shipmentView.First().parcel.destination.postcode, " (", ")");
								}
							}
							catch
							{
							}
							// When the response has no status, auxBool keeps the value from the
							// previous update.
							if (packagePosti.data.shipmentView.First().parcel.status != null)
							{
								// The comparison is case-insensitive by lowering the code first.
								// For example, "DELIVERED" and "Delivered" both set the flag to
								// true.
								auxBool = packagePosti.data.shipmentView.First().parcel.status.code.ToLower() == "delivered";
							}
							// States are only rebuilt and checked when an events list is present.
							// An empty list still reaches CheckEstados as an empty collection.
							if (packagePosti.data.shipmentView.First().parcel.events != null)
							{
								foreach (PostiEvents item in packagePosti.data.shipmentView.First().parcel.events)
								{
									DateTime auxDateTime = default(DateTime);
									// Picks the language by the first two letters of the app
									// culture. For example, "fi-FI" gives "fi" and selects the
									// Finnish text, while "en-US" or any other culture selects
									// English. First throws when no entry has that lang, which
									// ends the run in the outer catch with error -1 and no
									// CheckEstados call.
									string auxEventDescription = ((Packages_Tracker.App.currentCulture.Substring(0, 2).ToLower() == "fi") ? item.eventDescription.First((PostiEventDescription p) => p.lang == "fi").value : item.eventDescription.First((PostiEventDescription p) => p.lang == "en").value);
									// The timestamp parse is not guarded, unlike the estimated
									// time. A bad value aborts the whole update through the outer
									// catch.
									DateTimeOffset dateAdd = DateTimeOffset.Parse(item.timestamp, new CultureInfo("fi"));
									auxDateTime = dateAdd.LocalDateTime;
									// Coordinates are looked up for each event in turn, awaited
									// one at a time, using the event's local time and city.
									ClaseEstado estado = new ClaseEstado(auxEventDescription, auxDateTime, await GetCoordinatesFromLugar(auxDateTime, item.city));
									estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
									// States are appended in the order the response lists the
									// events, with no sorting here.
									_estados.Add(estado);
								}
								CheckEstados(_estados, manualUpdate);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Prepends the exception text, so errorString holds the exception first and then
				// the raw response captured earlier, if any.
				errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
				error = -1;
			}
		}
		else
		{
			// No request is sent and no data changes when the network monitor reports no
			// connection.
			error = -2;
		}
		// Runs on every path, including after a caught exception, so isUpdating never stays true
		// after Update completes.
		isUpdating = false;
	}

	/// <summary>
	/// Returns the delivered flag from the most recent update whose response carried a status.
	/// </summary>
	public override bool IsEntregado()
	{
		return auxBool;
	}

	/// <summary>
	/// Returns null for an empty estados list and otherwise its final element. This method only
	/// reads the list and does not sort it.
	/// </summary>
	public override ClaseEstado GetClaseEstadoActual()
	{
		if (estados.Count <= 0)
		{
			return null;
		}
		return estados.Last();
	}
}

/// <summary>
/// Response of the anonymous token call. id_token becomes the bearer token, and the first
/// role_tokens entry's token becomes the roles header.
/// </summary>
public class PackagePostiTokens
{
	public string id_token { get; set; }

	public List<PostiRoleTokens> role_tokens { get; set; }
}

public class PostiRoleTokens
{
	/// <summary>
	/// type is deserialized but not read by Update.
	/// </summary>
	public string type { get; set; }

	public string token { get; set; }
}

/// <summary>
/// Root of the GraphQL response. Update reads data.shipmentView, then the first element's parcel.
/// </summary>
public class PackagePosti
{
	public PostiData data { get; set; }
}

public class PostiData
{
	public List<PostiShipmentView> shipmentView { get; set; }
}

public class PostiShipmentView
{
	public PostiParcel parcel { get; set; }
}

/// <summary>
/// All parcel times are kept as strings and parsed only in Update, with Finnish culture.
/// </summary>
public class PostiParcel
{
	public string estimatedDeliveryTime { get; set; }

	public List<PostiEvents> events { get; set; }

	public PostiStatus status { get; set; }

	public PostiDeparture departure { get; set; }

	public PostiDestination destination { get; set; }
}

/// <summary>
/// Departure and destination have the same three fields. Update joins city, country and postcode
/// into one address string.
/// </summary>
public class PostiDeparture
{
	public string city { get; set; }

	public string country { get; set; }

	public string postcode { get; set; }
}

public class PostiDestination
{
	public string city { get; set; }

	public string country { get; set; }

	public string postcode { get; set; }
}

/// <summary>
/// code is compared lowercase against "delivered" to set the delivered flag.
/// </summary>
public class PostiStatus
{
	public string code { get; set; }
}

/// <summary>
/// city feeds the coordinate lookup, timestamp becomes the state's time, and eventDescription holds
/// one text per language.
/// </summary>
public class PostiEvents
{
	public string city { get; set; }

	public string timestamp { get; set; }

	public List<PostiEventDescription> eventDescription { get; set; }
}

/// <summary>
/// lang is matched exactly against "fi" or "en" when choosing an event description.
/// </summary>
public class PostiEventDescription
{
	public string lang { get; set; }

	public string value { get; set; }
}
