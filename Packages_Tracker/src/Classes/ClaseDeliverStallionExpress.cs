/*
 * Tracks a Stallion Express parcel through the site's JSON endpoint instead of its HTML page.
 * Update posts the tracking number as a form to the admin-ajax address and deserializes the reply
 * into PackageStallionExpress. It records whether the overall status is "delivered" in auxBool and
 * turns each event into a ClaseEstado for CheckEstados. IsEntregado only reads that flag, so it
 * reflects the last reply that got that far. The three small classes at the end mirror the JSON
 * shape.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

#pragma warning disable 8618
namespace Classes
{
    [DataContract]
    public class ClaseDeliverStallionExpress : ClaseDeliverParser
    {
        #region Construtores. 

        public ClaseDeliverStallionExpress()
        : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverStallionExpress(string nombre, string numSeguimiento)
        : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        void Initialize()
        {
            urlToNavigate = "https://stallionexpress.ca/track/?tracking=" + numSeguimiento;
            nombreProv = "Stallion Express";
            pathImage = "ms-appx:///Assets/Icons/stallionexpress-icon.png";
            providerColorBackground = "#FFF2AB32";
            providerColorForeground = "#FF231F20";
        }
        #endregion
        #region Metodos Publicos

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://stallionexpress.ca/track/?tracking=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
                this.isUpdating = false;
                return;
            }
            try
            {
                isUpdating = true;
                error = 0;
                isUpdated = false;

                ChangeDataURL();

                var httpClientHandler = new HttpClientHandler
                {
                    AutomaticDecompression = System.Net.DecompressionMethods.GZip
                };

                var httpClient = new HttpClient(httpClientHandler);
                // JSON is accepted, and Referer and Origin point at the tracking page, as in a
                // request sent by that page's own script.
                httpClient.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                httpClient.DefaultRequestHeaders.Add("Referer", "https://stallionexpress.ca/track/?tracking=" + numSeguimiento);
                httpClient.DefaultRequestHeaders.Add("Origin", "https://stallionexpress.ca");
                httpClient.DefaultRequestHeaders.Add("Set-Fetch-Dest", "empty");
                httpClient.DefaultRequestHeaders.Add("Set-Fetch-Mode", "cors");
                httpClient.DefaultRequestHeaders.Add("Set-Fetch-Site", "same-origin");


                // The form carries the tracking number and the action name that the endpoint acts
                // on.
                var dictionaryContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("tracking_number", numSeguimiento),
                    new KeyValuePair<string, string>("action", "se_track_form_submission"),
                });

                var result = await httpClient.PostAsync("https://stallionexpress.ca/wp-admin/admin-ajax.php", dictionaryContent);
                string content = await GetContent(result, false, "UTF-8", false);

                // An empty reply sets error -1 and returns directly, without the exception text
                // that the catch would add to errorString.
                if (string.IsNullOrEmpty(content))
                {
                    isUpdating = false;
                    error = -1;
                    return;
                }

                errorString = content;
                List<ClaseEstado> _estados = new();
                // A reply that is not valid JSON makes DeserializeObject throw. A reply without an
                // events list is turned into an exception. Both cases end as error -1.
                PackageStallionExpress resultData = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageStallionExpress>(content);
                if (resultData == null || resultData.events == null)
                {
                    throw new Exception();
                }

                // The overall status decides delivery and is compared in lower case. A missing
                // status throws and is handled by the catch.
                auxBool = resultData.status.ToLower() == "delivered";

                foreach (StallionExpressEvents resultEvents in resultData.events)
                {
                    // Event times are parsed with German culture rules, so a numeric date is read
                    // day before month. The offset is then dropped.
                    DateTimeOffset dateOffset = DateTimeOffset.Parse(resultEvents.datetime,
                                new CultureInfo("de"));
                    DateTime fecha = dateOffset.DateTime;

                    // Status and location come straight from each event, and the location is
                    // passed to GetCoordinatesFromLugar together with the event time.
                    ClaseEstado claseEstado = new(
                            resultEvents.status, fecha,
                            await GetCoordinatesFromLugar(fecha, resultEvents.location));
                    claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                    _estados.Add(claseEstado);
                }

                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                errorString = $"ex: {ex}{Environment.NewLine}{errorString}";
                error = -1;
            }
            isUpdating = false;
        }

        /// <summary>
        /// Returns the first entry of estados, or null when the list is null or empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            List<ClaseEstado> _estados = estados;
            if (_estados != null)
            {
                return _estados.FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Returns the delivery flag set from the overall status in Update.
        /// </summary>
        public override bool IsEntregado()
        {
            return auxBool;
        }

        #endregion
    }

    /// <summary>
    /// Top level of the JSON reply: the event list, a details object and the overall status string.
    /// The property names follow the JSON keys.
    /// </summary>
    public class PackageStallionExpress
    {
        public List<StallionExpressEvents> events { get; set; }
        public StallionExpressDetails details { get; set; }
        public string status { get; set; }
    }

    /// <summary>
    /// One tracking event with all fields kept as text. datetime is parsed in Update, not here.
    /// </summary>
    public class StallionExpressEvents
    {
        public string datetime { get; set; }
        public string status { get; set; }
        public string location { get; set; }
    }

    /// <summary>
    /// Holds the destination from the reply's details object.
    /// </summary>
    public class StallionExpressDetails
    {
        public string destination { get; set; }
    }
}
