/*
 * Tracks one shipment by posting its tracking number as a form field to the provider's tracking
 * service and turning the reply into ClaseEstado states. Update first sends a GET to the search
 * page, adds a Referer header and posts the number. It then rewrites the raw text from the
 * trackingList key onward into JSON that Json.NET can bind to PackageSFC. Each SFCTrackingList
 * entry becomes one state, and CheckEstados receives the finished list.
 */
using System.Runtime.Serialization;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using System.Globalization;
using Newtonsoft.Json;
using Packages_Tracker;
using System.IO;
using System.Text.RegularExpressions;
using System.Linq;
using System.Net;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSFC : ClaseDeliverParser
    {
        public ClaseDeliverSFC() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSFC(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "http://www.sendfromchina.com/track/track/search";
            nombreProv = "SFC";
            pathImage = "ms-appx:///Assets/Icons/sfc-icon.png";
            providerColorBackground = "#FFE98C24";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.sendfromchina.com/track/track/search";
        }

        /// <summary>
        /// error is set to 0 at the start, to -1 when any step throws and to -2 when no network is
        /// reported; isUpdating is cleared on every path. An empty reply skips CheckEstados, so no
        /// new states are handed over.
        /// </summary>
        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    ChangeDataURL();

                    var handler = new HttpClientHandler
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    };
                    var client = new HttpClient(handler);

                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.sendfromchina.com");
                    client.DefaultRequestHeaders.Add("Accept", "application/json, text/javascript, */*");
                    client.DefaultRequestHeaders.Add("Origin", "http://www.sendfromchina.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    // The reply to this GET is never read; the post below goes out on the same
                    // client afterwards, now with a Referer header added.
                    await client.GetAsync("http://www.sendfromchina.com/track/track/search");
                    client.DefaultRequestHeaders.Add("Referer", "http://www.sendfromchina.com/track/track/search");

                    var values = new[] {
                        new KeyValuePair<string, string>("tracknumber", this.numSeguimiento)
                    };
                    var content = new FormUrlEncodedContent(values);
                    var httpContent = (await client.PostAsync("http://www.sendfromchina.com/track/track/get-track", content)).Content;
                    string responseString = null;
                    var contentSub = await httpContent.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(contentSub))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        // The raw reply is kept so that, if parsing below throws, the catch block
                        // can prepend the exception text to it.
                        this.errorString = responseString;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // If the reply has no trackingList, IndexOf gives -1, Substring throws and
                        // the catch sets error to -1.
                        var temp = responseString.Substring(responseString.IndexOf("trackingList"));
                        if (temp.Contains("track_status"))
                        {
                            // The text is cut just before the track_status key, and the -2 also
                            // drops the two characters in front of it, which in JSON are the
                            // separating comma and the key's opening quote. Appending ]} then
                            // closes the array that replaces the keyed object.
                            temp = temp.Substring(0, temp.IndexOf("track_status") - 2);
                            temp = "{\"" + temp + "]}";
                            var reg = new Regex(":{");
                            // Only the first ':{' is changed, the one that opens the trackingList
                            // value, so each entry's own braces stay intact. The next regex then
                            // deletes numeric keys such as "0": and "12":, which leaves bare
                            // objects inside the array.
                            temp = reg.Replace(temp, ":[", 1);
                            var reg2 = new Regex("\"[0-9]*\":");
                            temp = reg2.Replace(temp, "");
                        }
                        else
                        {
                            temp = "{\"" + temp;
                            // Without track_status the text runs to the end of the reply. Each
                            // '}}}' is taken to close an entry, the list and the root at once, so
                            // it becomes '}]}' to end the array instead.
                            temp = temp.Replace("}}}", "}]}");
                            var reg = new Regex(":{");
                            temp = reg.Replace(temp, ":[", 1);
                            var reg2 = new Regex("\"[0-9]*\":");
                            temp = reg2.Replace(temp, "");
                        }

                        var package = JsonConvert.DeserializeObject<PackageSFC>(temp);

                        if (package != null)
                        {
                            foreach (var trackingList in package.trackingList)
                            {
                                var formatDate = new DateTime();
                                // Dates are read with German culture rules, so numeric dates are
                                // taken day-first; .DateTime keeps the clock time and drops the
                                // offset.
                                formatDate = DateTimeOffset.Parse(trackingList.date, new CultureInfo("de")).DateTime;

                                var state = trackingList.statu;
                                var date = formatDate;
                                // Each state also gets the result of GetCoordinatesFromLugar for
                                // its location, awaited once per entry.
                                var aux = await GetCoordinatesFromLugar(formatDate, trackingList.location);
                                var estado = new ClaseEstado(state, date, aux);
                                estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                                _estados.Add(estado);
                            }                                
                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    this.error = -1;
                }       
            }
            else
            {
                this.error = -2;
            }

            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is judged by IsDelivered with the single keyword delivered.
            return IsDelivered(new List<string> { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
            {
                return null;
            }
            // Returns the first stored state, or null when none are stored.
            return estados.First();
        }
    }

    /// <summary>
    /// Binding target for the rewritten text; by the time Json.NET reads it, trackingList must be a
    /// JSON array.
    /// </summary>
    public class PackageSFC
    {
        public List<SFCTrackingList> trackingList { get; set; }
    }

    public class SFCTrackingList
    {
        public string date { get; set; }
        public string location { get; set; }
        public string statu { get; set; }
    }
}
