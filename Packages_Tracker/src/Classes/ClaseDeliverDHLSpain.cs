/*
 * Tracks a DHL Express shipment for Spain. Update requests the dhl.com shipmentTracking JSON with
 * Spanish country and language codes, and stores in auxBool whether the first result's delivery
 * status is "delivered". Each checkpoint's date, time, description and location become a
 * ClaseEstado with looked-up coordinates, and the list goes to CheckEstados. IsEntregado returns
 * auxBool directly, so it reflects the last response that reached the status check.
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
    public class ClaseDeliverDHLSpain : ClaseDeliverParser
    {
        public ClaseDeliverDHLSpain()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDHLSpain(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        void Initialize()
        {
            urlToNavigate = "http://www.dhl.es/es/express/seguimiento.html?AWB=" + numSeguimiento + "&brand=DHL";

            nombreProv = "DHL España";
            pathImage = "ms-appx:///Assets/Icons/dhl-icon.png";
            providerColorBackground = "#FFFFCC00";
            providerColorForeground = "#FFD40511";

        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.dhl.es/es/express/seguimiento.html?AWB=" + numSeguimiento + "&brand=DHL";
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
                    // A plain HttpClient with no custom headers or decompression is used, and the
                    // body is read from a stream into a string.
                    HttpClient client = new HttpClient();

                    HttpContent content = (await client.GetAsync("http://www.dhl.com/shipmentTracking?AWB=" + numSeguimiento + "&countryCode=es&languageCode=es&_=1496219587929")).Content;
                    string result = null;
                    var stream = await content.ReadAsStreamAsync();
                    using (var reader = new System.IO.StreamReader(stream))
                    {
                        result = await reader.ReadToEndAsync();
                    }

                    // An empty body leaves error at 0 and skips CheckEstados, so this update
                    // passes no states to the base.
                    if (!string.IsNullOrEmpty(result))
                    {
                        errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        PackageDHL package = JsonConvert.DeserializeObject<PackageDHL>(result);
                        // If the package is null or has no results, CheckEstados still runs with
                        // an empty list. A null results list throws instead and ends with error
                        // -1.
                        if (package != null && package.results.Count > 0)
                        {

                            //// Entregado?
                            auxBool = package.results[0].delivery.status.ToLower() == "delivered";

                            foreach (DHLCheckPoints estado in package.results[0].checkpoints)
                            {
                                DateTime timestamp = new DateTime();

                                // Date and time are parsed with the Spanish culture, matching the
                                // language requested from the server.
                                DateTimeOffset date = DateTimeOffset.Parse(estado.date, new CultureInfo("es-ES"));
                                timestamp = date.DateTime;

                                // Only the time of day is taken from this value. Exactly 00:00 is
                                // moved to 00:01 with seconds kept, as in the date-and-time merge
                                // used for the Parcel ES/PT provider.
                                DateTimeOffset time = DateTimeOffset.Parse(estado.time, new CultureInfo("es-ES"));
                                TimeSpan spanTime = new TimeSpan(time.Hour, time.Hour == 0 && time.Minute == 0 ? 1 : time.Minute, time.Second);
                                timestamp = timestamp.Date + spanTime;

                                // Each checkpoint location is geocoded through
                                // GetCoordinatesFromLugar in sequence; a failure there aborts the
                                // whole list.
                                ClaseEstado estadoParse = new ClaseEstado(estado.description, timestamp, await GetCoordinatesFromLugar(timestamp, estado.location));
                                estadoParse.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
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
                // Without network only error is set; isUpdating is still cleared below, as on
                // every path.
                error = -2;
            }

            isUpdating = false;
        }

        /// <summary>
        /// Returns the flag set during Update instead of searching the state texts with
        /// IsDelivered; it only changes when an update reaches the status check.
        /// </summary>
        public override bool IsEntregado()
        {
            return auxBool;
        }

        /// <summary>
        /// Returns the first entry of estados, or null when the list is empty.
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
}
