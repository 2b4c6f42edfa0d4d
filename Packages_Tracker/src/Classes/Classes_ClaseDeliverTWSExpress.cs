/*
 * Tracks a parcel by posting the tracking number to the carrier's JSON endpoint and turning the
 * status entries of the first shipment in the reply into ClaseEstado records. Update uses the same
 * flags and error codes as the other ClaseDeliverParser subclasses, but it returns early when
 * offline. It also turns an empty body or an unexpected JSON shape into an exception, so those
 * failures end as error -1 too. Delivery is detected by the keyword "consegnata", and the last
 * element of estados is treated as the current state.
 */
using System.Net.Http;
using Newtonsoft.Json;
using Android.Graphics;
using Android.Util;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using static Classes.Globales;
using Packages_Tracker;
using System.Globalization;
using System.Net;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverTWSExpress : ClaseDeliverParser
    {
        public ClaseDeliverTWSExpress() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverTWSExpress(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.mytws.it/tracking-status;ldv=" + numSeguimiento;
            nombreProv = "TWS Express";
            pathImage = "ms-appx:///Assets/Icons/twsexpress-icon.png";
            providerColorBackground = "#FFFFF217";
            providerColorForeground = "#FF000000";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.mytws.it/tracking-status;ldv=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // When offline, error is set to -2 and no request is made. isUpdating is cleared here
            // because the method returns before the final reset.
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

                // Only gzip is decompressed, which matches the Accept-Encoding header added below.
                var httpClientHandler = new HttpClientHandler
                {
                    AutomaticDecompression = DecompressionMethods.GZip
                };

                var client = new HttpClient(httpClientHandler) { };

                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent); //Hay que poner uno
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                client.DefaultRequestHeaders.Add("Referer", "https://www.mytws.it/tracking-status;ldv=" + numSeguimiento);
                client.DefaultRequestHeaders.Add("Origin", "https://www.mytws.it");

                // The body is the bare tracking number sent as plain text, not JSON or form
                // fields.
                var postData = new StringContent(numSeguimiento);
                var response = await client.PostAsync("https://tsmbe.it/extracking/trackingStatusLdv", postData);

                string result = await GetContent(response);
                // Throwing sends an empty reply to the catch, so it is recorded as error -1
                // instead of being skipped silently.
                if (string.IsNullOrEmpty(result))
                    throw new Exception();

                errorString = result;
                List<ClaseEstado> _estados = new List<ClaseEstado>();

                var results = JsonConvert.DeserializeObject<PackageTWSExpress>(result);
                // Guards the path used below: only the first response entry is read, and the loop
                // needs its stati_tracking list.
                if (results == null || results.response == null || results.response.Count == 0 || results.response.First().stati_tracking == null)
                    throw new Exception();

                foreach (var item in results.response.First().stati_tracking)
                {
                    DateTime fecha = new DateTime();
                    // Date and time arrive in separate fields, both parsed with Italian culture.
                    // Only the date part of data is kept, and the clock from ora is added to it.
                    fecha = System.DateTimeOffset.Parse(item.data, new CultureInfo("it")).DateTime;
                    var hora = DateTimeOffset.Parse(item.ora, new CultureInfo("it"));
                    // For example, ora "14:35:10" gives 14:35:10, while "00:00:30" becomes
                    // 00:01:30, because only the minute is changed when hour and minute are both
                    // zero.
                    var ts = new TimeSpan(hora.Hour, (hora.Hour == 0 && hora.Minute == 0) ? 1 : hora.Minute, hora.Second); //La ultima incidencia es sin hora, se pone a las 00:01
                    fecha = fecha.Date + ts;

                    var nuevoEstado = new ClaseEstado(item.stato, fecha, await GetCoordinatesFromLugar(fecha, item.filiale));
                    nuevoEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                    _estados.Add(nuevoEstado);
                }
                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception e)
            {
                errorString = $"ex: {e}{Environment.NewLine}{errorString}";
                error = -1;
            }
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "consegnata" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null when estados is null or empty.
            return estados?.LastOrDefault();
        }
    }

    /// <summary>
    /// The property names match the JSON keys, so Newtonsoft binds them without attributes.
    /// </summary>
    public class PackageTWSExpress
    {
        public List<TWSExpressResponse> response { get; set; }
    }

    public class TWSExpressResponse
    {
        public List<TWSExpressStatiTracking> stati_tracking { get; set; }
    }

    public class TWSExpressStatiTracking
    {
        /// <summary>
        /// These are raw strings. data and ora are parsed into the timestamp, stato becomes the
        /// state text, and filiale is passed as the location to geocode.
        /// </summary>
        public string data { get; set; }
        public string ora { get; set; }
        public string stato { get; set; }
        public string filiale { get; set; }
    }
}
