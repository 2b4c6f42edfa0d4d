/*
 * Tracks a parcel on the sypost.net service by fetching the search page with a shared cookie
 * container and then posting the tracking number to its queryTrack endpoint. The reply is JSON,
 * sometimes wrapped in a searchCallback(...) call, and is deserialized into the PackageSytrack
 * type chain. Each item becomes a ClaseEstado with a place, text, time and coordinates. The list
 * goes to the inherited CheckEstados, while error, errorString and isUpdating report the outcome
 * to callers of Update.
 */
using AndroidX.Fragment.App;
using Newtonsoft.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    /// <summary>
    /// Both constructors end in Initialize, so the provider name, icon, colours and browser URL are
    /// set however the object is created.
    /// </summary>
    [DataContract]
    public class ClaseDeliverSytrack : ClaseDeliverParser
    {
        public ClaseDeliverSytrack() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSytrack(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// The URL is built from whatever numSeguimiento the base constructor left, and Update
        /// rebuilds it through ChangeDataURL before each query.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://www.sypost.net/search?orderNo=" + numSeguimiento;
            nombreProv = "Sytrack";
            pathImage = "ms-appx:///Assets/Icons/sytrack-icon.png";
            providerColorBackground = "#FF014099";
            providerColorForeground = "#FF3EB134";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.sypost.net/search?orderNo=" + numSeguimiento;
        }

        /// <summary>
        /// Error codes are 0 when the query ran, -1 when any step threw and -2 when there is no
        /// network; isUpdating is cleared on every path, including the exception path.
        /// </summary>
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
                    var culture = App.currentCulture.Substring(0, 2);
                    var httpClientHandler = new HttpClientHandler
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    };
                    // The handler shares this container, so any cookies set by the first GET of
                    // the search page are sent with the later POST from the same client.
                    var cookieContainer = new CookieContainer();            
                    var client = new HttpClient(httpClientHandler);
                    httpClientHandler.CookieContainer = cookieContainer;
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Cookie", "toLanguage=en_US");
                    client.DefaultRequestHeaders.Add("Host", "www.sypost.net");
                    HttpResponseMessage responseMessage1 = await client.GetAsync("https://www.sypost.net/search?orderNo=" + numSeguimiento);
                    // The form carries the current UTC time as a timestamp next to the tracking
                    // number and a fixed English language code that matches the Cookie header.
                    long queryTime = Converters.GetTimeStampFromDateTime(DateTime.UtcNow, false);
                    var values = new[]
                    {
                            new KeyValuePair<string, string>("queryTime", queryTime.ToString()),
                            new KeyValuePair<string, string>("toLanguage", "en_US"),
                            new KeyValuePair<string, string>("trackNumber", numSeguimiento)
                        };
                    FormUrlEncodedContent content = new FormUrlEncodedContent(values);
                    HttpResponseMessage response = await client.PostAsync("https://www.sypost.net/queryTrack", content);
                    HttpContent responseContent = response.Content;
                    string html = null;
                    var stream = await responseContent.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        html = await reader.ReadToEndAsync();
                    }
                    if (!String.IsNullOrEmpty(html))
                    {
                        // The raw reply is kept before parsing so that, if deserializing or
                        // building states throws, the catch block puts the exception text in front
                        // of it.
                        errorString = html;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // Strips a JSONP wrapper: searchCallback({"data":[]}) keeps the text after
                        // the first "(" and before the last ")", leaving {"data":[]}.
                        if(html.Contains("searchCallback"))
                        {
                            html = html.Substring(html.IndexOf("(") + 1);
                            html = html.Substring(0, html.LastIndexOf(")"));
                        }
                        PackageSytrack package = JsonConvert.DeserializeObject<PackageSytrack>(html);
                        // Only the first data entry is read. A null package or empty data leaves
                        // _estados empty, and that empty list still goes to CheckEstados.
                        if(package != null && package.data.Count > 0)
                        {
                            foreach(SytrackItem item in package.data[0].result.origin.items)
                            {
                                DateTime result = new DateTime();
                                string lugar = "";
                                string estado = "";
                                // createTime is in milliseconds and is divided by 1000 before
                                // conversion, so 90000 becomes 90 seconds.
                                result = Converters.GetDateTimeFromTimeStamp(item.createTime / 1000L, false);
                                estado = item.content;
                                lugar = item.office;
                                // When the service gives no office, the text before the first
                                // comma is taken as the place: "Shenzhen, Departed" gives lugar
                                // "Shenzhen" and estado " Departed", with the leading space kept.
                                if(String.IsNullOrEmpty(lugar))
                                {
                                    if (estado.Contains(","))
                                    {
                                        lugar = estado.Substring(0, estado.IndexOf(","));
                                        estado = estado.Substring(estado.IndexOf(",") + 1);
                                    }
                                }
                                ClaseEstado item2 = new ClaseEstado(state: estado, hora: result, coords: await GetCoordinatesFromLugar(result, lugar));
                                item2.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(item2);
                            }
                        }
                        // This is reached only for a non-empty reply; an empty body skips it and
                        // leaves error at 0 with no states checked.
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

        /// <summary>
        /// Delivery is decided by the inherited IsDelivered using the single keyword "delivered".
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>
            {
                "delivered"
            }, null);
        }

        /// <summary>
        /// The newest state is taken as the last list entry, and null is returned when there are
        /// none.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if(estados.Count > 0)
            {
                return estados.Last();            
            }
            return null;
        }
    }

    /// <summary>
    /// These classes mirror the reply's data → result → origin → items nesting, and only
    /// createTime, content and office are read from each item.
    /// </summary>
    public class PackageSytrack
    {
        public List<SytrackData> data { get; set; }
    }

    public class SytrackData
    {
        public SytrackResult result { get; set; }
    }

    public class SytrackResult
    {
        public SytrackOrigin origin { get; set; }
    }

    public class SytrackOrigin
    {
        public List<SytrackItem> items { get; set; }
    }

    public class SytrackItem
    {
        public long createTime { get; set; }

        public string content { get; set; }

        public string office { get; set; }
    }
}
