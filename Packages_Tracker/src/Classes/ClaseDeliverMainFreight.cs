/*
 * Tracks Mainfreight shipments in two requests. The HTML tracking page is fetched only to pull an
 * internal id out of an embedded track link. That id then addresses a JSON API, called with a
 * Referer built from it. The first record of the JSON array sets auxBool from its status, splits
 * its journey into sender and receiver, and supplies the timeline events that become ClaseEstado
 * entries for CheckEstados. An empty response, a missing record or an empty timeline ends with
 * error -1, and no network ends with -2.
 */
using Newtonsoft.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverMainFreight : ClaseDeliverParser
    {
        public ClaseDeliverMainFreight() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverMainFreight(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        private void Initialize()
        {
            urlToNavigate = "https://www.mainfreight.com/en/tracking?trackingNumber=" + numSeguimiento;
            nombreProv = "Mainfreight";
            pathImage = "ms-appx:///Assets/Icons/mainfreight-icon.png";
            providerColorBackground = "#FF215FBB";
            providerColorForeground = "#FFDA0025";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.mainfreight.com/en/tracking?trackingNumber=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // The offline path returns early, setting error -2 and isUpdating false without
            // touching any other field.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                error = -2;
                isUpdating = false;
                return;
            }

            try
            {
                #region Initialize response

                error = 0;
                isUpdating = true;
                isUpdated = false;
                ChangeDataURL();

                var handler = new HttpClientHandler()
                {
                    AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate
                };

                var client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.7");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip, deflate");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
                client.DefaultRequestHeaders.Add("Set-Fetch-Dest", "empty");
                client.DefaultRequestHeaders.Add("Set-Fetch-Mode", "cors");
                client.DefaultRequestHeaders.Add("Set-Fetch-Site", "same-origin");

                var response = await client.GetAsync(@"https://www.mainfreight.com/en/tracking?trackingNumber=" + numSeguimiento);
                var responseContent = await GetContent(response);
                // An empty first page stops the update with error -1 before any parsing.
                if (string.IsNullOrEmpty(responseContent))
                {
                    isUpdating = false;
                    error = -1;
                    return;
                }
                errorString = responseContent;

                // The marker is 31 characters long, so +32 also skips the slash after it. The id
                // runs from there to the first "?", so ".../track/MSAUS/ABC?lang=en" gives "ABC".
                var id = responseContent.Substring(responseContent.IndexOf("www.mainfreight.com/track/MSAUS") + 32);
                id = id.Substring(0, id.IndexOf("?"));

                client.DefaultRequestHeaders.Remove("Accept");
                client.DefaultRequestHeaders.Add("Accept", "*/*");
                client.DefaultRequestHeaders.Add("Referer", "https://www.mainfreight.com/track/MSAUS/" + id + "?lang=en");
                var response2 = await client.GetAsync("https://www.mainfreight.com/track/api/trackings/MSAUS/" + id + "?lang=en");
                var responseContent2 = await GetContent(response2);
                if (string.IsNullOrEmpty(responseContent2))
                {
                    isUpdating = false;
                    error = -1;
                    return;
                }

                // Both bodies are appended, so a failure report contains the HTML page and the API
                // response.
                errorString += responseContent2;
                #endregion

                var _estados = new List<ClaseEstado>();
                // The API answers with an array; only its first record is used, and a null one is
                // treated as a failure.
                PackageMainFreight package = JsonConvert.DeserializeObject<List<PackageMainFreight>>(responseContent2).FirstOrDefault();
                if (package == null)
                    throw new Exception();

                // This is an exact, case-insensitive match: only the status text "delivered" sets
                // auxBool, and it is recomputed on every successful parse.
                auxBool = package.status.ToLower() == "delivered";
                // Journey text such as "Sydney to Perth" is split on the first " to " into sender
                // "Sydney" and receiver "Perth". Without " to ", both fields stay unchanged.
                if (package.journey.Contains(" to "))
                {
                    senderAddress = package.journey.Substring(0, package.journey.IndexOf(" to ")).Trim();
                    receiverAddress = package.journey.Substring(package.journey.IndexOf(" to ") + 4).Trim();
                }
                if (package.timelineDetails.Count == 0)
                    throw new Exception();

                foreach (var _event in package.timelineDetails)
                {
                    var newTime = new DateTime();
                    var cityTxt = string.Empty;
                    if (_event.additionalDetails.Count > 0)
                    {
                        var _event2 = _event.additionalDetails.FirstOrDefault();
                        if (_event2 != null)
                        {
                            // The first additional detail holds the event time. ACST and AEST are
                            // replaced with numeric offsets so that DateTimeOffset.Parse accepts
                            // them. .DateTime then keeps the stated clock time and drops the
                            // offset. An event with no details keeps the default DateTime value.
                            newTime = DateTimeOffset.Parse(_event2.value.Replace("ACST", "-09:30").Replace("AEST", "-09:00"), new CultureInfo("en")).DateTime;
                        }
                        if (_event.additionalDetails.Count > 1)
                        {
                            // The second detail holds the place, with every "to" removed, so "to
                            // Auckland" gives "Auckland".
                            cityTxt = _event.additionalDetails[1].value.Replace("to", "").Trim();
                        }
                    }

                    var eventStatus = _event.status;
                    var eventTime = newTime;
                    var _estado = new ClaseEstado(eventStatus, eventTime, await GetCoordinatesFromLugar(newTime, cityTxt));
                    _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                    _estados.Add(_estado);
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

        public override bool IsEntregado()
        {
            return auxBool;
        }
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;
            // The first entry of estados is treated as current; the method returns null when it is
            // empty.
            return estados.First();
        }
    }

    public class PackageMainFreight
    {
        public string journey { get; set; }
        public string status { get; set; }
        public List<MainFreightTimelineDetails> timelineDetails { get; set; }
    }

    public class MainFreightTimelineDetails
    {
        public string status { get; set; }
        public List<MainFreightAdditionalDetails> additionalDetails { get; set; }
    }

    public class MainFreightAdditionalDetails
    {
        public string value { get; set; }
    }
}
