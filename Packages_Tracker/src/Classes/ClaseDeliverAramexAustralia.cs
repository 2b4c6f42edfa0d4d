/*
 * Fetches a JSON tracking feed for one label number with a single GET that carries browser-style
 * AJAX headers. The response is deserialized into the small classes at the end of the file, and
 * each scan becomes a ClaseEstado handed to CheckEstados. The estimated delivery date is optional,
 * so parse failures for it are ignored. A failure in any scan's date or description handling ends
 * the whole update with error -1. Other codes: error is 0 at the start, and -2 when there is no
 * network.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.Serialization;
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Globalization;
using System.Linq;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverAramexAustralia : ClaseDeliverParser
    {
        public ClaseDeliverAramexAustralia() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverAramexAustralia(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        private void Initialize()
        {
            // urlToNavigate is the page shown to the user. The data itself comes from the separate
            // API address built in Update.
            urlToNavigate = "https://www.aramex.com.au/tools/track?l=" + numSeguimiento;
            nombreProv = "Aramex Australia";
            pathImage = "ms-appx:///Assets/Icons/aramex-icon.png";
            providerColorBackground = "#FFD32513";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.aramex.com.au/tools/track?l=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    // The empty callback parameter and dataFormat=json ask the API for plain JSON,
                    // which Json.NET then deserializes directly.
                    string GetAramexTrackingLink = "https://www.aramex.com.au/track-api-v6/?callback&LabelNo=" + numSeguimiento + "&dataFormat=json";
                    var httpClienthandler = new HttpClientHandler
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip
                    };
                    // The Referer points to the user-facing track page for the same number, so the
                    // request looks like that page's own AJAX call.
                    var client = new HttpClient(httpClienthandler)
                    {
                        DefaultRequestHeaders =
                        {
                            {
                                "Accept",
                                "application/json, text/javascript, */*; q=0.01"
                            },
                            {
                                "Accept-Encoding",
                                "gzip"
                            },
                            {
                                "User-Agent",
                                App.agent
                            },
                            {
                                "X-Requested-With",
                                "XMLHttpRequest"
                            },
                            {
                                "Host",
                                "www.aramex.com.au"
                            },
                            {
                                "Connection",
                                "Keep-Alive"
                            },
                            {
                                "Referer",
                                $"https://www.aramex.com.au/tools/track?l={numSeguimiento}"
                            }
                        }
                    };

                    var httpResponse = await client
                        .GetAsync(GetAramexTrackingLink);

                    var htmlContent = await GetContent(httpResponse, true);

                    // An empty body skips parsing and CheckEstados entirely, leaving the stored
                    // states unchanged while error stays 0.
                    if (!string.IsNullOrEmpty(htmlContent))
                    {
                        errorString = htmlContent;
                        var _estados = new List<ClaseEstado>();
                        var packages = JsonConvert.DeserializeObject<PackageAramexAustralia>(htmlContent);

                        // A response without a result object still reaches CheckEstados, but with
                        // an empty list.
                        if (packages?.result != null)
                        {
                            // A null or unparsable ETA throws inside this inner try only, so
                            // timeEstimated keeps its previous value and the scans are still read.
                            try
                            {
                                var timeAux = DateTimeOffset.Parse(packages.result.DeliveryETADate, new CultureInfo("en"));
                                timeEstimated = timeAux.DateTime;
                            }
                            catch { }

                            foreach (var package in packages.result.Scans)
                            {
                                var date = new DateTime();
                                string Facility = string.Empty;
                                date = DateTimeOffset.Parse(package.RealDateTime, new CultureInfo("en")).DateTime;

                                // The place is Name alone, or "Name, Franchise" when both are
                                // present, for example "Depot A, Sydney". An empty Name gives an
                                // empty place even if Franchise is set.
                                if (!string.IsNullOrEmpty(package.Name))
                                {
                                    Facility = package.Name;

                                    if (!string.IsNullOrEmpty(package.Franchise))
                                        Facility = string.Format("{0}, {1}", Facility, package.Franchise);
                                }

                                var _estado = new ClaseEstado(package.StatusDescription, date,
                                    await GetCoordinatesFromLugar(date, Facility));
                                _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(_estado);
                            }
                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    errorString =
                        "ex:" + ex + Environment.NewLine + errorString;
                    error = -1;
                }
            else
                error = -2;

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The newest state is taken as the last one stored; an empty list gives null.
            if (estados.Count > 0)
                return estados.Last();

            return null;
        }
    }

    /// <summary>
    /// These classes mirror the JSON response. Property names must match the JSON keys, which
    /// Json.NET matches ignoring case.
    /// </summary>
    public class PackageAramexAustralia
    {
        public AramexAustraliaResult result { get; set; }
    }

    public class AramexAustraliaResult
    {
        public string DeliveryETADate { get; set; }
        public List<AramexAustraliaScans> Scans { get; set; }
    }

    /// <summary>
    /// RealDateTime is parsed with the "en" culture in Update. Name and Franchise together form the
    /// location text that is geocoded.
    /// </summary>
    public class AramexAustraliaScans
    {
        public string RealDateTime { get; set; }
        public string StatusDescription { get; set; }
        public string Name { get; set; }
        public string Franchise { get; set; }
    }

}
