/*
 * Tracks Flyt Express shipments through the Aftership service under the courier code
 * "flytexpress". While selectedExternalWebSite is empty, Update first registers the number with
 * Aftership. Once Aftership is selected, it fetches the tracking, stores the delivered flag in
 * auxBool and any expected delivery time, and converts each checkpoint into a ClaseEstado for the
 * base CheckEstados. The PackageFlyt classes at the end describe a separate JSON shape with
 * destinations and tracking entries. The error field ends at -2 when offline, -1 when any step
 * throws, and 0 otherwise.
 */
using System.Globalization;
using System.Runtime.Serialization;
using Android.Views.InputMethods;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverFlyt : ClaseDeliverParser
    {
        /// <summary>
        /// The parameterless base call passes six false flags. Initialize still sets the provider
        /// fields.
        /// </summary>
        public ClaseDeliverFlyt() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverFlyt(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// The tracking number goes after '#', so it is part of the URL fragment rather than the
        /// query string.
        /// </summary>
        private void Initialize()
        {
            this.urlToNavigate = "http://www.flytexpress.com/En/Home/LogisticsTracking#orderIds=" + numSeguimiento;
            this.nombreProv = "Flyt Express";
            this.pathImage = "ms-appx:///Assets/Icons/flyt-icon.png";
            this.providerColorBackground = "#FF0061AC";
            this.providerColorForeground = "#FFF08300";
        }

        public override void ChangeDataURL()
        {
            this.urlToNavigate = "http://www.flytexpress.com/En/Home/LogisticsTracking#orderIds=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Offline exits before any Aftership call, leaving the stored states as they were.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
                this.isUpdating = false;
                return;
            }

            try
            {
                // The flags are reset first. The catch sets error to -1, and the final line clears
                // isUpdating on both the success and failure paths.
                this.error = 0;
                this.isUpdating = true;
                this.isUpdated = false;

                this.ChangeDataURL();


                string courierCode = "flytexpress";

                // A 201 code or the "Tracking already exists." message selects Aftership, and that
                // choice persists. Any other reply leaves the field empty, so the next Update
                // retries registration.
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

                // Without Aftership selected, nothing is fetched, error stays 0, and the states
                // are unchanged.
                if (selectedExternalWebSite == "Aftership")
                {
                    string result = await ClaseAftership.GetTracking(courierCode, numSeguimiento, "en");

                    // An empty reply skips everything below, including CheckEstados.
                    if (!string.IsNullOrEmpty(result))
                    {
                        this.errorString = result;
                        List<ClaseEstado> estadosTemp2 = new List<ClaseEstado>();

                        PackageAftership trackInfo = JsonConvert.DeserializeObject<PackageAftership>(result);
                        // A null result does not throw here. CheckEstados is still called, with an
                        // empty list.
                        if (trackInfo != null)
                        {
                            // The tag is lower-cased, so any casing of "delivered" sets auxBool to
                            // true.
                            this.auxBool = trackInfo.data.tracking.tag.ToLower() == "delivered";

                            // When expected_delivery is empty, the earlier timeEstimated is kept.
                            if (!string.IsNullOrEmpty(trackInfo.data.tracking.expected_delivery))
                            {
                                var tempDatetimeoffset = DateTimeOffset.Parse(trackInfo.data.tracking.expected_delivery, new CultureInfo("en"));
                                this.timeEstimated = tempDatetimeoffset.DateTime;
                            }

                            foreach (AftershipCheckpoints estado in trackInfo.data.tracking.checkpoints)
                            {
                                DateTime date = new DateTime();

                                // The "en" culture is used, and DateTime keeps the clock time as
                                // written, dropping the offset.
                                date = DateTimeOffset.Parse(estado.checkpoint_time, new CultureInfo("en")).DateTime;

                                string ts0 = estado.message;
                                DateTime ts1 = date;
                                ClaseEstado claseEstado = new ClaseEstado(ts0, ts1, await GetCoordinatesFromLugar(date, estado.location));
                                claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                estadosTemp2.Add(claseEstado);
                            }
                        }

                        CheckEstados(estadosTemp2, manualUpdate);
                    }
                }
            }
            catch (Exception ex)
            {
                this.errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                this.error = -1;
            }

            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Returns the flag that the last Aftership fetch set from the tag.
            return auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first entry in estados, or null when the list is empty.
            if (this.estados.Count > 0)
                return this.estados.First();
            else
                return null;
        }
    }


    /// <summary>
    /// Root object of a JSON reply holding a list of datas entries.
    /// </summary>
    public class PackageFlyt
    {
        public List<FlytDatas> datas { get; set; }
    }

    /// <summary>
    /// One shipment entry: a destination and its list of tackingInfos events.
    /// </summary>
    public class FlytDatas
    {
        public string destination { get; set; }
        public List<FlytTackingInfos> tackingInfos { get; set; }
    }

    /// <summary>
    /// One tracking event, with its status, time, location and description text.
    /// </summary>
    public class FlytTackingInfos
    {
        public string trackingStatus { get; set; }
        public string trackingTime { get; set; }
        public string trackingLocation { get; set; }
        public string trackingInformation { get; set; }
    }
}
