/*
 * Tracks Fleet Optics parcels by calling the carrier's JSON API with the tracking number and
 * postal code, then mapping the first result's history into ClaseEstado entries. The postal code
 * is stored by the base constructor and is used both in the browser URL and in the API query.
 * Update also builds the receiver text from the destination and reads an estimated delivery time
 * out of any history description that mentions it. The classes after ClaseDeliverFleetOptics
 * describe the JSON shape that Newtonsoft fills in. The error field ends at -2 when offline, -1
 * when the reply is empty or any step throws, and 0 otherwise.
 */
using System.Globalization;
using System.Net;
using System.Runtime.Serialization;
using Android.Gms.Maps.Model;
using Newtonsoft.Json;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverFleetOptics : ClaseDeliverParser
    {
        /// <summary>
        /// The first flag passed to the base is true here, unlike the other providers. Initialize
        /// still sets the provider fields.
        /// </summary>
        public ClaseDeliverFleetOptics() : base(true, false, false, false, false, false)
        {
            Initialize();
        }

        /// <summary>
        /// The postal code and the name "codPostal" go to the base constructor, which makes
        /// codPostal available to Initialize and ChangeDataURL.
        /// </summary>
        public ClaseDeliverFleetOptics(string nombre, string numSeguimiento,
            string codPostal) : base(nombre, numSeguimiento, codPostal, "codPostal")
        {
            Initialize();
        }

        private void Initialize()
        {
            // Both numSeguimiento and codPostal are concatenated as they are. An empty postal code
            // gives a URL ending in '&zip='.
            this.urlToNavigate = "https://fleetopticsinc.ca/tracking?tracking_number=" + numSeguimiento + "&zip=" + codPostal;
            this.nombreProv = "Fleet Optics";
            this.pathImage = "ms-appx:///Assets/Icons/fleetoptics-icon.png";
            this.providerColorBackground = "#FF000000";
            this.providerColorForeground = "#FF00AEEF";
        }

        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://fleetopticsinc.ca/tracking?tracking_number=" + numSeguimiento + "&zip=" + codPostal;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Offline sets error to -2 and returns before any request is made.
            if(!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
                this.isUpdating = false;
                return;
            }
            
            try
            {
                // The flags are reset before the request. Every failure path after this sets error
                // to -1.
                this.error = 0;
                this.isUpdating = true;
                this.isUpdated = false;

                this.ChangeDataURL();

                // Besides GZip and the user agent, the request carries Referer and Origin headers
                // naming the carrier's site.
                HttpClientHandler handler = new HttpClientHandler()
                {
                    AutomaticDecompression = DecompressionMethods.GZip,
                };

                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept", "*/*");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Referer", "https://fleetopticsinc.ca/");
                client.DefaultRequestHeaders.Add("Origin", "https://fleetopticsinc.ca");
                client.DefaultRequestHeaders.Add("Set-Fetch-Dest", "empty");
                client.DefaultRequestHeaders.Add("Set-Fetch-Mode", "cors");
                client.DefaultRequestHeaders.Add("Set-Fetch-Site", "cross-site");
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                // The API takes the tracking number as 'bol' and the postal code as 'zipcode'.
                HttpResponseMessage response = await client.GetAsync($"https://foxapi.fleetoptics.ca/api/track-parcel-cons?detailed=1&bol={numSeguimiento}&zipcode={codPostal}&hide_drivername=1");

                string result = await GetContent(response, false, "UTF-8", false);

                // Unlike a thrown error, an empty reply returns here without changing errorString.
                if (string.IsNullOrEmpty(result))
                {
                    this.isUpdating = false;
                    this.error = -1;
                    return;
                }

                this.errorString = result;
                List<ClaseEstado> _estados = new List<ClaseEstado>();

                // The "\\/" literal is a backslash followed by a slash. Turning each one into '/'
                // unescapes slashes before deserializing.
                List<PackageFleetOptics> trackInfoList = JsonConvert.DeserializeObject<List<PackageFleetOptics>>(result.Replace("\\/", "/"));

                // A null or empty list, or a first element with no track, is turned into an
                // exception, so the catch records error -1.
                if (trackInfoList == null || trackInfoList.Count == 0 || trackInfoList.First().track == null)
                    throw new Exception();

                // Only the first list element is used. The receiver is built only when a
                // destination is present; otherwise its earlier value stays.
                if (trackInfoList.First().track.destination != null)
                {
                    this.receiver = trackInfoList.First().track.destination.address;

                    // City and state are each passed with ", " as the separator and no closing
                    // text. The zip below is passed with " (" and ")".
                    this.receiver = this.AddNewStringToLocation(this.receiver, trackInfoList.First().track.destination.city, ", ", "");

                    this.receiver = this.AddNewStringToLocation(this.receiver, trackInfoList.First().track.destination.state, ", ", "");

                    this.receiver = this.AddNewStringToLocation(this.receiver, trackInfoList.First().track.destination.zip, " (", ")");
                }

                foreach (var estado in trackInfoList.First().track.history)
                {
                    // The check is case-insensitive, but the IndexOf below looks for the exact
                    // text "Estimated Delivery". A different casing makes Substring throw, and the
                    // empty catch swallows it.
                    if (estado.desc.ToLower().Contains("estimated delivery"))
                    {
                        try
                        {
                            var indexESTDelivery = estado.desc.Substring(estado.desc.IndexOf("Estimated Delivery"));
                            // The text after the first ':' is parsed with German culture, so
                            // day-first dates such as dd.MM.yyyy are read correctly.
                            var tempDatetimeoffset = DateTimeOffset.Parse(indexESTDelivery.Substring(indexESTDelivery.IndexOf(":") + 1).Trim(), new CultureInfo("de"));
                            this.timeEstimated = tempDatetimeoffset.DateTime;
                        }
                        catch { }
                    }

                    // Entries without date_time produce no state, though their description can
                    // still set the estimate above.
                    if (!string.IsNullOrEmpty(estado.date_time))
                    {
                        var tempDatetimeoffset = DateTimeOffset.Parse(estado.date_time, new CultureInfo("en"));
                        DateTime tempDate = tempDatetimeoffset.DateTime;

                        string ts0 = estado.status;
                        DateTime ts1 = tempDate;
                        ClaseEstado claseEstado = new ClaseEstado(ts0, ts1, await GetCoordinatesFromLugar(tempDate, estado.eventCity));
                        // status becomes the entry's title, and the full description is kept as
                        // its observation.
                        claseEstado.observacion = estado.desc;
                        claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(claseEstado);
                    }
                }

                // The base CheckEstados receives the states with manualUpdate.
                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                this.errorString = $"ex: {ex}{Environment.NewLine}{errorString}";
                this.error = -1;
            }

            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is decided by the base IsDelivered using the keyword "completed at" and
            // null.
            return IsDelivered(new List<string>() { "completed at" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the last entry in estados, or null when the list is null or empty.
            return this.estados?.LastOrDefault();
        }
    }

    /// <summary>
    /// One element of the JSON array returned by the tracking API.
    /// </summary>
    public class PackageFleetOptics
    {
        public FleetOpticsTrack track { get; set; }
    }

    /// <summary>
    /// The tracking block. Update reads destination and history from it.
    /// </summary>
    public class FleetOpticsTrack
    {
        public string eta { get; set; }
        public string lat { get; set; }
        public string lon { get; set; }
        public List<FleetOpticsHistory> history { get; set; }
        public FleetOpticsDestination destination { get; set; }
    }

    public class FleetOpticsDestination
    {
        public string address { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string zip { get; set; }
    }

    /// <summary>
    /// One history event. date_time is parsed with "en" culture, and eventCity is geocoded.
    /// </summary>
    public class FleetOpticsHistory
    {
        public string desc { get; set; }
        public string status { get; set; }
        public string date_time { get; set; }
        public string eventCity { get; set; }
    }
}
