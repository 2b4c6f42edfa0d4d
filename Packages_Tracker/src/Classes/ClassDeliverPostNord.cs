/*
 * Reads a parcel's tracking history from a JSON API with one GET per Update. The response is
 * deserialized into the PackagePostNord tree. The first shipment's status sets auxBool, and the
 * first item's events become geocoded ClaseEstado entries passed to CheckEstados. Both the page
 * URL and the API locale depend on whether the app culture is Swedish. Network loss sets error to
 * -2, and any exception sets error to -1.
 */
using Microsoft.Maui.ApplicationModel;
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
    public class ClaseDeliverPostNord : ClaseDeliverParser
    {
        public ClaseDeliverPostNord() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverPostNord(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // A Swedish culture such as sv-SE gets the Swedish page, and any other, such as en-GB,
            // the English one; the comparison ignores case.
            if (App.currentCulture.Substring(0, 2).ToLower() != "sv")
            {
                urlToNavigate = "https://www.postnord.se/en/our-tools/track-and-trace?shipmentId=" + numSeguimiento;
            } else
            {
                urlToNavigate = "http://www.postnord.se/online-verktyg/verktyg/sok/spara-brev-paket-och-pall#dynamicloading=true&shipmentid=" + numSeguimiento;
            }
            nombreProv = "Postnord";
            pathImage = "ms-appx:///Assets/Icons/postnord-icon.png";
            providerColorBackground = "#FF00A0D6";
            providerColorForeground = "#FFFFFFFF"; 
        }

        /// <summary>
        /// Makes the same choice as Initialize on every Update, so a culture change since
        /// construction takes effect.
        /// </summary>
        public override void ChangeDataURL()
        {
            if (App.currentCulture.Substring(0, 2).ToLower() != "sv")
            {
                urlToNavigate = "https://www.postnord.se/en/our-tools/track-and-trace?shipmentId=" + numSeguimiento;
            } else
            {
                urlToNavigate = "http://www.postnord.se/online-verktyg/verktyg/sok/spara-brev-paket-och-pall#dynamicloading=true&shipmentid=" + numSeguimiento;
            }
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // The flags are reset before the request, so a run that throws ends with error
                    // -1 and isUpdated still false.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    String responseString = null;

                    HttpClientHandler handler = new HttpClientHandler();
                    handler.AutomaticDecompression = DecompressionMethods.GZip;
                    // A new client with fixed headers, including x-bap-key, is built on each
                    // Update.
                    var client = new HttpClient(handler)
                    {
                        DefaultRequestHeaders =
                        {
                            { "Accept", "application/json, text/plain, */*" },
                            { "Accept-Encoding", "gzip" },
                            { "User-Agent", App.agent },
                            { "Host", "api2.postnord.com" },
                            { "Connection", "Keep-Alive" },
                            { "Origin", "https://www.postnord.se" },
                            { "Referer", "https://www.postnord.se/" },
                            { "x-bap-key", "YOUR_POSTNORD_API_KEY" }
                        }
                    };

                    // The locale is sv for Swedish cultures and en otherwise. The code keeps its
                    // casing as taken from the culture, since ToLower is only used for the
                    // comparison.
                    string auxLang = App.currentCulture.Substring(0, 2);
                    if (auxLang.ToLower() != "sv")
                    {
                        auxLang = "en";
                    }

                    var response = await client.GetAsync("https://api2.postnord.com/rest/shipment/v5/trackandtrace/ntt/shipment/recipientview?id=" + numSeguimiento + "&locale=" + auxLang);
                    var content = response.Content;
                    Stream stream = await content.ReadAsStreamAsync();

                    using (StreamReader reader = new StreamReader(stream))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }

                    // An empty body skips parsing and leaves the states unchanged; otherwise the
                    // raw body is kept so exception messages can be prepended to it.
                    if (!String.IsNullOrEmpty(responseString))
                    {
                        errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        PackagePostNord packages = JsonConvert.DeserializeObject<PackagePostNord>(responseString);

                        // If TrackingInformationResponse or its shipments list is absent, the
                        // property access throws and error becomes -1. An empty shipment list
                        // skips parsing, but CheckEstados still receives an empty list.
                        if (packages != null && packages.TrackingInformationResponse.shipments.Count > 0)
                        {
                            // The status is compared lower-cased, so DELIVERED and Delivered both
                            // count; IsEntregado returns this flag.
                            auxBool = (packages.TrackingInformationResponse.shipments.First().status.ToLower() == "delivered");

                            if (packages.TrackingInformationResponse.shipments.First().items.Count > 0)
                            {
                                // Only the first shipment's first item is read, and its events are
                                // added in API order.
                                foreach (PostNordEvents evento in packages.TrackingInformationResponse.shipments.First().items[0].events)
                                {
                                    DateTime fecha = new DateTime();
                                    // Parsed with English culture; the clock time is kept as
                                    // written and any offset is dropped.
                                    fecha = DateTimeOffset.Parse(evento.eventTime, new CultureInfo("en")).DateTime;
                                    String descripcion = evento.eventDescription;

                                    // Location is looked up as "name, country code"; an event
                                    // without a location is looked up with an empty place.
                                    ClaseEstado estado = new ClaseEstado(descripcion, fecha, await GetCoordinatesFromLugar(fecha, evento.location != null ? evento.location.name + ", " + evento.location.countryCode : ""));
                                    estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                    _estados.Add(estado);
                                }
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

        /// <summary>
        /// Returns the flag set from the first shipment's status in the last parsed response.
        /// </summary>
        public override bool IsEntregado()
        {
            return auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the last stored state, or null when there are none.
            if (estados.Count > 0)
            {
                return estados.Last();
            }

            return null;
        }    
    }

    /// <summary>
    /// These classes mirror the API's JSON. Newtonsoft binds by property name, so a renamed
    /// property stays null.
    /// </summary>
    public class PackagePostNord
    {
        public PostNordTrackingInformationResponse TrackingInformationResponse { get; set; }
    }

    public class PostNordTrackingInformationResponse
    {
        public List<PostNordShipments> shipments { get; set; }
    }
    public class PostNordShipments
    {
        public string status { get; set; }
        public List<PostNordItems> items { get; set; }
    }
    public class PostNordItems
    {
        public List<PostNordEvents> events { get; set; }
    }

    public class PostNordEvents
    {
        public string eventTime { get; set; }
        public string eventDescription { get; set; }
        public PostNordLocation location { get; set; }
    }

    public class PostNordLocation
    {
        public string name { get; set; }
        public string countryCode { get; set; }
    }
}
