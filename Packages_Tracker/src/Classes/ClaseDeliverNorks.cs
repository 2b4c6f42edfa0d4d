/*
 * Tracks Norsk Global shipments by posting the tracking number as JSON to the carrier's tracking
 * endpoint, which answers with a JSON array holding the shipment. Update cuts the object out of
 * that array and deserializes it into PackageNorks. It sets auxBool from the status description
 * and turns each narrative entry into a ClaseEstado before handing the list to CheckEstados.
 * IsEntregado just returns auxBool, so the delivered flag reflects the last package Update parsed.
 * PackageNorks and NorksNarrative mirror the response fields that are read.
 */
namespace Classes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Net.Http;
    using System.Text;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using System.Net;
    using Packages_Tracker;
    using System.Linq;
    using System.Runtime.Serialization;

    #region Packages_Tracker

    [DataContract]
    public class ClaseDeliverNorks : ClaseDeliverParser
    {
        #region Initialization

        public ClaseDeliverNorks() : base(false, false, false, false, false, false)
        {
            this.Initialize();
        }

        public ClaseDeliverNorks(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            this.Initialize();
        }

        /// <summary>
        /// Called from both constructors; the link is a fixed page without the tracking number.
        /// </summary>
        private void Initialize()
        {
            this.urlToNavigate = "http://norsk.global/track-and-trace/";
            this.nombreProv = "Norks Global";
            this.pathImage = "ms-appx:///Assets/Icons/norks-icon.png";
            this.providerColorBackground = "#FF0F4432";
            this.providerColorForeground = "#FFE32628";
        }

        /// <summary>
        /// Sets the same fixed link as Initialize, since it does not depend on numSeguimiento.
        /// </summary>
        public override void ChangeDataURL()
        {
            this.urlToNavigate = "http://norsk.global/track-and-trace/";
        }
        #endregion Initialization

        #region Update
        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Reset at the start, so only this run's outcome is reported.
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;

                    this.ChangeDataURL();

                    // A client is created per update; the handler's gzip decompression turns the
                    // gzip response requested below back into text.
                    var httpClient = new HttpClient(new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip });
                    httpClient.DefaultRequestHeaders.Add("accept", "application/json");
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    httpClient.DefaultRequestHeaders.Add("Host", "eturns.norsk-global.com");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // Built by concatenation: tracking number AB123 yields the body
                    // {"reference":"AB123"}.
                    var content = new StringContent("{\"reference\":\"" + this.numSeguimiento + "\"}", Encoding.UTF8, "application/json");
                    var response = await httpClient.PostAsync("http://eturns.norsk-global.com/YOUR_TRACKING_KEY/tracking", content);
                    var responseContent = response.Content;

                    String consulta = null;
                    using (var stream = await responseContent.ReadAsStreamAsync())
                    using (var reader = new StreamReader(stream))
                    {
                        consulta = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(consulta))
                    {
                        // Raw response kept so a later exception is reported together with it.
                        this.errorString = consulta;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // Keeps only the text between the first "[" and the last "]", e.g. [{...}]
                        // becomes {...}, so the shipment object deserializes directly. With no "["
                        // the start index becomes 0. With no "]" Substring gets a length of -1 and
                        // throws, which the catch records as error -1.
                        consulta = consulta.Substring(consulta.IndexOf("[") + 1);
                        consulta = consulta.Substring(0, consulta.LastIndexOf("]"));

                        var package = JsonConvert.DeserializeObject<PackageNorks>(consulta);
                        if (package != null)
                        {
                            // A case-insensitive substring test, so "Delivered to recipient"
                            // counts as delivered.
                            this.auxBool = package.statusDescription.ToLower().Contains("delivered");
                            // An empty narrative adds nothing and CheckEstados still receives an
                            // empty list.
                            if (package.narrative.Count > 0)
                            {
                                foreach (var item in package.narrative)
                                {
                                    DateTime date = new DateTime();
                                    // Parsed with English culture; the offset is dropped and the
                                    // written clock time is kept.
                                    date = DateTimeOffset.Parse(item.timeStamp, new CultureInfo("en")).DateTime;

                                    // Strips the prefix, e.g. "Status changed to: In transit"
                                    // becomes "In transit".
                                    var _estado = item.message.Replace("Status changed to: ", "");
                                    var _fecha = date;
                                    ClaseEstado _claseEstado = new ClaseEstado(_estado, _fecha, await GetCoordinatesFromLugar(date, item.location));
                                    _claseEstado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                                    _estados.Add(_claseEstado);
                                }
                            }
                        }

                        // Called for any non-empty response, including when deserialization gave
                        // null.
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
            // Runs after both branches, so the updating flag is cleared however the update ended.
            this.isUpdating = false;
        }

        #endregion Update

        /// <summary>
        /// Returns the flag set by the last Update that parsed a package.
        /// </summary>
        public override bool IsEntregado()
        {
            return this.auxBool;
        }

        /// <summary>
        /// Null for an empty state list, otherwise the first stored state.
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
    /// Deserialization target for the object left after the array brackets are removed; property
    /// names match the JSON keys read.
    /// </summary>
    public class PackageNorks
    {
        #region Properties

        public List<NorksNarrative> narrative { get; set; }
        public string statusDescription { get; set; }

        #endregion Properties

        #region Constructors

        public PackageNorks()
        {
        }

        #endregion Constructors
    }

    /// <summary>
    /// One history entry: timeStamp is parsed as a date, location feeds the coordinate lookup and
    /// message becomes the state text.
    /// </summary>
    public class NorksNarrative
    {
        #region Properties

        public string timeStamp { get; set; }
        public string location { get; set; }
        public string message { get; set; }

        #endregion Properties

        #region Constructors

        public NorksNarrative()
        {
        }

        #endregion Constructors
    }

    #endregion Packages_Tracker
}
