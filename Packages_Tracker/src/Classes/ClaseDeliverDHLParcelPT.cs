/*
 * Tracks a DHL Parcel Spain/Portugal shipment in two HTTP steps. Update first loads the
 * ModifyMyShipment HTML page with browser-like headers. It then calls the LiveTracking
 * expediciones JSON API on the same client, with a Referer pointing at that page and a cultura
 * header. The JSON gives an estimated delivery date, origin and destination addresses, and a list
 * of tracking entries. Each entry's date, time, description and city become a ClaseEstado with
 * coordinates from GetCoordinatesFromLugar, and the list goes to CheckEstados. error ends as 0, -1
 * or -2, and isUpdating is cleared on each exit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Packages_Tracker;

namespace Classes
{
    [DataContractAttribute]
    public class ClaseDeliverDHLParcelPT : ClaseDeliverParser
    {
        public ClaseDeliverDHLParcelPT()
           : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDHLParcelPT(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        void Initialize()
        {
            urlToNavigate = "https://clientesparcel.dhl.es/LiveTracking/ModifyMyShipment/" + numSeguimiento;

            nombreProv = "DHL Parcel ES/PT";
            pathImage = "ms-appx:///Assets/Icons/dhl-icon.png";
            providerColorBackground = "#FFFFCC00";
            providerColorForeground = "#FFD40511";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://clientesparcel.dhl.es/LiveTracking/ModifyMyShipment/" + numSeguimiento;

        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                error = -2;
                isUpdating = false;
                return;
            }

            try
            {
                error = 0;
                isUpdating = true;
                isUpdated = false;

                ChangeDataURL();

                HttpClientHandler handler = new HttpClientHandler
                {
                    AutomaticDecompression = System.Net.DecompressionMethods.GZip

                };
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.7");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "document");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "navigate");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");

                // The page body is only checked for being non-empty and is not parsed; all data
                // comes from the API response below.
                HttpResponseMessage htmlResponse = await client.GetAsync(new Uri("https://clientesparcel.dhl.es/LiveTracking/ModifyMyShipment/" + numSeguimiento));
                string htmlWeb = await GetContent(htmlResponse, false);
                if (string.IsNullOrEmpty(htmlWeb))
                {
                    errorString = "responseStringTrans Empty";
                    isUpdating = false;
                    error = -1;
                    return;
                }

                // The cultura header is the two-letter app language when it is es or pt, and en
                // otherwise: "pt-BR" gives "pt", "fr-FR" gives "en".
                string lang = Packages_Tracker.App.currentCulture.Substring(0, 2).ToLower();
                if (lang != "es" && lang != "pt") lang = "en";

                // Accept is removed and re-added so the API call asks for JSON instead of the HTML
                // accept list used for the page; the Sec-Fetch headers stay as they were.
                client.DefaultRequestHeaders.Remove("Accept");
                client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                client.DefaultRequestHeaders.Add("Referer", "https://clientesparcel.dhl.es/LiveTracking/ModifyMyShipment/" + numSeguimiento);
                client.DefaultRequestHeaders.Add("cultura", lang);

                HttpResponseMessage response = await client.GetAsync(new Uri("https://clientesparcel.dhl.es/LiveTracking/api/expediciones?numeroExpedicion=" + numSeguimiento));
                string responseString = await GetContent(response, false);

                if (string.IsNullOrEmpty(responseString))
                {
                    errorString = "responseString Empty";
                    isUpdating = false;
                    error = -1;
                    return;
                }
                else
                {
                    errorString = responseString;
                    List<ClaseEstado> _estados = new List<ClaseEstado>();

                    PackageDHLParcelPT package = JsonConvert.DeserializeObject<PackageDHLParcelPT>(responseString);
                    // A null body or a missing Seguimiento list throws into the catch. This gives
                    // error -1, with the raw response kept after the exception text.
                    if (package == null || package.Seguimiento == null) throw new Exception();
                    // A delivery date that fails to parse is ignored: timeEstimated keeps its
                    // previous value and the rest of the update continues.
                    if (!string.IsNullOrEmpty(package.FechaEntrega))
                    {
                        try
                        {
                            DateTimeOffset fechaESt = DateTimeOffset.Parse(package.FechaEntrega, CultureInfo.GetCultureInfo("es"));
                            timeEstimated = fechaESt.DateTime;
                        }
                        catch { }

                    }
                    senderAddress = package.Origen;
                    receiverAddress = package.Destino;

                    foreach (DHLParcelPTSeguimiento estado in package.Seguimiento)
                    {
                        DateTime timestamp = new DateTime();

                        // Fecha supplies only the date and Hora only the time of day. Both are
                        // parsed with Spanish culture and combined, so Hora "14:30:15" gives
                        // Fecha's day at 14:30:15.
                        DateTimeOffset date = DateTimeOffset.Parse(estado.Fecha, CultureInfo.GetCultureInfo("es"));
                        timestamp = date.DateTime;

                        DateTimeOffset time = DateTimeOffset.Parse(estado.Hora, CultureInfo.GetCultureInfo("es"));
                        // A time at exactly hour 0, minute 0 is moved to minute 1 with its seconds
                        // kept: "00:00:20" becomes 00:01:20, while "00:30" and "12:00" are
                        // unchanged.
                        TimeSpan spanTime = new TimeSpan(time.Hour, time.Hour == 0 && time.Minute == 0 ? 1 : time.Minute, time.Second);
                        timestamp = timestamp.Date + spanTime;

                        // Descripcion is trimmed. City lookups are awaited one after another, and
                        // an exception in any of them aborts the whole list.
                        ClaseEstado estadoParse = new ClaseEstado(estado.Descripcion.Trim(), timestamp, await GetCoordinatesFromLugar(timestamp, estado.Ciudad));
                        estadoParse.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                        _estados.Add(estadoParse);
                    }
                    CheckEstados(_estados, manualUpdate);
                }
            }
            catch (Exception ex)
            {
                errorString = "ex: " + ex.ToString() + Environment.NewLine + errorString;
                error = -1;
            }

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "entregue", "entregado", "delivered" });
        }

        /// <summary>
        /// Returns the first entry of estados, not the last as the Netherlands provider does, or
        /// null when the list is empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                return estados.First();
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Shape of the expediciones JSON. FechaEntrega is a date string parsed with Spanish culture;
    /// Origen and Destino are copied into the sender and receiver address fields.
    /// </summary>
    public class PackageDHLParcelPT
    {
        public string FechaEntrega { get; set; }
        public string Origen { get; set; }
        public string Destino { get; set; }
        public List<DHLParcelPTSeguimiento> Seguimiento { get; set; }
    }

    /// <summary>
    /// One tracking entry; Fecha and Hora are separate strings merged into a single timestamp.
    /// </summary>
    public class DHLParcelPTSeguimiento
    {
        public string Fecha { get; set; }
        public string Hora { get; set; }
        public string Descripcion { get; set; }
        public string Ciudad { get; set; }
    }
}
