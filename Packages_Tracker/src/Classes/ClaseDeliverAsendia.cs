/*
 * Queries the carrier's JSON tracking API with a POST and turns the events of the first returned
 * item into ClaseEstado entries. Update checks the network first and returns early with error -2
 * when it is missing. Otherwise it sends the tracking number inside a JSON criteria body, reads
 * the reply through GetContent, deserializes it into the PackageAsendia classes and passes the
 * states to CheckEstados. An empty reply gives error -1 with a fixed message. A reply without
 * events also gives error -1, through the catch block with the exception text.
 * GetClaseEstadoActual takes the first stored state, where some other providers take the last.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.InAppBilling;
using Packages_Tracker;
using Application = Android.App.Application;

namespace Classes
{
    [System.Runtime.Serialization.DataContract]
    public class ClaseDeliverAsendia : ClaseDeliverParser
    {
        //Constructor de las class
        public ClaseDeliverAsendia() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverAsendia(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        private void Initialize()
        {
            urlToNavigate = "https://m-tracking.asendia.com/tracking/" + numSeguimiento;
            nombreProv = "Asendia";
            pathImage = "ms-appx:///Assets/Icons/asendia-icon.png";
            providerColorBackground = "#FFFBF239";
            providerColorForeground = "#FF000000";
        }
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://m-tracking.asendia.com/tracking/" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // The early return keeps the try block for the online path. isUpdating is cleared here
            // because the shared cleanup at the end is skipped.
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

                // Only gzip decompression is enabled, matching the Accept-Encoding header sent
                // below.
                var client = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip });
                client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                client.DefaultRequestHeaders.Add("Referer", "https://m-tracking.asendia.com/");
                client.DefaultRequestHeaders.Add("Origin", "https://m-tracking.asendia.com");

                // For tracking number AB123 the body is {"criteria":["AB123"],"shipped":false},
                // with the number inserted between the quotes.
                StringContent content = new StringContent("{" +
                    "\"criteria\"" +
                    ":" +
                    "[\"" + numSeguimiento + "\"]" +
                    ",\"shipped\":false}", Encoding.UTF8, "application/json");
                var response = await client.PostAsync("https://tracking.asendia.com/alliot/items/references", content);
                string jsonString = await GetContent(response);
                // An empty reply returns early with error -1 and a fixed message in errorString.
                // It clears isUpdating itself because the final line is not reached.
                if (string.IsNullOrEmpty(jsonString))
                {
                    errorString = "responseString Empty";
                    isUpdating = false;
                    error = -1;
                    return;
                }
                errorString = jsonString;
                List<ClaseEstado> _estados = new List<ClaseEstado>();
                // The reply is a JSON array, and only its first element is used.
                List<PackageAsendia> package = JsonConvert.DeserializeObject<List<PackageAsendia>>(jsonString);
                // A reply with no item or no events is raised as an exception, so the catch block
                // records error -1 while keeping the response in errorString.
                if (package == null || package.Count == 0 || package.First().events == null || package.First().events.Count == 0)
                {
                    throw new Exception();
                }
                foreach (AsendiaEvents evento in package.First().events)
                {
                    // Events without a harmonizedcode are skipped and produce no state.
                    if (!string.IsNullOrEmpty(evento.harmonizedcode))
                    {
                        string lugar = "";
                        DateTime tUpdateEstado = new DateTime();
                        tUpdateEstado = Converters.GetDateTimeFromTimeStamp(evento.date);
                        // An event without a location is stored with an empty place.
                        if (evento.location != null && !string.IsNullOrEmpty(evento.location.name))
                        {
                            // The name goes first, then the country code, each handed to
                            // AddNewStringToLocation with ", " as the separator.
                            lugar = AddNewStringToLocation(lugar, evento.location.name, ", ");
                            lugar = AddNewStringToLocation(lugar, evento.location.countryCode, ", ");
                        }

                        ClaseEstado estado = new ClaseEstado(evento.translatedLabel, tUpdateEstado, await GetCoordinatesFromLugar(tUpdateEstado, lugar));
                        estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(estado);
                    }
                }

                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                errorString = $"ex: {ex}{Environment.NewLine}{errorString}";
                error = -1;
            }
            isUpdating = false;
        }
        public override bool IsEntregado()
        {
            // IsDelivered gets "delivered" as the keyword list and "delivered to shipper" as a
            // second list.
            return IsDelivered(new List<string> { "delivered" }, new List<string> { "delivered to shipper" });
        }
        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first stored state, or null when there are none.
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

    # region "Clases Asendia"

    /// <summary>
    /// Deserialization targets for the array reply; each element carries its own events list. order
    /// is nullable, so events that lack it still deserialize.
    /// </summary>
    public class PackageAsendia
    {
        public List<AsendiaEvents> events { get; set; }
    }
    public class AsendiaEvents
    {
        public string translatedLabel { get; set; }
        public long date { get; set; }
        public string harmonizedcode { get; set; }
        public int? order { get; set; }
        public AsendiaLocation location { get; set; }
    }
    public class AsendiaLocation
    {
        public string name { get; set; }
        public string countryCode { get; set; }
    }
    public class AsendiaTrackingBrandedDetail
    {
        public string eventDescription { get; set; }
        public string eventOn { get; set; }
        public AsendiaEventLocationDetails eventLocationDetails { get; set; }
    }
    public class AsendiaEventLocationDetails
    {
        public string addressLine1 { get; set; }
        public string city { get; set; }
        public string province { get; set; }
        public string postalCode { get; set; }
        public string countryIso2 { get; set; }
        public string countryName { get; set; }
    }
    # endregion
}
