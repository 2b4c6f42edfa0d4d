/*
 * Fetches tracking events for one shipment by posting its tracking number to the provider's
 * tracking site, then scrapes the returned HTML with string searches to get a receiver address and
 * a list of dated events. Update is the entry point. It sets error and isUpdating, refreshes
 * urlToNavigate through ChangeDataURL, builds one ClaseEstado per event and hands the list to the
 * inherited CheckEstados. Both constructors share Initialize for the provider's display data.
 * IsEntregado, GetClaseEstadoActual and GetLocations work from the inherited estados list.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverEPostGlobal : ClaseDeliverParser
    {
        /// <summary>
        /// Passes six false flags to the base constructor, then applies the same provider setup as
        /// the named constructor.
        /// </summary>
        public ClaseDeliverEPostGlobal()
              : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        /// <summary>
        /// Initialize runs only after the base constructor has received the name and tracking
        /// number.
        /// </summary>
        public ClaseDeliverEPostGlobal(String nombre, String numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Sets the page link, plus the name, icon and colour pair that Update attaches to every
        /// event through AddCaracteristics.
        /// </summary>
        private void Initialize()
        {
            this.urlToNavigate = "https://epgtrack.com/" + this.numSeguimiento;
            this.nombreProv = "ePost Global";
            this.pathImage = "ms-appx:///Assets/Icons/epostglobal-icon.png";
            this.providerColorBackground = "#FFF3FEEA";
            this.providerColorForeground = "#FF38B42E";
        }

        /// <summary>
        /// Rebuilds the link from the current numSeguimiento. Update calls this first, so the link
        /// follows a changed tracking number.
        /// </summary>
        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://epgtrack.com/" + this.numSeguimiento;
        }

        /// <summary>
        /// Error codes: -2 means no network and returns before any request, 0 is set at the start
        /// of an attempt, and -1 marks any exception. isUpdating ends false on every path.
        /// </summary>
        public override async Task Update(Boolean manualUpdate = false)
        {
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
                this.isUpdating = false;
                return;
            }
            try
            {
                this.error = 0;
                this.isUpdating = true;
                this.isUpdated = false;

                this.ChangeDataURL();

                // A new handler and client are built on each call. GZip decompression pairs with
                // the Accept-Encoding header, and Referer names the tracking page of this number.
                var handler = new HttpClientHandler() { AutomaticDecompression = System.Net.DecompressionMethods.GZip };
                var httpClient = new HttpClient(handler);
                httpClient.DefaultRequestHeaders.Add("Accept", "*/*");
                httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                httpClient.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
                httpClient.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
                httpClient.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");
                httpClient.DefaultRequestHeaders.Add("Referer", "https://epgtrack.com/" + this.numSeguimiento);
                httpClient.DefaultRequestHeaders.Add("Origin", "https://epgtrack.com");

                // The service takes the tracking number as a single form field named id.
                var formContent = new FormUrlEncodedContent(new[]
                {
                                new KeyValuePair<string, string>("id", numSeguimiento)
                            });
                HttpResponseMessage response = await httpClient.PostAsync("https://epgtrack.com/TrackingShipment/ShipmentData", formContent);
                // A null or empty body is turned into an exception, so it lands in the catch and
                // sets error -1.
                String content = await this.GetContent(response, false, "UTF-8", false);
                if (String.IsNullOrEmpty(content))
                    throw new Exception();

                // The raw page is kept in errorString. If parsing throws later, the catch puts the
                // exception text in front of it.
                this.errorString = content;
                List<ClaseEstado> _estados = new List<ClaseEstado>();
                // The address is optional. When present, it is the text after the first
                // ParcelDetails-Body past the Destination Country label, from the end of that tag
                // up to </p>. Span tags are removed and the text goes through DeleteBlankSpaces.
                if (content.Contains("Destination Country"))
                {
                    this.receiverAddress = content.Substring(content.IndexOf("Destination Country"));
                    this.receiverAddress = this.receiverAddress.Substring(this.receiverAddress.IndexOf("ParcelDetails-Body"));
                    this.receiverAddress = this.receiverAddress.Substring(this.receiverAddress.IndexOf(">") + 1);
                    this.receiverAddress = this.receiverAddress.Substring(0, this.receiverAddress.IndexOf("</p>"));
                    this.receiverAddress = this.DeleteBlankSpaces(this.receiverAddress.Replace("<span>", "").Replace("</span>", "")).Trim();
                }
                // Events start after the last tracking-details-content marker. If that marker is
                // missing, LastIndexOf gives -1 and the +1 makes the search start at the beginning
                // of the page.
                string stringConsulta = content.Substring(content.LastIndexOf("tracking-details-content") + 1);
                // Each pass consumes one event block and then searches what is left for the next
                // date-time marker, so the loop ends when no marker remains.
                int posElement = stringConsulta.IndexOf("date-time");
                while (posElement != -1)
                {
                    stringConsulta = stringConsulta.Substring(posElement);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<p"));
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    // The date comes from the first <p> after the marker and is parsed with
                    // English culture. Only its date part is kept below.
                    DateTime timeDate = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</p>")).Trim(), new CultureInfo("en")).DateTime;
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    // The time sits in the next <span>, and the non-breaking space entity is
                    // removed before parsing.
                    DateTimeOffset timeTime = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Replace("&#xA0;", "").Trim(), new CultureInfo("en"));
                    // A time of exactly midnight gets minute 1. For example, 12:00 AM becomes
                    // 00:01, while 12:30 AM stays 00:30. Seconds are copied unchanged.
                    TimeSpan ts = new TimeSpan(timeTime.Hour, timeTime.Hour == 0 && timeTime.Minute == 0 ? 1 : timeTime.Minute, timeTime.Second);
                    timeDate = timeDate.Date + ts;
                    // The status text is in the <p> after package-status, with &nbsp; removed. The
                    // location text follows location-details, up to </span>.
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("package-status") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<p") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    String eventTranslation = stringConsulta.Substring(0, stringConsulta.IndexOf("</p>")).Replace("&nbsp;", "").Trim();
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("location-details"));
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    String lugarEvent = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();


                    // Location and date go to GetCoordinatesFromLugar, which is awaited once per
                    // event.
                    ClaseEstado claseEstado = new ClaseEstado(eventTranslation, timeDate, await this.GetCoordinatesFromLugar(timeDate, lugarEvent));
                    claseEstado.AddCaracteristics(this.nombreProv, this.pathImage, providerColorBackground, providerColorForeground, this.numSeguimiento);
                    _estados.Add(claseEstado);
                    posElement = stringConsulta.IndexOf("date-time");
                }

                // The list goes to CheckEstados in page order, together with the manualUpdate
                // flag.
                this.CheckEstados(_estados, manualUpdate);

            }
            catch (Exception ex)
            {
                // Any failure ends here with error -1. This includes a marker that is not found,
                // so that Substring receives -1.
                this.errorString = "ex: " + ex.ToString() + Environment.NewLine + this.errorString;
                this.error = -1;
            }
            this.isUpdating = false;

        }

        public override Boolean IsEntregado()
        {
            // Passes the phrase has been delivered, and a second list holding parcel shop, to
            // IsDelivered.
            return this.IsDelivered(new List<string>() { "has been delivered" }, new List<string>() { "parcel shop" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first entry, or null when estados is null or empty.
            return this.estados?.FirstOrDefault();
        }

        public List<ClaseLocation> GetLocations()
        {
            // Calls the base overload with false.
            return base.GetLocations(false);
        }
    }
}
