/*
 * Fetches StarTrack Express tracking events for one consignment number in two HTTP calls and turns
 * them into ClaseEstado entries for the base parser. Update first queries the consignment search
 * endpoint and takes the first consignment's own href and its articles href. It then requests the
 * articles href, sending the consignment href as Referer. From the first article it reads the
 * estimated delivery time and each tracking event, resolving each event's location to coordinates
 * before handing the list to CheckEstados. The small classes at the end only describe the JSON
 * shapes the two responses are read into.
 */
using System;
using System.Net.Http;
using System.Runtime.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverStarTrackExpress : ClaseDeliverParser
    {
        /// <summary>
        /// Both constructors finish in Initialize, so the provider name, icon, colours and page
        /// address are set however the object is built.
        /// </summary>
        public ClaseDeliverStarTrackExpress()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverStarTrackExpress(String nombre, String numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            this.urlToNavigate = "https://startrack.com.au/track/search";
            this.nombreProv = "StarTrack Express";
            this.pathImage = "ms-appx:///Assets/Icons/startrackexpress-icon.png";
            this.providerColorBackground = "#FF31BEFF";
            this.providerColorForeground = "#FF1A385C";
        }

        /// <summary>
        /// Update calls this first; the address here does not depend on the tracking number, unlike
        /// the request built in Update.
        /// </summary>
        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://startrack.com.au/track/search";
        }

        /// <summary>
        /// The error field reports the outcome: 0 during or after a normal run, -1 when any step
        /// throws, and -2 when no network is available, in which case no request is made.
        /// isUpdating is cleared at the end on every path because the catch block does not rethrow.
        /// </summary>
        public async override System.Threading.Tasks.Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    // The handler inflates gzip or deflate bodies, which the Accept-Encoding
                    // header below asks for.
                    HttpClientHandler httpHandler = new HttpClientHandler()
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate
                    };

                    HttpClient clientHTTP = new HttpClient(httpHandler);

                    clientHTTP.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                    clientHTTP.DefaultRequestHeaders.Add("Accept-Encoding", "gzip, deflate");
                    clientHTTP.DefaultRequestHeaders.Add("Accept-Language", "en-US");

                    clientHTTP.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    clientHTTP.DefaultRequestHeaders.Add("Host", "digitalapi.auspost.com.au");
                    clientHTTP.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    clientHTTP.DefaultRequestHeaders.Add("Referer", "https://startrack.com.au/track/search");
                    clientHTTP.DefaultRequestHeaders.Add("Origin", "https://startrack.com.au");
                    clientHTTP.DefaultRequestHeaders.Add("X-DataDome-ClientID", ".keep");

                    clientHTTP.DefaultRequestHeaders.Add("api-key", "YOUR_API_KEY");

                    clientHTTP.DefaultRequestHeaders.Remove("Cache-Control");

                    // First call: the search endpoint returns a consignments list whose entries
                    // carry links rather than the events themselves.
                    var response = await clientHTTP.GetAsync("https://digitalapi.auspost.com.au/consignmentapi/v1/consignments?q=" + numSeguimiento);

                    HttpContent content = response.Content;

                    string responseString = null;

                    string prevRespBodyHref;
                    string prevRespBodyReferer;
                    string respBodyDecoded;

                    using (var stream = await content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(stream))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }

                    // Both links start empty and keep that value when the search body is empty or
                    // lists no consignments.
                    prevRespBodyHref = "";
                    prevRespBodyReferer = "";


                    if (!string.IsNullOrEmpty(responseString))
                    {
                        PackageStarTrackExpressPrev prevParser = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageStarTrackExpressPrev>(responseString);

                        // Only the first consignment is used; any further matches for the same
                        // number are ignored.
                        if (prevParser.consignments.Count > 0)
                        {
                            prevRespBodyHref = prevParser.consignments[0].articles.href;
                            prevRespBodyReferer = prevParser.consignments[0].href;
                        }
                    }

                    // Referer is removed before being added again, so the second call carries only
                    // the consignment link as its referer.
                    clientHTTP.DefaultRequestHeaders.Remove("Referer");
                    clientHTTP.DefaultRequestHeaders.Add("Referer", prevRespBodyReferer);

                    HttpContent newContent = (await clientHTTP.GetAsync(prevRespBodyHref)).Content;

                    respBodyDecoded = null;

                    using (var stream = await newContent.ReadAsStreamAsync())
                    using (var reader = new StreamReader(stream))
                    {
                        respBodyDecoded = await reader.ReadToEndAsync();
                    }


                    if (!string.IsNullOrEmpty(respBodyDecoded))
                    {
                        // The raw body is kept in errorString so the catch block can prepend the
                        // exception text to the response that was being parsed.
                        errorString = respBodyDecoded;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        PackageStarTrackExpress parser = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageStarTrackExpress>(respBodyDecoded);

                        // Only the first article is read; a body with no articles leaves _estados
                        // empty, and that empty list is still passed to CheckEstados.
                        if (parser!=null && (parser.consignment.articles.items.Count > 0))
                        {
                            if (!string.IsNullOrEmpty(parser.consignment.articles.items[0].estimatedDeliveryOn))
                            {
                                // Parsed with the German culture; taking DateTime keeps the clock
                                // time as written and drops the offset, so 10:30+10:00 stays 10:30
                                // rather than being converted.
                                DateTimeOffset newDateTime = DateTimeOffset.Parse(parser.consignment.articles.items[0].estimatedDeliveryOn, new System.Globalization.CultureInfo("de"));
                                this.timeEstimated = newDateTime.DateTime;
                            }

                            foreach (StarTrackExpressItems1 evento in parser.consignment.articles.items[0].trackingEvents.items)
                            {
                                DateTime _fecha;
                                _fecha = default(DateTime);
                                _fecha = DateTimeOffset.Parse(evento.on, new System.Globalization.CultureInfo("de")).DateTime;

                                String _estado = evento.message;

                                DateTime _fechaAux = _fecha;

                                // The coordinate lookup is awaited inside the loop, so events are
                                // resolved one at a time and added in the order the response lists
                                // them.
                                ClaseEstado claseEstado = new ClaseEstado(_estado, _fechaAux, await GetCoordinatesFromLugar(_fecha, evento.location));

                                // Stamps each state with provider name, icon, colours and tracking
                                // number so it can be shown apart from other providers' states.
                                claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                                _estados.Add(claseEstado);
                            }
                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (System.Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + System.Environment.NewLine + errorString;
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
            // Delegates to the base check with the single keyword "delivered" and null as the
            // second argument.
            return IsDelivered(new List<string>() { "delivered" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null rather than throwing when no states are stored; otherwise the first
            // stored state, in whatever order the base class keeps them.
            if (estados.Count <= 0)
                return null;
            else
                return estados.First();
        }

        /// <summary>
        /// Parameterless wrapper that hides the base overload and always passes false to it.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(false);
        }
    }

    /// <summary>
    /// Shape of the first (search) response: each consignment links to itself and to its articles.
    /// </summary>
    public class PackageStarTrackExpressPrev
    {
        public List<StarTrackExpressConsignmentsPrev> consignments { get; set; }
    }

    public class StarTrackExpressConsignmentsPrev
    {
        public string href { get; set; }
        public StarTrackExpressArticlesPrev articles { get; set; }
    }

    public class StarTrackExpressArticlesPrev
    {
        public string href { get; set; }
    }

    /// <summary>
    /// Shape of the second (articles) response; StarTrackExpressItems1 holds the individual
    /// tracking events with their time, message and location text.
    /// </summary>
    public class PackageStarTrackExpress
    {
        public StarTrackExpressConsignment consignment { get; set; }
    }

    public class StarTrackExpressConsignment
    {

        public StarTrackExpressArticles articles { get; set; }

    }

    public class StarTrackExpressArticles
    {
        public List<StarTrackExpressItems> items { get; set; }
    }

    public class StarTrackExpressItems
    {
        public string estimatedDeliveryOn { get; set; }
        public StarTrackExpressTrackingEvents trackingEvents { get; set; }
    }

    public class StarTrackExpressTrackingEvents
    {
        public List<StarTrackExpressItems1> items { get; set; }
    }

    public class StarTrackExpressItems1
    {
        public string on { get; set; }
        public string message { get; set; }
        public string location { get; set; }
    }
}
