/*
 * Tracks Fercam shipments through the Aftership service rather than the carrier's own site. Update
 * registers the number with Aftership under the courier code "fercam" while
 * selectedExternalWebSite is empty. It then fetches the tracking and turns each checkpoint into a
 * ClaseEstado for the base CheckEstados. Because the chosen site stays in selectedExternalWebSite,
 * registration is attempted only until it succeeds. The delivered state comes from Aftership's tag
 * and is kept in auxBool for IsEntregado.
 */
using System.Globalization;
using System.Runtime.Serialization;
using Android.Gms.Maps.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverFercam : ClaseDeliverParser
    {
        public ClaseDeliverFercam() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverFercam(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            this.urlToNavigate = "https://www.fercam.com/en-it/fercam-shipment-tracking-707.html";
            this.nombreProv = "Fercam";
            this.pathImage = "ms-appx:///Assets/Icons/fercam-icon.png";
            this.providerColorBackground = "#FF42474A";
            this.providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// The browser URL is a fixed tracking page and does not include numSeguimiento.
        /// </summary>
        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://www.fercam.com/en-it/fercam-shipment-tracking-707.html";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Offline sets error to -2 and returns before any Aftership call.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
                this.isUpdating = false;
                return;
            }

            try
            {
                this.error = 0;
                this.isUpdating = true;
                this.isUpdated = false;

                this.ChangeDataURL();

                string courierCode = "fercam";

                // Both a 201 code and the "Tracking already exists." message select Aftership. Any
                // other reply leaves the field empty, so the next Update tries registration again.
                if (string.IsNullOrEmpty(selectedExternalWebSite))
                {
                    string result_2 = await ClaseAftership.CreateTracking(courierCode, numSeguimiento, "en");
                    PackageAftershipCreate createTrackingInfo = JsonConvert.DeserializeObject<PackageAftershipCreate>(result_2);
                    if (createTrackingInfo != null)
                    {
                        if (createTrackingInfo.meta.code == 201 || createTrackingInfo.meta.message == "Tracking already exists.")
                            selectedExternalWebSite = "Aftership";
                    }
                }

                // If Aftership was not selected, nothing is fetched, error stays 0, and the stored
                // states are unchanged.
                if (selectedExternalWebSite == "Aftership")
                {
                    string result = await ClaseAftership.GetTracking(courierCode, numSeguimiento, "en");

                    // An empty reply returns with error still 0 and the previous states kept.
                    if (string.IsNullOrEmpty(result))
                    {
                        this.isUpdating = false;
                        return;
                    }

                    this.errorString = result;
                    List<ClaseEstado> estadosTemp2 = new List<ClaseEstado>();

                    PackageAftership trackInfo = JsonConvert.DeserializeObject<PackageAftership>(result);
                    // A null result is turned into an exception, so the catch records it with
                    // error -1.
                    if (trackInfo == null)
                        throw new Exception("TempDeliver == NULL");

                    // The tag is lower-cased before the comparison, so 'Delivered' and 'DELIVERED'
                    // both set auxBool to true.
                    this.auxBool = trackInfo.data.tracking.tag.ToLower() == "delivered";

                    // When expected_delivery is empty, timeEstimated keeps whatever value it had
                    // before.
                    if (!string.IsNullOrEmpty(trackInfo.data.tracking.expected_delivery))
                    {
                        var tempDatetimeoffset = DateTimeOffset.Parse(trackInfo.data.tracking.expected_delivery, new CultureInfo("en"));
                        this.timeEstimated = tempDatetimeoffset.DateTime;
                    }

                    foreach (AftershipCheckpoints estado in trackInfo.data.tracking.checkpoints)
                    {
                        DateTime date = new DateTime();

                        // DateTimeOffset.DateTime drops the offset without converting it, so the
                        // stored time is the clock time as Aftership wrote it.
                        date = DateTimeOffset.Parse(estado.checkpoint_time, new CultureInfo("en")).DateTime;

                        string ts0 = estado.message;
                        DateTime ts1 = date;
                        ClaseEstado claseEstado = new ClaseEstado(ts0, ts1, await GetCoordinatesFromLugar(date, estado.location));
                        claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        estadosTemp2.Add(claseEstado);
                    }

                    CheckEstados(estadosTemp2, manualUpdate);
                }
            }
            catch (Exception ex)
            {
                this.errorString = $"ex: {ex}{Environment.NewLine}{errorString}";
                this.error = -1;
            }

            this.isUpdating = false;
        }

        /// <summary>
        /// Returns the flag that the last successful Aftership fetch set from the tracking tag.
        /// </summary>
        public override bool IsEntregado()
        {
            return auxBool;
        }

        /// <summary>
        /// Returns the last entry in estados, or null when the list is empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (this.estados.Count > 0)
                return this.estados.Last();
            else
                return null;
        }

        /// <summary>
        /// Exposes the base GetLocations overload with false as its argument.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(false);
        }
    }
}
