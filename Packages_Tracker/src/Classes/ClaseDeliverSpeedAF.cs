/*
 * Asks the SpeedAF public tracking API for one waybill's events and converts them into ClaseEstado
 * entries without location coordinates. Update returns early with error -2 when the network is
 * unavailable. Otherwise it posts a JSON body with the tracking number in mailNoList, reads the
 * reply through GetContent and deserializes it into PackageSpeedAF. Only the first data element's
 * tracks are used: each track's time is parsed and its English message stripped of brackets before
 * the list goes to CheckEstados. Every exit path clears isUpdating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSpeedAF : ClaseDeliverParser
    {
        public ClaseDeliverSpeedAF() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSpeedAF(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://speedaf.com/ke-en/send-parcel";
            nombreProv = "SpeedAF";
            pathImage = "ms-appx:///Assets/Icons/speedaf-icon.png";
            providerColorBackground = "#FFFF8300";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://speedaf.com/ke-en/send-parcel";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // The early return clears isUpdating itself, because the final reset below is never
            // reached on this path.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                error = -2;
                isUpdating = false;
                return;
            }

            try
            {
                isUpdating = true;
                error = 0;
                isUpdated = false;

                ChangeDataURL();

                var handler = new HttpClientHandler()
                {
                    AutomaticDecompression = System.Net.DecompressionMethods.GZip
                };

                HttpClient httpClient = new HttpClient(handler);
                httpClient.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                httpClient.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                httpClient.DefaultRequestHeaders.Add("Referer", "https://speedaf.com/ke-en/send-parcel");
                httpClient.DefaultRequestHeaders.Add("Origin", "https://speedaf.com");
                httpClient.DefaultRequestHeaders.Add("Set-Fetch-Dest", "empty");
                httpClient.DefaultRequestHeaders.Add("Set-Fetch-Mode", "cors");
                httpClient.DefaultRequestHeaders.Add("Set-Fetch-Site", "same-origin");
                httpClient.DefaultRequestHeaders.Add("Cookie", "defaultCountryCode=KE; locale=en");
                httpClient.DefaultRequestHeaders.Add("countryCode", "KE");
                httpClient.DefaultRequestHeaders.Add("lang", "en_US");
                httpClient.DefaultRequestHeaders.Add("version", "1.0.0");

                // Serializes as {"mailNoList":["<number>"]}; the anonymous type's property name
                // becomes the JSON key.
                var requestData = new { mailNoList = new List<string> { numSeguimiento } };
                var jsonContent = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(requestData), Encoding.UTF8, "application/json");

                var response = await httpClient.PostAsync("https://speedaf.com/publicservice/v1/api/express/track/listExpressTrack", jsonContent);
                var respString = await GetContent(response);

                // An empty or missing body sets error -1 directly and leaves errorString as it
                // was.
                if (string.IsNullOrEmpty(respString))
                {
                    error = -1;
                    isUpdating = false;
                    return;
                }
                errorString = respString;
                
                var _estados = new List<ClaseEstado>();
                var packageData = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageSpeedAF>(respString);
                // A reply with no data, an empty data array or no tracks on the first element is
                // turned into an exception. The catch below then records error -1 with the raw
                // reply, which was stored in errorString just before.
                if (packageData == null || packageData.data == null || packageData.data.Count == 0 || packageData.data.First().tracks == null)
                {
                    throw new Exception();
                }

                foreach (var track in packageData.data.First().tracks)
                {
                    // Times are parsed with German culture; a value that does not parse throws and
                    // fails the whole update.
                    var fecha = DateTimeOffset.Parse(track.time, new System.Globalization.CultureInfo("de")).DateTime;
                    // Removes both full-width 【】 and ASCII [] brackets but keeps the text between
                    // them, so "[Hub] Arrived" becomes "Hub Arrived".
                    var estado = track.msgEng.Replace("】", "").Replace("【", "").Replace("[", "").Replace("]", "");
                    // The two-argument ClaseEstado constructor is used here, so no
                    // GetCoordinatesFromLugar lookup is made for these events.
                    var estadoObj = new ClaseEstado(estado, fecha);
                    estadoObj.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                    _estados.Add(estadoObj);
                }

                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception exe)
            {
                errorString = $"ex: {exe}{System.Environment.NewLine}{errorString}";
                error = -1;
            }
            isUpdating = false;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The null-conditional call returns null both when estados is null and when it is
            // empty.
            return estados?.FirstOrDefault();
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" });
        }
    }

    /// <summary>
    /// JSON shape: data is a list of waybills, each with a tracks list of time and msgEng strings;
    /// any other keys in the reply are ignored during deserialization.
    /// </summary>
    public class PackageSpeedAF
    {
        public List<SpeedAFData> data { get; set; }
    }

    public class SpeedAFTracks
    {
        public string time { get; set; }
        public string msgEng { get; set; }
    }

    public class SpeedAFData
    {
        public List<SpeedAFTracks> tracks { get; set; }
    }
}
