/*
 * Fetches Magyar Posta tracking JSON from a mobile endpoint and turns each status entry into a
 * ClaseEstado with a timestamp and a geocoded post-office location, then passes the list to
 * CheckEstados. Update sets error to 0 at the start, -1 after any exception and -2 when no network
 * is reported, and it clears isUpdating at the end. Delivery is collected in auxBool while
 * parsing, and the first entry of estados is the current state.
 */
using Newtonsoft.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Net.Http;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverMagyarPosta : ClaseDeliverParser
    {
        public ClaseDeliverMagyarPosta() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverMagyarPosta(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.posta.hu/tracking";
            nombreProv = "Magyar Posta Hungary";
            pathImage = "ms-appx:///Assets/Icons/magyarposta-icon.png";
            providerColorBackground = "#FF005D26";
            providerColorForeground = "#FFEF352F";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.posta.hu/tracking";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // The flags are reset before the request, so callers see isUpdating true and
                    // isUpdated false while the fetch runs.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    var handler = new HttpClientHandler()
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip
                    };

                    var httpClient = new HttpClient(handler);
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", "Android 348");
                    httpClient.DefaultRequestHeaders.Add("Host", "postamobil.eu");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    var response = await httpClient.GetAsync(@"https://postamobil.eu/PostaWeb/TrackingInfo?ragszam=" + numSeguimiento + "&language=2&registered=false");
                    var content = response.Content;
                    string webResponse = null;

                    Stream utf8ResponseStream = await content.ReadAsStreamAsync();
                    using (var sReader = new StreamReader(utf8ResponseStream))
                    {
                        webResponse = await sReader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(webResponse))
                    {
                        // The raw body is kept so that, if parsing throws, the catch block
                        // prepends the exception text to the response that caused it.
                        errorString = webResponse;
                        var _estados = new List<ClaseEstado>();
                        // Replacing every occurrence of the tracking number with "statusInfo" lets
                        // a body keyed by that number bind to PackageMagyarPosta.statusInfo, e.g.
                        // {"AB123":[...]} becomes {"statusInfo":[...]}.
                        webResponse = webResponse.Replace(numSeguimiento, "statusInfo");
                        PackageMagyarPosta package = JsonConvert.DeserializeObject<PackageMagyarPosta>(webResponse);
                        // A null statusInfo list makes Count throw, which ends the update with
                        // error -1; an empty list still reaches CheckEstados with no states.
                        if (package != null && package.statusInfo.Count > 0)
                        {
                            foreach (MagyarStatusInfo statusInfo in package.statusInfo)
                            {
                                var newTime = new DateTime();
                                // time is in milliseconds and is divided down to seconds first,
                                // e.g. 1500000000000 becomes 1500000000.
                                newTime = Converters.GetDateTimeFromTimeStamp(statusInfo.time / 1000, false);
                                // auxBool is only OR-ed here, so a single event whose simple
                                // description contains "delivered" in any case is enough for
                                // IsEntregado to report true.
                                auxBool = auxBool || statusInfo.tranzakcioTipusLeirasSimple.ToLower().Contains("delivered");

                                var eventStatus = statusInfo.tranzakcioTipusLeirasSimple;
                                var eventTime = newTime;
                                var _estado = new ClaseEstado(eventStatus, eventTime, await GetCoordinatesFromLugar(newTime, statusInfo.postaNev));
                                _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(_estado);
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

        public override bool IsEntregado()
        {
            return auxBool;
        }
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;
            // Returns null when nothing is stored; otherwise the first entry of estados counts as
            // current.
            return estados.First();
        }
        public List<ClaseLocation> GetLocations()
        {
            // Parameterless wrapper that passes false to the base GetLocations overload.
            return base.GetLocations(false);
        }
    }

    public class PackageMagyarPosta
    {
        public List<MagyarStatusInfo> statusInfo { get; set; }
    }

    /// <summary>
    /// Holds the fields Update reads: the status text, the post office name used for geocoding and
    /// a millisecond timestamp.
    /// </summary>
    public class MagyarStatusInfo
    {
        public string tranzakcioTipusLeirasSimple { get; set; }
        public string postaNev { get; set; }
        public long time { get; set; }
    }
}
