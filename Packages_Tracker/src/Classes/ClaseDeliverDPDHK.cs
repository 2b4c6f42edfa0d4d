/*
 * Reads a parcel's tracking list from dpdgroup.cn in two steps on one HttpClient. A GET of
 * Tracking.htm yields the TrackSid value, extracted by GetValueFromInput. That value, the tracking
 * number and a time value go into a GET of Tracking.ashx. The reply, with its first and last
 * character stripped, is deserialized into PackageDPDHK. The first order's status sets auxBool for
 * IsEntregado, and each TrackList item becomes a ClaseEstado without coordinates before
 * CheckEstados receives the list. GetClaseEstadoActual returns the first stored entry.
 */
using Classes;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDPDhk : ClaseDeliverParser
    {
        public ClaseDeliverDPDhk() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDPDhk(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "http://dpdgroup.cn/Tracking.htm"; //se pone directo la url porque la forma de la url es distinta
            nombreProv = "DPD.hk";
            pathImage = "ms-appx:///Assets/Icons/dpd-icon.png";
            providerColorBackground = "#FFDC0032";
            providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// The URL is fixed and does not contain the tracking number, so changing numSeguimiento
        /// does not alter it.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "http://dpdgroup.cn/Tracking.htm";
        }
        public override async Task Update(bool manualUpdate = false)
        {
            // Offline skips the requests and sets -2.
            if(NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    HttpClientHandler _handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    HttpClient client = new HttpClient(_handler);

                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "dpdgroup.cn");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // This page has to be read first because the TrackSid value needed by the
                    // second request comes from it.
                    HttpContent content1 = (await client.GetAsync("http://dpdgroup.cn/Tracking.htm")).Content;
                    string result1 = null;

                    using (Stream stream = await content1.ReadAsStreamAsync())
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        result1 = await reader.ReadToEndAsync();
                    }

                    // The same timestamp feeds two parameters: with a timestamp of 1000, Time is
                    // 1000000 and _ is 1000001.
                    long timestamp = Converters.GetTimeStampFromDateTime(DateTime.Now, true);
                    string trackSid = GetValueFromInput(result1, "TrackSid");

                    // These headers are added after the first GET, so only the Tracking.ashx
                    // request sends them.
                    client.DefaultRequestHeaders.Add("Accept", "application/json, text/javascript, */*; q=0.01");
                    client.DefaultRequestHeaders.Add("Referer", "http://dpdgroup.cn/Tracking.htm");
                    client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
                    HttpContent content2 = (await client.GetAsync("http://dpdgroup.cn/Tracking.ashx?&Time=" + (timestamp*1000).ToString() + "&Tracking_AactionNamed=Tracking_GetTrackingList&Tracking_TrackNumber=" + numSeguimiento + "&Tracking_TrackSid=" + trackSid + "&_=" + (timestamp*1000+1).ToString())).Content;
                    string result2 = null;

                    using (Stream stream = await content2.ReadAsStreamAsync())
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        result2 = await reader.ReadToEndAsync();
                    }

                    // An empty reply leaves error at 0 and does not call CheckEstados.
                    if (!String.IsNullOrEmpty(result2))
                    {
                        errorString = result2;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // The first and last characters are dropped before parsing, e.g. "(X)"
                        // becomes "X". A one-character reply gives a negative length, and the
                        // resulting exception ends the update with -1.
                        PackageDPDHK package = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageDPDHK>(result2.Substring(1, result2.Length-2));
                        if (package != null)
                        {
                            // Only the first order counts; an empty list or empty status leaves
                            // auxBool as it was, and a missing OrderList throws into the catch.
                            if(package.OrderList.Count > 0 && !String.IsNullOrEmpty(package.OrderList[0].OrderStatus))
                            {
                                auxBool = package.OrderList[0].OrderStatus.ToLower() == "delivered";
                            }

                            foreach(DPDHKTrackList track in package.TrackList)
                            {
                                DateTime fecha = default(DateTime);
                                // Times are parsed with English culture rules; .DateTime drops any
                                // offset.
                                fecha = DateTimeOffset.Parse(track.TrackTime, new System.Globalization.CultureInfo("en")).DateTime;

                                // These entries carry no location, so no coordinate lookup is
                                // made.
                                ClaseEstado estado = new ClaseEstado(track.TrackMessage, fecha);
                                estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(estado);
                            }
                        }

                        // Also runs with an empty list when deserialization returned null.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch(Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            // Cleared on every path.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return auxBool;
        }

        /// <summary>
        /// Returns the first stored entry, so the list is taken to be newest first; null when
        /// empty.
        /// </summary>
        public override ClaseEstado? GetClaseEstadoActual()
        {
            if(estados.Count <= 0)
            {
                return null;
            }

            return estados.First();
        }
    }

    /// <summary>
    /// JSON shape of the stripped reply; names are bound to the JSON keys as written.
    /// </summary>
    public class PackageDPDHK
    {
        public List<DPDHKOrderList> OrderList { get; set; }
        public List<DPDHKTrackList> TrackList { get; set; }
    }

    public class DPDHKTrackList
    {
        public string TrackTime { get; set; }
        public string TrackMessage { get; set; }
    }

    public class DPDHKOrderList
    {
        public string ReceiveCountry { get; set; }
        public string OrderStatus { get; set; }
    }
}
