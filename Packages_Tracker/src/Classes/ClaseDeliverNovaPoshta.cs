/*
 * Tracks Nova Poshta consignments through the carrier's JSON API, sending the document number
 * together with the recipient phone number. Both values also go into the browse link. Update posts
 * a getStatusDocuments request and reads only the first returned document. From it, it records the
 * scheduled delivery date and builds at most one ClaseEstado from the current status, which then
 * goes to CheckEstados. The error field reads 0 after a normal run, -1 after an exception and -2
 * when offline. PackageNovaPoshta and NovaPoshtaData mirror the response fields read.
 */
namespace Classes
{
    using Newtonsoft.Json;
    using Packages_Tracker;
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Net;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    #region Packages_Tracker

    [DataContract]
    public class ClaseDeliverNovaPoshta : ClaseDeliverParser
    {
        #region Initialization

        public ClaseDeliverNovaPoshta() : base(false, false, false, true, false, false)
        {
            this.Initialize();
        }

        /// <summary>
        /// Hands the phone number, together with the literal "phoneNumber", to the base constructor
        /// before Initialize builds the link from the stored values.
        /// </summary>
        public ClaseDeliverNovaPoshta(string nombre, string numSeguimiento, string phoneNumber) : base(nombre, numSeguimiento, phoneNumber, "phoneNumber")
        {
            this.Initialize();
        }

        /// <summary>
        /// Shared by both constructors: builds the link and sets the display name, icon and
        /// colours.
        /// </summary>
        private void Initialize()
        {

            if (!String.IsNullOrEmpty(this.phoneNumber) && this.phoneNumber.Contains("+"))
            {
                string codePhone = this.phoneNumber.Substring(3);
            }

            // Tracking number and phone are concatenated into the query as stored; Update
            // refreshes this through ChangeDataURL.
            this.urlToNavigate = "https://novaposhta.ua/en/tracking/?cargo_number=" + this.numSeguimiento + "&phone=" + this.phoneNumber + "&=Find&FeedbackForm%5Bnorobot%5D=555";
            this.nombreProv = "Nova Poshta";
            this.pathImage = "ms-appx:///Assets/Icons/novaposhta-icon.png";
            this.providerColorBackground = "#FFED1C24";
            this.providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Rebuilds the link from the current numSeguimiento and phoneNumber; Update calls it
        /// before each request.
        /// </summary>
        public override void ChangeDataURL()
        {
            if (!String.IsNullOrEmpty(this.phoneNumber) && this.phoneNumber.Contains("+"))
            {
                string codePhone = this.phoneNumber.Substring(3);
            }

            this.urlToNavigate = "https://novaposhta.ua/en/tracking/?cargo_number=" + this.numSeguimiento + "&phone=" + this.phoneNumber + "&=Find&FeedbackForm%5Bnorobot%5D=555";
        }
        #endregion Initialization

        #region Update
        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Cleared first so an earlier failure code does not survive this run.
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;

                    this.ChangeDataURL();

                    string curCulture = App.currentCulture.Substring(0, 2);

                    // Get tracking info
                    var httpClient = new HttpClient(new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip });
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    httpClient.DefaultRequestHeaders.Add("Host", "api.novaposhta.ua");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    httpClient.DefaultRequestHeaders.Add("Referer", "https://devcenter.novaposhta.ua/");
                    httpClient.DefaultRequestHeaders.Add("Origin", "https://devcenter.novaposhta.ua");

                    // Body for the TrackingDocument model's getStatusDocuments call: one document
                    // entry with the tracking number and phone, and Language set to UA.
                    var content = new StringContent("{\"modelName\":\"TrackingDocument\", \"calledMethod\":\"getStatusDocuments\",\"methodProperties\":{ \"Documents\":[{\"MarketplacePartnerToken\":\"YOUR_MARKETPLACE_PARTNER_TOKEN\",\"DocumentNumber\":\"" + this.numSeguimiento + "\",\"Phone\":\"" + this.phoneNumber + "\"}],\"Language\":\"UA\"}}", Encoding.UTF8, "application/json");
                    var response = await httpClient.PostAsync("https://api.novaposhta.ua/v2.0/json/", content);

                    var responseContent = response.Content;
                    String consulta = null;
                    
                    using (var stream = await responseContent.ReadAsStreamAsync())
                    using (var reader = new StreamReader(stream))
                    {
                        consulta = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(consulta))
                    {
                        // Raw JSON kept; the catch prepends exception text so the failing response
                        // stays with the error.
                        this.errorString = consulta;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Only data[0] is read below; any further documents in the array are
                        // ignored.
                        var package = JsonConvert.DeserializeObject<PackageNovaPoshta>(consulta);
                        // A null package or an empty data array skips state creation, so
                        // CheckEstados receives an empty list.
                        if(package != null && package.data.Count > 0)
                        {
                            // Parsed with Ukrainian culture; an empty or unreadable date throws,
                            // ending the update with error -1 before any state is built.
                            DateTimeOffset timeOffset = DateTimeOffset.Parse(package.data[0].ScheduledDeliveryDate, new CultureInfo("uk"));
                            this.timeEstimated = timeOffset.DateTime;

                            // Only the first document yields a single state, dated at
                            // RecipientDateTime and placed at the recipient city. While that date is
                            // empty, the state keeps the date it had with the same status, or is
                            // dated now.
                            DateTime date = !String.IsNullOrEmpty(package.data[0].RecipientDateTime) ? DateTimeOffset.Parse(package.data[0].RecipientDateTime, new CultureInfo("uk")).DateTime
                                : estados.Count > 0 && estados[0].estado == package.data[0].Status ? estados[0].fecha : DateTime.Now;
                            
                            // The status text itself is the state label; the fallback above
                            // compares it with estados[0].estado to reuse the earlier date.
                            var _estado = package.data[0].Status;
                            var _fecha = date;
                            // The coordinate lookup is awaited with the chosen date and
                            // CityRecipient.
                            ClaseEstado _claseEstado = new ClaseEstado(_estado, _fecha, await GetCoordinatesFromLugar(date, package.data[0].CityRecipient));
                            _claseEstado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                            _estados.Add(_claseEstado);
                            
                        }

                        // Receives zero or one state, depending on whether the response held any
                        // documents.
                        this.CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
            {
                this.error = -2;
            }
            // After both branches, so the flag drops on success, exception and offline paths.
            this.isUpdating = false;
        }

        #endregion Update

        /// <summary>
        /// Returns auxBool as currently stored; the update above does not assign it.
        /// </summary>
        public override bool IsEntregado()
        {
            return this.auxBool;
        }

        /// <summary>
        /// Null for an empty list, otherwise the first stored state.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if(this.estados.Count <= 0)
            {
                return null;
            }

            return this.estados.First();
        }
    }

    /// <summary>
    /// Deserialization target for the API reply; data holds one entry per requested document.
    /// </summary>
    public class PackageNovaPoshta
    {
        #region Properties

        public List<NovaPoshtaData> data { get; set; }

        #endregion Properties

        #region Constructors

        public PackageNovaPoshta()
        {
        }

        #endregion Constructors
    }

    /// <summary>
    /// The four document fields read by Update; dates stay strings here and are parsed with
    /// Ukrainian culture there.
    /// </summary>
    public class NovaPoshtaData
    {
        #region Properties

        public string Status { get; set; }
        public string RecipientDateTime { get; set; }
        public string ScheduledDeliveryDate { get; set; }
        public string CityRecipient { get; set; }

        #endregion Properties

        #region Constructors

        public NovaPoshtaData()
        {
        }

        #endregion Constructors
    }

    #endregion Packages_Tracker
}
