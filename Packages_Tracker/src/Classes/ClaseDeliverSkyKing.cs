/*
 * Fetches SkyKing consignment events as JSON from the live.skyking.co tracking API and turns each
 * one into a ClaseEstado. Update resets the flags and sends a GET with the tracking number in the
 * cnote query parameter. It deserializes the body into a list of PackageSkyKing records, then for
 * each one parses its DateTime string and awaits GetCoordinatesFromLugar for its Location before
 * adding it. The resulting list goes to CheckEstados, and the error field ends at 0, -1 after an
 * exception, or -2 without network.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSkyKing : ClaseDeliverParser
    {
        public ClaseDeliverSkyKing() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSkyKing(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            string language = Packages_Tracker.App.currentCulture.Substring(0, 2);

            urlToNavigate = "https://www.skyking.co";
            nombreProv = "SkyKing";
            pathImage = "ms-appx:///Assets/Icons/skyking-icon.png";
            providerColorBackground = "#FFED1C24";
            providerColorForeground = "#FF007DC6";
        }

        public override void ChangeDataURL()
        {
            string language = Packages_Tracker.App.currentCulture.Substring(0, 2);

            urlToNavigate = "https://www.skyking.co";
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

                    string language = Packages_Tracker.App.currentCulture.Substring(0, 2);

                    var handler = new HttpClientHandler()
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip
                    };

                    HttpClient httpClient = new HttpClient(handler);
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);

                    httpClient.DefaultRequestHeaders.Add("Referer", "https://skyking.co/track/");
                    httpClient.DefaultRequestHeaders.Add("Origin", "https://skyking.co");
                    httpClient.DefaultRequestHeaders.Add("Host", "live.skyking.co");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The tracking number is appended to the query string without encoding, so
                    // characters such as & or # in it would change the request.
                    string urlDetails = "https://live.skyking.co/api/Track/ConsignmentMTrack_Mobile?cnote=" + numSeguimiento + "&key=YOUR_API_KEY&Email=user%40example.com";
                    var response = await httpClient.GetAsync(urlDetails);
                    HttpContent content = response.Content;

                    string respString = null;

                    var stream = await content.ReadAsStreamAsync();
                    using (var reader = new StreamReader(stream))
                    {
                        respString = await reader.ReadToEndAsync();
                    }

                    // The raw JSON is kept in errorString so that a later exception report
                    // includes it.
                    if (!String.IsNullOrEmpty(respString))
                    {
                        errorString = respString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // A JSON body of null gives a null list; no entries are then added and
                        // CheckEstados receives an empty list.
                        List<PackageSkyKing> allEstados = Newtonsoft.Json.JsonConvert.DeserializeObject<List<PackageSkyKing>>(respString);
                        if (allEstados != null)
                        {
                            foreach (PackageSkyKing estado in allEstados)
                            {
                                DateTime fecha = new DateTime();

                                // All hyphens are removed from the DateTime text before parsing
                                // with German culture, and only the DateTime part is kept. A value
                                // that still fails to parse throws and sets error -1 for the whole
                                // update.
                                fecha = DateTimeOffset.Parse(estado.DateTime.Replace("-", ""), new System.Globalization.CultureInfo("de")).DateTime;
                                // Events are added in the order the API returns them, each with
                                // coordinates looked up from its Location.
                                _estados.Add(new ClaseEstado(estado.Status, fecha, await GetCoordinatesFromLugar(fecha, estado.Location)));
                                _estados[_estados.Count - 1].AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            }
                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception exe)
                {
                    errorString = "ex:" + exe.ToString() + System.Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            // isUpdating is cleared on every path.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first stored entry, or null when estados is empty.
            return estados.Count > 0 ? estados.First() : null;
        }

    }

    /// <summary>
    /// Shape of one element of the JSON array; Newtonsoft binds these properties to JSON keys of
    /// the same name, ignoring case by default.
    /// </summary>
    public class PackageSkyKing
    {
        public string DateTime { get; set; }
        public string Location { get; set; }
        public string Status { get; set; }
    }
}
