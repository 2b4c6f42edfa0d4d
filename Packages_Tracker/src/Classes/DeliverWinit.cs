/*
 * Fetches a Winit shipment's history in three HTTP steps on one client: a GET of the site's home
 * page to read a hidden "__hash__" field, a POST of that hash with the tracking number, then a
 * POST to getTracking that returns JSON. The JSON is deserialized into the
 * PackageWinit/WinitData/WinitAll/WinitTrace chain. Each trace becomes a ClaseEstado, which may be
 * translated to English and geolocated. The new list goes to CheckEstados. Update reports through
 * the shared fields: error is 0 on success, -1 on any exception and -2 without network, and
 * isUpdating is cleared on every path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Newtonsoft.Json;

namespace Classes
{
    /// <summary>
    /// Tracking parser for Winit numbers, built on ClaseDeliverParser; all tracking data comes from
    /// Update, and the constructors only set display values.
    /// </summary>
    [DataContract]
    public class ClaseDeliverWinit: ClaseDeliverParser
    {
        /// <summary>
        /// Passes six false flags to the base. Both constructors run Initialize, so the provider
        /// name, icon and colours are set whichever one is used.
        /// </summary>
        public ClaseDeliverWinit() : base (false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverWinit(string nombre, string numSeguimiento) : base (nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// The URL embeds numSeguimiento as it is at construction time; ChangeDataURL rebuilds it,
        /// and Update calls that first so a changed number is picked up.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "http://track.winit.com.cn/tracking/Index/result/trackingNoString/" + numSeguimiento + "/l/en-us";
            nombreProv = "Winit";
            pathImage = "ms-appx:///Assets/Icons/winit-icon.png";
            providerColorBackground = "#FF2A416A";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://track.winit.com.cn/tracking/Index/result/trackingNoString/" + numSeguimiento + "/l/en-us";
        }

        public async override Task Update(bool manualUpdate = false)
        {
            // Without network nothing is requested and error becomes -2; the previous estados stay
            // as they were.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Reset before any request so a failure later in the sequence leaves error at
                    // -1 rather than a stale value.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    // The handler decompresses gzip, matching the Accept-Encoding header; the
                    // Cookie header asks the site for English text.
                    HttpClient client = new(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip });
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                    client.DefaultRequestHeaders.Add("Host", "track.winit.com.cn");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    client.DefaultRequestHeaders.Add("Cookie", "trackthink_language=en-US");

                    // This page is fetched only for its HTML, from which GetValueFromInput takes
                    // the "__hash__" value sent in the next form.
                    var sender = await client.GetAsync("http://track.winit.com.cn/");
                    HttpContent myContent = sender.Content;

                    string myContentString = null;
                    Stream streamToReadFrom = await myContent.ReadAsStreamAsync();
                    using (StreamReader reader = new(streamToReadFrom))
                    {
                        myContentString = await reader.ReadToEndAsync();
                    }

                    FormUrlEncodedContent form = new(new[] {
                        new KeyValuePair<string, string>("__hash__", GetValueFromInput(myContentString, "__hash__")),
                        new KeyValuePair<string, string>("trackingNo", numSeguimiento),
                        new KeyValuePair<string, string>("trackingNoString", numSeguimiento),
                    });

                    // The response to this POST is not read; the getTracking request after it uses
                    // the same client.
                    await client.PostAsync("http://track.winit.com.cn/tracking/Index/result", form);

                    FormUrlEncodedContent postData = new(new[] {
                        new KeyValuePair<string, string>("trackingNoString", numSeguimiento),
                    });

                    var responsePost = await client.PostAsync("http://track.winit.com.cn/tracking/Index/getTracking", postData);
                    HttpContent currentContent = responsePost.Content;

                    string currentContentString = null;
                    streamToReadFrom = await currentContent.ReadAsStreamAsync();
                    using (StreamReader reader = new(streamToReadFrom))
                    {
                        currentContentString = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(currentContentString))
                    {
                        // The raw JSON is kept in errorString; the catch block below prepends the
                        // exception text to it.
                        errorString = currentContentString;
                        List<ClaseEstado> _estados = new();

                        PackageWinit package = JsonConvert.DeserializeObject<PackageWinit>(currentContentString);
                        // Only the first entry of data.all is read. If data or all is missing, the
                        // null access throws and ends in the catch with error -1.
                        if (package != null && package.data.all.Count > 0 && package.data.all[0].trace.Count > 0)
                        {
                            foreach (WinitTrace item in package.data.all[0].trace)
                            {
                                DateTime dt = new();
                                // Parsed with the "zh" culture; taking .DateTime drops the offset
                                // and keeps the clock time as the site sent it.
                                dt = DateTimeOffset.Parse(item.date, new CultureInfo("zh")).DateTime;

                                // Matches when the text contains at least one lowercase ASCII
                                // letter; that is the test for text that needs no translation.
                                Regex regexObj = new(@"[a-z]*[a-z]");

                                bool translate = true;
                                // A stored state with the same timestamp supplies the description.
                                // It is translated again only if it has no lowercase Latin letter,
                                // so text already in English is not sent to the translator twice.
                                foreach (ClaseEstado estado in estados)
                                {
                                    if (estado.fecha == dt)
                                    {
                                        translate = !regexObj.Match(estado.estado).Success;
                                        item.eventDescription = estado.estado;
                                        break;
                                    }
                                }

                                // If translation throws, the empty catch keeps the untranslated
                                // description and the loop goes on.
                                if (translate && !regexObj.Match(item.eventDescription).Success)
                                {
                                    try
                                    {
                                        item.eventDescription = Packages_Tracker.Classes.ClaseTranslator.Translate(item.eventDescription, "en");
                                    }
                                    catch { }
                                }

                                string unicode_to_ascii = DecodeFromUnicode(item.eventDescription);

                                DateTime tmpDate = dt;
                                // Coordinates are looked up from the trace's location string
                                // together with the event time.
                                var coordinateLocation = await GetCoordinatesFromLugar(dt, item.location);
                                ClaseEstado currentEstado = new(unicode_to_ascii, tmpDate, coordinateLocation);
                                currentEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(currentEstado);
                            }
                        }

                        // Called even when the JSON had no traces, in which case it gets an empty
                        // list.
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
            return IsDelivered(new List<string> { "delivered" });
        }

        /// <summary>
        /// Treats the last element of estados as the current state; an empty list gives null.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;
            return estados.Last();
        }
    }

    /// <summary>
    /// Root of the getTracking JSON; the property names match the JSON keys data, all, trace, date,
    /// location and eventDescription.
    /// </summary>
    public class PackageWinit
    {
        public WinitData data { get; set; }
    }
    public class WinitData
    {
        public List<WinitAll> all { get; set; }
    }
    public class WinitAll
    {
        public List<WinitTrace> trace { get; set; }
    }
    public class WinitTrace
    {
        public string date { get; set; }
        public string location { get; set; }
        public string eventDescription { get; set; }
    }
}
