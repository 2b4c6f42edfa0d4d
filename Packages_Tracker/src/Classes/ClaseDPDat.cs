/*
 * Fetches the tracking history of one parcel from the mydpd.at lifecycle service and turns it into
 * status entries for the base parser. Update checks the network, posts a JSON array holding the
 * tracking number and false, and deserializes the reply into PackageDPDat, DPDatEntries and
 * DPDatState. It builds one ClaseEstado per entry, with coordinates looked up from the joined
 * depot text, and hands the list to CheckEstados. The delivered flag is written to auxBool during
 * Update and only read back by IsEntregado, so it reflects the last reply that got that far. Error
 * codes: 0 while running, -1 for an empty reply or any exception, -2 when offline.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using System.Linq;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDPDat : ClaseDeliverParser
    {
        /// <summary>
        /// Used when no name or tracking number is given; Initialize still runs, so the URL is
        /// built from whatever numSeguimiento holds at that moment.
        /// </summary>
        public ClaseDeliverDPDat() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDPDat(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // This is the page opened for the user, not the one Update queries; ChangeDataURL
            // rebuilds it the same way.
            urlToNavigate = "https://tracking.dpd.de/parcelstatus?locale=de_AT&query=" + numSeguimiento;
            nombreProv = "DPD.at";
            pathImage = "ms-appx:///Assets/Icons/dpd-icon.png";
            providerColorBackground = "#FFDC0032";
            providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Update calls this first, so a tracking number changed after construction is reflected in
        /// the navigation URL.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://tracking.dpd.de/parcelstatus?locale=de_AT&query=" + numSeguimiento;
        }
        public override async Task Update(bool manualUpdate = false)
        {
            // When offline, no request is made, the stored entries are left untouched and error -2
            // is set.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                error = -2;
                isUpdating = false;
                return;
            }
            try
            {
                // Flags are reset before the request; isUpdating stays true until one of the exits
                // below clears it.
                error = 0;
                isUpdating = true;
                isUpdated = false;
                ChangeDataURL();

                // GZip decompression pairs with the Accept-Encoding header below, so compressed
                // replies arrive as plain text.
                HttpClientHandler _handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                HttpClient client = new HttpClient(_handler);
                client.DefaultRequestHeaders.Add("Accept", "application/json, text/javascript, */*; q=0.01");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");
                client.DefaultRequestHeaders.Add("Referer", "https://www.mydpd.at/meine-pakete");

                // Body example: for tracking number 0123 the posted text is ["0123",false].
                var content = new StringContent('[' + "\"" + numSeguimiento + "\"" + ",false" + ']', Encoding.UTF8, "application/json");
                HttpResponseMessage response = await client.PostAsync("https://www.mydpd.at/jws.php/parcel/getLifeCycle ", content);

                string result = await GetContent(response);

                // An empty reply counts as a failure (-1) and leaves the previous entries in
                // place.
                if (string.IsNullOrEmpty(result))
                {
                    isUpdating = false;
                    error = -1;
                    return;
                }


                // The raw reply is kept so that, if parsing throws, the catch block can prepend
                // the exception to it.
                errorString = result;
                List<ClaseEstado> _estados = new List<ClaseEstado>();
                var package = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageDPDat>(result);

                // A null result is routed into the catch so it is reported as error -1 like any
                // other parse failure.
                if (package is null)
                {
                    throw new Exception();
                }

                // Only the top-level state value of 5 makes IsEntregado return true.
                auxBool = package.state == 5;

                foreach (var entry in package.entries)
                {
                    DateTime fecha = default(DateTime);
                    string lugar = string.Empty;
                    // The datetime string must be numeric; Convert.ToInt64 throws on anything
                    // else, which ends in error -1.
                    fecha = Converters.GetDateTimeFromTimeStamp(Convert.ToInt64(entry.state.datetime), true);

                    // Depot lines are joined with spaces, e.g. ["Wien","1230"] gives "Wien 1230 ",
                    // trimmed to "Wien 1230" below.
                    if (entry.depotData != null && entry.depotData.Count > 0)
                    {
                        foreach (string d in entry.depotData)
                        {
                            lugar += d + " ";
                        }
                    }

                    // Each coordinate lookup is awaited in turn, so entries are geocoded one after
                    // another in reply order.
                    ClaseEstado estado = new ClaseEstado(DecodeFromUnicode(entry.state.text), fecha, await GetCoordinatesFromLugar(fecha, lugar.Trim()));
                    estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                    _estados.Add(estado);
                }

                // The list keeps the reply's order; GetClaseEstadoActual reads its last element as
                // the current state.
                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception e)
            {
                // Prepending keeps the raw reply after the exception text for later inspection.
                errorString = $"ex: {e}{Environment.NewLine}{errorString}";
                error = -1;
            }
            // Reached after both success and the catch, so isUpdating is always cleared here
            // unless an earlier return already did it.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return auxBool;
        }

        /// <summary>
        /// Returns null when nothing has been stored yet; otherwise the last entry, treating the
        /// list as oldest first.
        /// </summary>
        public override ClaseEstado? GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
            {
                return null;
            }

            return estados.Last();
        }

        /// <summary>
        /// Forwards to the base overload with false.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return GetLocations(false);
        }
    }

    /// <summary>
    /// Shape of the JSON reply; property names match the JSON keys exactly, since they are bound by
    /// name.
    /// </summary>
    public class PackageDPDat
    {
        public int state { get; set; }
        public List<DPDatEntries> entries { get; set; }
    }

    public class DPDatEntries
    {
        public DPDatState state { get; set; }
        public List<string> depotData { get; set; }
    }

    public class DPDatState
    {
        public string datetime { get; set; }
        public string text { get; set; }
    }
}
