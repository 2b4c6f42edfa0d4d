/*
 * Tracks Forward Air waybills by calling the carrier's fasttrack service with the number and
 * mapping the first result's status list into ClaseEstado entries. The reply body is decoded with
 * the charset named in its Content-Type when one is given, then deserialized into the
 * PackageForwardAir classes at the end of the file. The estimated available date, when present,
 * becomes timeEstimated, and each status's airport code is geocoded as its place. The finished
 * list goes to the base CheckEstados. The error field ends at -2 when offline, -1 when any step
 * throws, and 0 otherwise.
 */
using System.Globalization;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using Android.Gms.Maps.Model;
using Newtonsoft.Json;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverForwardAir : ClaseDeliverParser
    {
        /// <summary>
        /// The parameterless base call passes six false flags. Initialize still sets the provider
        /// fields.
        /// </summary>
        public ClaseDeliverForwardAir() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverForwardAir(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// The browser URL asks for the number as a waybill, matching the searchtype used in
        /// Update.
        /// </summary>
        private void Initialize()
        {
            this.urlToNavigate = "https://www.forwardair.com/tracking?numbers=" + numSeguimiento +
                "&type=waybill";
            this.nombreProv = "Forward Air";
            this.pathImage = "ms-appx:///Assets/Icons/forwardair-icon.png";
            this.providerColorBackground = "#FFCF112B";
            this.providerColorForeground = "#FF000000";
        }

        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://www.forwardair.com/tracking?numbers=" + numSeguimiento +
                "&type=waybill";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Offline exits before the request, so the stored states are untouched.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
                this.isUpdating = false;
                return;
            }

            try
            {
                // The flags are reset before the request. The catch sets error to -1, and the
                // final line clears isUpdating.
                this.error = 0;
                this.isUpdating = true;
                this.isUpdated = false;

                this.ChangeDataURL();

                HttpClientHandler handler = new HttpClientHandler()
                {
                    AutomaticDecompression = DecompressionMethods.GZip,
                };

                // Referer is set to the same tracking page the browser URL points at.
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Host", "www.forwardair.com");
                client.DefaultRequestHeaders.Add("Referer", $"https://www.forwardair.com/tracking?numbers={numSeguimiento}&type=waybill");
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                // This is the service endpoint rather than the browser page. Its reply is read as
                // JSON below.
                HttpResponseMessage response = await client.GetAsync("https://www.forwardair.com/forwardair/servlet/fwrd.unix.servlet.FAServiceServlet?service=fasttrack&searchtype=waybill&numbers=" + numSeguimiento);

                string result = null;

                HttpContent content = response.Content;

                // With a charset, the reader uses that encoding, and its true argument lets a byte
                // order mark override it. Without one, StreamReader's default UTF-8 with byte
                // order mark detection applies.
                if (response.Content.Headers.ContentType.CharSet != null)
                    using (StreamReader reader = new StreamReader(await content.ReadAsStreamAsync(), Encoding.GetEncoding(response.Content.Headers.ContentType.CharSet), true))
                        result = await reader.ReadToEndAsync();
                else
                    using (StreamReader reader = new StreamReader(await content.ReadAsStreamAsync()))
                        result = await reader.ReadToEndAsync();

                // An empty body skips parsing and CheckEstados, leaving error at 0.
                if (!string.IsNullOrEmpty(result))
                {
                    this.errorString = result;
                    List<ClaseEstado> _estados = new List<ClaseEstado>();

                    PackageForwardAir trackInfo = JsonConvert.DeserializeObject<PackageForwardAir>(result);
                    // A null result skips the status loop, and CheckEstados is then called with an
                    // empty list.
                    if (trackInfo != null)
                    {
                        // Only the first FastTrack entry is read. If the list is empty, indexing
                        // throws and the catch sets error to -1.
                        if (!string.IsNullOrEmpty(trackInfo.FastTrackResponse.FastTrack[0].EstimatedAvailableDate))
                        {
                            // When the estimated date is empty, timeEstimated keeps its earlier
                            // value.
                            var tempDatetimeoffset = DateTimeOffset.Parse(trackInfo.FastTrackResponse.FastTrack[0].EstimatedAvailableDate, new CultureInfo("en"));
                            this.timeEstimated = tempDatetimeoffset.DateTime;
                        }

                        foreach (ForwardAirStatuses estado in trackInfo.FastTrackResponse.FastTrack[0].Statuses)
                        {
                            // RecordDate is parsed with "en" culture, and DateTime keeps its clock
                            // time without applying the offset.
                            DateTimeOffset tempDatetimeoffset = DateTimeOffset.Parse(estado.RecordDate, new CultureInfo("en"));
                            DateTime tempDate = tempDatetimeoffset.DateTime;

                            string ts0 = estado.StatusDescription;
                            DateTime ts1 = tempDate;
                            // AirportCode, not a city name, is what gets passed for geocoding.
                            ClaseEstado claseEstado = new ClaseEstado(ts0, ts1, await GetCoordinatesFromLugar(tempDate, estado.AirportCode));
                            claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(claseEstado);
                        }
                    }

                    // The base CheckEstados receives the states together with manualUpdate.
                    CheckEstados(_estados, manualUpdate);
                }
            }
            catch (Exception ex)
            {
                this.errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                this.error = -1;
            }

            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is decided by the base IsDelivered using the keyword "delivered" and null.
            return IsDelivered(new List<string>() { "delivered" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first entry in estados, or null when the list is empty.
            if (this.estados.Count > 0)
                return this.estados.First();
            else
                return null;
        }
    }

    /// <summary>
    /// Root of the fasttrack JSON reply. Newtonsoft fills it by property name.
    /// </summary>
    public class PackageForwardAir
    {
        public ForwardAirFastTrackResponse FastTrackResponse { get; set; }
    }

    public class ForwardAirFastTrackResponse
    {
        public List<ForwardAirFastTrack> FastTrack { get; set; }
    }

    /// <summary>
    /// One waybill result. Update reads only its estimated date and status list.
    /// </summary>
    public class ForwardAirFastTrack
    {
        public string EstimatedAvailableDate { get; set; }
        public List<ForwardAirStatuses> Statuses { get; set; }
    }

    /// <summary>
    /// One status event: the time it was recorded, its description, and the airport code used as
    /// its place.
    /// </summary>
    public class ForwardAirStatuses
    {
        public string RecordDate { get; set; }
        public string StatusDescription { get; set; }
        public string AirportCode { get; set; }
    }
}
