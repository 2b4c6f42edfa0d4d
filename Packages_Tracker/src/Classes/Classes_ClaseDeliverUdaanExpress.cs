/*
 * Tracks a shipment through the carrier's JSON API and turns each scan in the reply into a
 * ClaseEstado. Update resets the shared flags, sends a GET with browser-like headers, and
 * deserialises the reply into PackageUdaan. It divides the estimated arrival and each scan
 * timestamp by 1000 before conversion, builds a location from city and state, and passes the list
 * to CheckEstados. Failures in the request or parsing end in the catch with error -1, except the
 * estimated-arrival conversion, which fails without effect. The last element of estados is treated
 * as the current state.
 */
using System;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using System.Collections.Generic;
using Android.Views.Accessibility;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.IO;
using System.Linq;
using static Classes.Globales;
using Packages_Tracker;
using System.Text;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverUdaanExpress : ClaseDeliverParser
    {
        public ClaseDeliverUdaanExpress() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverUdaanExpress(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The same URL is rebuilt by ChangeDataURL so that it follows any change to
            // numSeguimiento.
            urlToNavigate = "https://udaanexpress.com/track/" + numSeguimiento;
            nombreProv = "Udaan Express";
            pathImage = "ms-appx:///Assets/Icons/udaanexpress-icon.png";
            providerColorBackground = "#FFC72824";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://udaanexpress.com/track/" + numSeguimiento;
        }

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

                    HttpClientHandler httpClientHandler = new HttpClientHandler();
                    // Only gzip is decompressed, which matches the Accept-Encoding header below.
                    httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip;
                    HttpClient client = new HttpClient(httpClientHandler)
                    {
                        DefaultRequestHeaders = {
                        { "Accept-Encoding", "gzip" },
                        { "User-Agent", App.agent },
                        { "Referer", "https://udaanexpress.com/track/" + numSeguimiento },
                        { "Authorization", "Bearer undefined" },
                        { "Origin", "https://udaanexpress.com" },
                        { "Sec-Fetch-Dest", "empty" },
                        { "Sec-Fetch-Mode", "cors" },
                        { "Sec-Fetch-Site", "cross-site" },
                        {"Host", "api.udaan.com"},
                        { "Connection", "Keep-Alive" }
                        }
                    };

                    // The tracking number is the last path segment. The HTTP status is not checked
                    // before the body is read.
                    HttpContent content = (await client.GetAsync("https://api.udaan.com/api/logistics-external/post-order/shipmentTracking/" + numSeguimiento)).Content;

                    string result = null;
                    var stream = await content.ReadAsStreamAsync();
                    using (var reader = new StreamReader(stream))
                    {
                        result = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(result))
                    {
                        // The raw body is kept so the catch block can put the exception text in
                        // front of it.
                        errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        var results = JsonConvert.DeserializeObject<PackageUdaan>(result);
                        if (results != null)
                        {
                            try
                            {
                                // eta is divided by 1000 before conversion, so 1700000000000
                                // becomes 1700000000. Any exception here is swallowed, so a bad
                                // eta neither aborts the scans nor changes timeEstimated.
                                timeEstimated = Converters.GetDateTimeFromTimeStamp((long)results.eta / 1000);
                            }
                            catch { }

                            // A reply without a scans list throws here and ends the update in the
                            // catch.
                            foreach (var item in results.scans)
                            {
                                string localidad = "";
                                // This uses the same division by 1000 as eta, but a failure here
                                // aborts the whole update.
                                DateTime fecha = Converters.GetDateTimeFromTimeStamp((long)item.ts / 1000);
                                // With both values present the location is "Mumbai, Maharashtra";
                                // with only a city it is "Mumbai".
                                if (!string.IsNullOrEmpty(item.city))
                                {
                                    localidad = item.city + (!string.IsNullOrEmpty(item.state) ? ", " + item.state : "");
                                }
                                else
                                {
                                    // With no city, the state is used alone, even if it is empty
                                    // or null, and is still passed to GetCoordinatesFromLugar.
                                    localidad = item.state;
                                }

                                var nuevoEstado = new ClaseEstado(item.comment, fecha, await GetCoordinatesFromLugar(fecha, localidad));
                                nuevoEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(nuevoEstado);
                            }
                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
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
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;

            // An empty list gives null. Otherwise the last element of estados is taken as current.
            return estados.Last();
        }
    }

    /// <summary>
    /// eta and ts are numeric timestamps that Update divides by 1000. A missing eta binds as 0.
    /// </summary>
    public class PackageUdaan
    {
        public long eta { get; set; }
        public List<UdaanScans> scans { get; set; }
    }

    public class UdaanScans
    {
        public long ts { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string comment { get; set; }
    }
}
