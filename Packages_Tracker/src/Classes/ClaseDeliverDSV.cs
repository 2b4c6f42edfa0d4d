/*
 * Fetches DSV shipment events from two JSON endpoints and turns them into ClaseEstado entries.
 * Update first searches by tracking number to get a randomIdentifier, then requests the status
 * list for that identifier with a Referer built from it. The status JSON is deserialized into the
 * PackageDSV classes at the end of the file. Each event becomes a ClaseEstado carrying its code,
 * time, location coordinates and first child description, and the list goes to CheckEstados.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDSV : ClaseDeliverParser
    { 
        public ClaseDeliverDSV() : base(false, false, false, false, false, false)
        {
            Initialize();

        }

        public ClaseDeliverDSV(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://mydsv.com/track-shipment";
            nombreProv = "DSV";
            pathImage = "ms-appx:///Assets/Icons/dsv-icon.png";
            providerColorBackground = "#FF002664";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            // urlToNavigate does not depend on the tracking number, so rebuilding it only restores
            // the fixed tracking page address.
            urlToNavigate = "https://mydsv.com/track-shipment";

        }
        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network the method reports error -2 and returns before any request.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable()) { error = -2; isUpdating = false; return; }
            try
            {
                error = 0;
                isUpdating = true;
                isUpdated = false;
                ChangeDataURL();
                // One client serves both requests, so every default header added here goes out
                // with each of them.
                HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
                client.DefaultRequestHeaders.Add("Set-Fetch-Site", "same-origin");
                client.DefaultRequestHeaders.Add("Set-Fetch-Mode", "cors");
                client.DefaultRequestHeaders.Add("Set-Fetch-Dest", "empty");
                client.DefaultRequestHeaders.Add("Referer", "https://mydsv.com/track-shipment");
                client.DefaultRequestHeaders.Add("Host", "celeritastransporte.com");
                HttpResponseMessage response = await client.GetAsync("https://mydsv.com/app/search/publicShipmentList?q=" + this.numSeguimiento);
                HttpContent contentResponse = response.Content;

                string uuidJSON = null;
                string uuid;
                using (Stream stream = await contentResponse.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    uuidJSON = await reader.ReadToEndAsync();
                }
                PackageDSVInit? wrapper = JsonConvert.DeserializeObject<PackageDSVInit>(uuidJSON);
                // Only the first search hit is used; a null wrapper or a null or empty data list
                // throws here, and the catch turns that into error -1.
                uuid = wrapper.data[0].randomIdentifier;

                // The previous Referer is removed first so the second request carries only the
                // details-page address built from uuid.
                client.DefaultRequestHeaders.Remove("Referer");
                client.DefaultRequestHeaders.Add("Referer", "https://mydsv.com/shipment-details-public?id=" + uuid + "&page=1");
                response = await client.GetAsync("https://mydsv.com/app/search/shipment/statuses/" + uuid);
                contentResponse = response.Content;
                string sourcePackage = null;
                using (Stream stream = await contentResponse.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    sourcePackage = await reader.ReadToEndAsync();
                }

                if (!string.IsNullOrEmpty(sourcePackage))
                {
                    // The raw reply is stored before parsing so a later exception can be reported
                    // together with it.
                    errorString = sourcePackage;
                    // Creamos listado de estados util para los tracking de estado
                    List<ClaseEstado> _estados = new List<ClaseEstado>();
                    // A JSON null yields a null list, which is skipped, so CheckEstados then
                    // receives an empty list.
                    List<PackageDSV>? estadosProsessed = JsonConvert.DeserializeObject<List<PackageDSV>>(sourcePackage);
                    if (estadosProsessed is not null)
                    {
                        foreach (var estado in estadosProsessed)
                        {
                            string place = string.Empty;
                            System.DateTime fecha = new System.DateTime();
                            // eventDate is parsed with English culture; a missing or unreadable
                            // value throws and aborts the whole update with error -1.
                            System.DateTimeOffset fechaOffset = System.DateTimeOffset.Parse(estado.eventDate, new System.Globalization.CultureInfo("en"));
                            fecha = fechaOffset.DateTime;
                            // Location text becomes "place, countryCode", e.g. place Hamburg with
                            // code DE gives "Hamburg, DE"; with no place it stays empty, and an
                            // empty countryCode adds nothing.
                            if (estado.location is not null && estado.location.place is not null)
                            {
                                place = estado.location.place;
                                if (!string.IsNullOrEmpty(estado.location.countryCode))
                                {
                                    place += ", " + estado.location.countryCode;
                                }
                            }

                            ClaseEstado estadoP = new ClaseEstado(estado.eventCode, fecha, await GetCoordinatesFromLugar(fecha, place));
                            if (estado.children is not null && estado.children.Count > 0)
                            {
                                // Only the first child's description becomes the observation; any
                                // further children are left out.
                                estadoP.observacion = estado.children[0].description;
                            }
                            estadoP.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estadoP);
                        }
                    }

                    CheckEstados(_estados, manualUpdate);
                }
            }
            catch (Exception ex)
            {
                errorString = "ex:" + ex.ToString() + System.Environment.NewLine + errorString;
                error = -1;
            }
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            List<string> estadosEntregado = new List<string>
            {
                "delivered"
            };
            return IsDelivered(estadosEntregado, null);
        }

        /// <summary>
        /// Returns the last entry of estados, or null when empty, whereas the DPEX parser takes the
        /// first.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else { return null; }
        }

    }

    /// <summary>
    /// Shape of the search reply: a data array whose entries supply randomIdentifier.
    /// </summary>
    public class PackageDSVInit
    {
        public List<PackageDSVInitData> data { get; set; }
    }
    public class PackageDSVInitData
    {
        public string randomIdentifier { get; set; }
    }

    /// <summary>
    /// One status event from the statuses request; the property names are the JSON keys Newtonsoft
    /// fills them from.
    /// </summary>
    public class PackageDSV
    {
        public string eventDate { get; set; }
        public string eventCode { get; set; }
        public DSVLocation location { get; set; }
        public List<DSVChildren> children { get; set; }
    }

    /// <summary>
    /// Place and country code of an event, joined into one location string in Update.
    /// </summary>
    public class DSVLocation
    {
        public string place { get; set; }
        public string countryCode { get; set; }
    }

    /// <summary>
    /// Child entry of an event; Update reads only description, and only from the first child.
    /// </summary>
    public class DSVChildren
    {
        public string description { get; set; }
    }
}
