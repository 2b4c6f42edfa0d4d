/*
 * Tracks a parcel through the carrier's JSON tracking API, queried by reference number, and
 * converts the event list of the first returned shipment into ClaseEstado records. Update resets
 * the shared flags and deserialises the reply into the DTO classes at the end of the file. It
 * stores in auxBool whether the shipment's progress description equals "zugestellt", then passes
 * the events to CheckEstados. IsEntregado returns that stored flag rather than scanning the
 * states.
 */
using System;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using System.Collections.Generic;
using Android.Views.Accessibility;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.IO;
using System.Linq;
using static Classes.Globales;
using Packages_Tracker;
using System.Text;
using System.Globalization;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverTransOFlex : ClaseDeliverParser
    {
        public ClaseDeliverTransOFlex() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverTransOFlex(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // This browser URL is only stored in urlToNavigate. Update queries a separate API
            // host.
            urlToNavigate = "https://www.trans-o-flex.com/sendungsverfolgung/tracking?ref=" + numSeguimiento + "&type=ref";
            nombreProv = "Trans-o-Flex";
            pathImage = "ms-appx:///Assets/Icons/transoflex-icon.png";
            providerColorBackground = "#FFEE7900";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.trans-o-flex.com/sendungsverfolgung/tracking?ref=" + numSeguimiento + "&type=ref";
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

                    HttpClientHandler httpClientHandler = new HttpClientHandler();
                    // Gzip decompression matches the Accept-Encoding header, so the JSON arrives
                    // as readable text.
                    httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip;
                    var client = new HttpClient(httpClientHandler)
                    {
                        DefaultRequestHeaders = {
                        { "Accept", "application/json" },
                        { "Accept-Encoding", "gzip" },
                        { "User-Agent", App.agent },
                        {"Host", "insight.tof.de"},
                        { "Connection", "Keep-Alive" }
                        }
                    };

                    // The query repeats the reference number along with fixed parameters. The HTTP
                    // status is not checked before the body is read.
                    HttpContent content = (await client.GetAsync("https://insight.tof.de/tracking/v1/shipments?ref=" + numSeguimiento + "&type=ref&lang=de-DE&detailed=false")).Content;

                    string result = null;
                    var stream = await content.ReadAsStreamAsync();
                    using (var reader = new StreamReader(stream))
                    {
                        result = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(result))
                    {
                        // The raw body is kept so the catch block can put the exception text in
                        // front of it.
                        errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();


                        var results = JsonConvert.DeserializeObject<PackageTransOFlex>(result);
                        // Only the first shipment is used. A missing shipments array throws on
                        // Count and ends in the catch. An empty one skips the block, and
                        // CheckEstados gets an empty list.
                        if (results != null && results.shipments.Count > 0)
                        {
                            // This is an exact, case-sensitive comparison. auxBool is assigned
                            // only when at least one shipment exists, so otherwise it keeps its
                            // earlier value.
                            auxBool = results.shipments.First().progress.description == "zugestellt";
                            foreach (var item in results.shipments.First().eventList.list.ToList())
                            {
                                DateTime fecha = new DateTime();
                                // German culture rules decide the day and month order of date
                                // strings, and the offset is dropped.
                                fecha = System.DateTimeOffset.Parse(item.date, new CultureInfo("de")).DateTime;

                                var nuevoEstado = new ClaseEstado(item.description, fecha, await GetCoordinatesFromLugar(fecha, item.location));
                                nuevoEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(nuevoEstado);
                            }
                        }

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

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Reads the flag set in Update, not the list of states, so its value depends on the
            // last update that reached that assignment.
            return auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;

            // An empty list gives null. Otherwise the first element of estados is taken as
            // current.
            return estados.First();
        }
    }

    /// <summary>
    /// These classes mirror the nested reply: a list of shipments, each with an event list and a
    /// progress description. The property names match the JSON keys.
    /// </summary>
    public class PackageTransOFlex
    {
        public List<TransOFlexShipments> shipments { get; set; }
    }

    public class TransOFlexShipments
    {
        public TransOFlexEventList eventList { get; set; }
        public TransOFlexProgress progress { get; set; }
    }

    public class TransOFlexEventList
    {
        public List<TransOFlexList> list { get; set; }
    }

    public class TransOFlexList
    {
        public string date { get; set; }
        public string location { get; set; }
        public string description { get; set; }
    }

    public class TransOFlexProgress
    {
        public string description { get; set; }
    }
}
