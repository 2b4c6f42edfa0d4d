/*
 * Tracks a Dht Express shipment through e.dhtexpress.com. Update requests GetOrderInformation as
 * JSON with a time-based "_" parameter, then cleans each SituationDetailList entry by hand. The
 * track time is read as milliseconds from between parentheses, and the Location HTML is cut down
 * to the text of its first span. Status has its first span unwrapped and its line breaks removed
 * before it becomes a ClaseEstado with geocoded coordinates. The list goes to CheckEstados; error
 * ends as 0, -1 or -2, isUpdating is cleared on every path, and the web URL is the site root
 * rather than a per-shipment page.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDhtExpress : ClaseDeliverParser
    {
        public ClaseDeliverDhtExpress()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDhtExpress(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        void Initialize()
        {
            urlToNavigate = "http://e.dhtexpress.com";

            nombreProv = "Dht Express";
            pathImage = "ms-appx:///Assets/Icons/dhtexpress-icon.png";
            providerColorBackground = "#FF585657";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://e.dhtexpress.com";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Flujo normal de carga del paquete
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    string lang = Packages_Tracker.App.currentCulture.Substring(0, 2);

                    HttpClient client = new HttpClient();
                    // The current time from Converters is sent as the "_" query value, so the
                    // request URL differs on each call.
                    long time = Converters.GetTimeStampFromDateTime(DateTime.Now, true);

                    HttpContent content = (await client.GetAsync("http://e.dhtexpress.com/Home/GetOrderInformation?trackNo=" + numSeguimiento + "&_=" + time)).Content;
                    string result = null;
                    var stream = await content.ReadAsStreamAsync();
                    using (var reader = new System.IO.StreamReader(stream))
                    {
                        result = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(result))
                    {
                        errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        PackageDhtExpress package = JsonConvert.DeserializeObject<PackageDhtExpress>(result);
                        // A null data object throws into the catch, while an empty list still
                        // sends an empty list to CheckEstados.
                        if (package != null && package.data.SituationDetailList.Count > 0)
                        {
                            foreach (DhtExpressSituationDetailList estado in package.data.SituationDetailList)
                            {
                                var time2 = estado.TrackDateTime;
                                // The text between the first "(" and the next ")" is a millisecond
                                // timestamp, divided by 1000 before conversion: "X(1500000000000)"
                                // gives 1500000000 seconds. A string without ")" makes Substring
                                // throw and aborts the update.
                                time2 = time2.Substring(time2.IndexOf("(") + 1);
                                time2 = time2.Substring(0, time2.IndexOf(")"));
                                DateTime timestamp = new DateTime();
                                timestamp = Packages_Tracker.Converters.GetDateTimeFromTimeStamp(Convert.ToInt64(time2) / 1000, false);

                                estado.Location = estado.Location.Replace("\\u003c", "<").Replace("\\u003e", ">").Replace("\\u0027", "'");
                                // Keeps the inner text of the first span. For "x<span
                                // class='c'>Lima</span>" the three cuts give "span
                                // class='c'>Lima</span>", then "Lima</span>", then "Lima". A
                                // Location without "</span>" makes the last Substring throw.
                                estado.Location = estado.Location.Substring(estado.Location.IndexOf("<span") + 1);
                                estado.Location = estado.Location.Substring(estado.Location.IndexOf(">") + 1);
                                estado.Location = estado.Location.Substring(0, estado.Location.IndexOf("</span>"));
                                
                                // Self-closing spans and the spaced "<br />" are normalised first,
                                // so the matching below and the break removal later each see a
                                // single spelling.
                                estado.Status = estado.Status.Replace("<span/>", "</span>").Replace("<br />", "<br/>");
                                if (estado.Status.Contains("span"))
                                {
                                    // Only the first span element is unwrapped: everything from
                                    // "<span" through its "</span>" (7 characters) is replaced by
                                    // its inner text, so "In <span>transit</span><br/>" becomes
                                    // "In transit<br/>".
                                    var textToDelete = estado.Status.Substring(estado.Status.IndexOf("<span"));
                                    textToDelete = textToDelete.Substring(0, textToDelete.IndexOf("</span>") + 7);
                                    string textToRemain = textToDelete.Substring(textToDelete.IndexOf(">") + 1);
                                    textToRemain = textToRemain.Substring(0, textToRemain.IndexOf("</span>"));
                                    estado.Status = estado.Status.Replace(textToDelete, textToRemain);
                                }

                                // Line breaks are removed and "&nbsp" is turned into a space; the
                                // trailing ";" of a full entity is left.
                                ClaseEstado estadoParse = new ClaseEstado(estado.Status.Replace("<br/>", "").Replace("&nbsp", " "), timestamp, await GetCoordinatesFromLugar(timestamp, estado.Location));
                                estadoParse.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground,
                                    this.providerColorForeground, this.numSeguimiento);
                                _estados.Add(estadoParse);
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

        // Si el paquete ha sido entregado
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "delivered" });
        }

        // Obtiene el último estado
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Public method that returns the base GetLocations result with its flag argument set to
        /// false.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(false);
        }
    }
    /// <summary>
    /// JSON shape: data wraps SituationDetailList, whose entries carry TrackDateTime, Location and
    /// Status as strings containing the parenthesised time and HTML fragments that Update cuts
    /// apart.
    /// </summary>
    public class PackageDhtExpress
    {
        public DhtExpressData data { get; set; }
    }
    public class DhtExpressData
    {
        public List<DhtExpressSituationDetailList> SituationDetailList { get; set; }
    }
    public class DhtExpressSituationDetailList
    {
        public string TrackDateTime { get; set; }
        public string Location { get; set; }
        public string Status { get; set; }
    }
}
