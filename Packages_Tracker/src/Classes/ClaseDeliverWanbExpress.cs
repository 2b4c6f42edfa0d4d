/*
 * Fetches a JSON tracking history over one HTTP GET, with the current timestamp appended so each
 * request URL differs. The body is deserialized into PackageWanbExpress, WanbExpressData and
 * WanbExpressTrackPoints. Each track point becomes a geocoded ClaseEstado with its time parsed in
 * Chinese culture, and the list goes to CheckEstados. error is 0 on success, -1 on any exception
 * and -2 when offline, and isUpdating is cleared at the end.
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
using Packages_Tracker.Classes;
using Exception = System.Exception;
using StreamReader = System.IO.StreamReader;
using Task = System.Threading.Tasks.Task;

namespace Classes
{
    // WanbExpress - Parser
    [DataContract]
    public class ClaseDeliverWanbExpress : ClaseDeliverParser
    {
        public ClaseDeliverWanbExpress()
                : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverWanbExpress(string nombre, string numSeguimiento)
                : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The browser URL is the same in Initialize and ChangeDataURL; Update refreshes it
            // before fetching.
            urlToNavigate = "http://tracking.wanbexpress.com/?trackingNumbers=" + numSeguimiento;

            nombreProv = "WanbExpress";

            pathImage = "ms-appx:///Assets/Icons/wanbexpress-icon.png";
            providerColorBackground = "#FF000000";
            providerColorForeground = "#FFFF0000";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://tracking.wanbexpress.com/?trackingNumbers=" + numSeguimiento;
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

                    var appLang = App.currentCulture.Substring(0, 2);

                    HttpClient client = new HttpClient();
                    // The current time as a number, sent as the "_" query value so every request
                    // has a distinct URL.
                    long date = Converters.GetTimeStampFromDateTime(DateTime.Now, true);

                    // The literal "&{}&" segment is sent in the query string unchanged.
                    var response = await client.GetAsync("http://tracking.wanbexpress.com/TrackPoints/track?TrackingNumber=" + numSeguimiento + "&{}&_=" + date.ToString());

                    var content = response.Content;
                    string stringResult = null;

                    var responseStream = await content.ReadAsStreamAsync();

                    using (StreamReader reader = new StreamReader(responseStream))
                    {
                        stringResult = await reader.ReadToEndAsync();
                    }

                    // An empty body leaves estados unchanged, error 0 and CheckEstados uncalled.
                    if (!string.IsNullOrEmpty(stringResult))
                    {
                        errorString = stringResult;

                        var _estados = new List<ClaseEstado>();

                        // A JSON body of "null" gives a null pkg, and an empty list then reaches
                        // CheckEstados. A missing Data or TrackPoints throws instead and sets
                        // error -1.
                        var pkg = JsonConvert.DeserializeObject<PackageWanbExpress>(stringResult);
                        if (pkg != null) {
                            if (pkg.Data.TrackPoints.Count > 0) {
                                foreach (var trackPoint in pkg.Data.TrackPoints) {
                                    DateTime fecha = new DateTime();

                                    // Parsed with the Chinese culture, whose short date order is
                                    // year, month, day. A Time that cannot be parsed fails the
                                    // whole update.
                                    fecha = DateTimeOffset.Parse(trackPoint.Time, new CultureInfo("zh")).DateTime;

                                    // Content becomes the status text, and Location is geocoded
                                    // with the event date.
                                    var ClaseEstado = new ClaseEstado(trackPoint.Content, fecha, await GetCoordinatesFromLugar(fecha, trackPoint.Location));

                                    ClaseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                                    _estados.Add(ClaseEstado);
                                }
                            }
                        }

                        // Entries reach CheckEstados in the order the JSON lists them.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    errorString = "ex:" + ex + Environment.NewLine + errorString;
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
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // First entry, or null when the list is empty.
            if (estados.Count > 0)
            {
                return estados.First();
            }

            return null;
        }
    }

    /// <summary>
    /// These classes mirror the JSON shape { Data: { TrackPoints: [ { Time, Location, Content } ] }
    /// }; Newtonsoft matches the property names without regard to case.
    /// </summary>
    public class PackageWanbExpress
    {
        public WanbExpressData Data { get; set; }
    }

    public class WanbExpressData
    {
        public List<WanbExpressTrackPoints> TrackPoints { get; set; }
    }

    public class WanbExpressTrackPoints
    {
        public string Time { get; set; }
        public string Location { get; set; }
        public string Content { get; set; }
    }
}
