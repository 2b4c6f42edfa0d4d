/*
 * Tracks a package with one freight carrier by posting its tracking number as JSON to a web
 * service and turning the reply into ClaseEstado events. Update checks the network, rebuilds the
 * browse URL, sends the request and deserializes the body into PackageEcho, EchoD and EchoData.
 * Each entry becomes an event tagged with the carrier's display values, and the list goes to
 * CheckEstados. The error field records the outcome as 0, -1 or -2, and isUpdating brackets the
 * whole call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

using Android.Content.PM;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Graphics;

using static Packages_Tracker.App;

namespace Classes
{
    /// <summary>
    /// Parser for the freight carrier. It posts to a JSON web service and reads the event list out
    /// of the "d" wrapper.
    /// </summary>
    [DataContract]
    public class ClaseDeliverEcho : ClaseDeliverParser
    {
        public ClaseDeliverEcho() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverEcho(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Both constructors call this, so the browse URL and the display values that tag every
        /// event are always set.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "http://www.echo.com/ShipmentTracking/EchoShipmentTrack.aspx?ref=" + numSeguimiento;

            nombreProv = "Echo";
            pathImage = "ms-appx:///Assets/Icons/echo-icon.png";
            providerColorBackground = "#FF0033A1";
            providerColorForeground = "#FF3DAF2C";
        }

        /// <summary>
        /// Update calls this before each fetch, so a tracking number changed after construction is
        /// used in the URL.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.echo.com/ShipmentTracking/EchoShipmentTrack.aspx?ref=" + numSeguimiento;
        }

        /// <summary>
        /// The error field is reset to 0 on entry. It becomes -1 when any exception is caught and
        /// -2 when no network is available, and nothing is fetched in that case.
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

                    // A new client is built on every call. GZip decompression here pairs with the
                    // Accept-Encoding header added below, so the body arrives as plain text.
                    HttpClient client = new HttpClient(new HttpClientHandler() { AutomaticDecompression = System.Net.DecompressionMethods.GZip });

                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", agent);
                    client.DefaultRequestHeaders.Add("Host", "www.echo.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    client.DefaultRequestHeaders.Add("Referer", "http://www.echo.com/ShipmentTracking/EchoShipmentTrack.aspx?ref=" + numSeguimiento);
                    client.DefaultRequestHeaders.Add("Origin", "http://www.echo.com");

                    // The request body asks the service for this package's tracking number.
                    StringContent content = new StringContent("{\"loadGuid\":\"" + numSeguimiento + "\"}", Encoding.UTF8, "application/json");
                    // The status code is not inspected. A body that is not JSON makes
                    // DeserializeObject throw, and that exception ends in the catch block with
                    // error = -1.
                    HttpResponseMessage response = await client.PostAsync("http://www.echo.com/ShipmentTracking/Services/TrackShipment.asmx/GetDetails", content);
                    var result = response.Content;

                    string stringResult = null;
                    using (Stream receiveStream = await result.ReadAsStreamAsync()) 
                    using (StreamReader reader = new StreamReader(receiveStream)) 
                        stringResult = await reader.ReadToEndAsync();

                    // An empty body skips CheckEstados entirely, so the existing states are left
                    // unchanged.
                    if (!string.IsNullOrEmpty(stringResult))
                    { 
                        // Keeping the raw body here lets the catch block put the exception text in
                        // front of it, so both can be read together.
                        errorString = stringResult;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        PackageEcho json = JsonConvert.DeserializeObject<PackageEcho>(stringResult);

                        if (json != null)
                        {
                            // A missing "d" or Data member is null here and throws. That exception
                            // is caught below and sets error = -1.
                            if (json.d.Data.Count > 0)
                            {
                                foreach (var data in json.d.Data)
                                {
                                    // This default value is replaced on the next line.
                                    DateTime _fecha = new DateTime();

                                    // LongDate is parsed with English culture rules. The offset is
                                    // discarded and the written clock time is kept.
                                    _fecha = DateTimeOffset.Parse(data.LongDate, new CultureInfo("en")).DateTime;

                                    // The location is looked up from the text "City State". Notes
                                    // rather than Status becomes the event text, so IsEntregado
                                    // matches "delivered" against the notes.
                                    ClaseEstado estado = new ClaseEstado(data.Notes, _fecha, await GetCoordinatesFromLugar(_fecha, data.City + " " + data.State));
                                    estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                    _estados.Add(estado);
                                }
                            }
                        }

                        // Events go in the order the service returned them. The manualUpdate flag
                        // is passed through unchanged.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }

            // This runs on every path, because the catch block handles all exceptions.
            isUpdating = false;
        }

        /// <summary>
        /// Delivery is decided by the single keyword "delivered", passed to the shared base check.
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "delivered" });
        }

        /// <summary>
        /// Returns the first stored event, or null when there are none. Which event counts as
        /// current depends on the order CheckEstados keeps.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
                return estados.First();
            else
                return null;
        }
    }

    /// <summary>
    /// These classes mirror a reply shaped like {"d":{"Data":[{...}]}}, and Json.NET fills them by
    /// property name.
    /// </summary>
    public class PackageEcho
    {
        public EchoD d { get; set; }
    }

    public class EchoD
    {
        public List<EchoData> Data { get; set; }
    }

    public class EchoData
    {
        public string LongDate { get; set; }

        /// <summary>
        /// Status is deserialized but not read by Update, which uses Notes instead.
        /// </summary>
        public string Status { get; set; }

        public string Notes { get; set; }

        public string City { get; set; }

        public string State { get; set; }
    }
}
