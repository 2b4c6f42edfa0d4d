/*
 * Tracks a StarTrack consignment through Aftership instead of the carrier's own site. While
 * selectedExternalWebSite is empty, Update registers the number with Aftership under the courier
 * code "star-track". It switches to Aftership when the tracking is created (code 201) or already
 * exists. From then on it fetches the tracking, sets auxBool from the tag, reads the expected
 * delivery time and turns each checkpoint into a ClaseEstado for CheckEstados. The StarTrack
 * classes at the end describe a JSON shape with consignments, article links, expected delivery and
 * a milestone name.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Web;

#pragma warning disable 8618
namespace Classes
{
    [DataContract]
    public class ClaseDeliverStarTrack : ClaseDeliverParser
    {
        #region Construtores. 

        public ClaseDeliverStarTrack()
        : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverStarTrack(string nombre, string numSeguimiento)
        : base(nombre, numSeguimiento)
        {
            Initialize();
        }


        void Initialize()
        {
            urlToNavigate = "https://sttrackandtrace.startrack.com.au/" + numSeguimiento;
            nombreProv = "StarTrack";
            pathImage = "ms-appx:///Assets/Icons/startrack-icon.png";
            providerColorBackground = "#FF31BEFF";
            providerColorForeground = "#FF1A385C";
        }
        #endregion
        #region Metodos Publicos

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://sttrackandtrace.startrack.com.au/" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
                this.isUpdating = false;
                return;
            }

            try
            {
                error = 0;
                isUpdating = true;
                isUpdated = false;

                ChangeDataURL();

                // selectedExternalWebSite is kept on the object, so registration is only attempted
                // until it succeeds once. Later updates go straight to GetTracking.
                string courierCode = "star-track";
                if (string.IsNullOrEmpty(selectedExternalWebSite))
                {
                    var results = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageAftershipCreate>(await ClaseAftership.CreateTracking(courierCode, numSeguimiento, "en"));
                    if (results != null)
                    {
                        // Both answers mean the tracking exists on Aftership. Any other answer
                        // leaves the field empty, so nothing is fetched this time and error stays
                        // 0.
                        if (results.meta.code == 201 || results.meta.message == "Tracking already exists.")
                        {
                            selectedExternalWebSite = "Aftership";
                        }
                    }

                }

                if (selectedExternalWebSite == "Aftership")
                {
                    string aftershipGetResult = await ClaseAftership.GetTracking(courierCode, numSeguimiento, "en");
                    // An empty reply from GetTracking skips parsing without setting an error, and
                    // CheckEstados is not called.
                    if (!string.IsNullOrEmpty(aftershipGetResult))
                    {
                        errorString = aftershipGetResult;

                        List<ClaseEstado> _estados = new();

                        PackageAftership resultData = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageAftership>(aftershipGetResult);
                        if (resultData != null)
                        {
                            // The tag is compared in lower case with "delivered". If data,
                            // tracking or tag is missing, this line throws and the update ends as
                            // error -1.
                            auxBool = resultData.data.tracking.tag.ToLower() == "delivered";

                            // expected_delivery is optional. When present, it is parsed with
                            // English culture rules into timeEstimated with its offset dropped.
                            if (!string.IsNullOrEmpty(resultData.data.tracking.expected_delivery))
                            {
                                timeEstimated = DateTimeOffset.Parse(resultData.data.tracking.expected_delivery, new CultureInfo("en")).DateTime;
                            }

                            foreach (AftershipCheckpoints resultEvents in resultData.data.tracking.checkpoints)
                            {
                                DateTime fecha = new();
                                // Each checkpoint time is parsed with English culture rules and
                                // its offset is dropped.
                                fecha = DateTimeOffset.Parse(resultEvents.checkpoint_time, new CultureInfo("en")).DateTime;

                                ClaseEstado claseEstado = new(resultEvents.message, fecha, await GetCoordinatesFromLugar(fecha, resultEvents.location));
                                claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(claseEstado);
                            }
                        }

                        // This runs even when resultData is null, in which case CheckEstados gets
                        // an empty list.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
            }
            catch (Exception ex)
            {
                errorString = $"ex:{ex}{Environment.NewLine}{errorString}";
                error = -1;
            }


            isUpdating = false;

        }

        /// <summary>
        /// Returns the delivery flag taken from the last Aftership tag read in Update.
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
            return null;

        }

        public List<ClaseLocation> GetLocations()
        {
            return GetLocations(false);
        }
        #endregion
    }

    /// <summary>
    /// Consignment list: each entry holds an article link (href) and an expected-delivery value
    /// (on).
    /// </summary>
    public class PackageStarTrackFirst
    {
        public List<StarTrackConsignments> consignments { get; set; }
    }

    public class StarTrackConsignments
    {
        public StarTrackArticles articles { get; set; }
        public StarTrackExpectedDelivery expectedDelivery { get; set; }
    }

    public class StarTrackArticles
    {
        public string href { get; set; }
    }

    public class StarTrackExpectedDelivery
    {
        public string on { get; set; }
    }

    /// <summary>
    /// A shape with a milestone name and an articles object of type StarTrackExpressArticles.
    /// </summary>
    public class PackageStarTrack
    {
        public StarTrackMilestone milestone { get; set; }
        public StarTrackExpressArticles articles { get; set; }

    }

    public class StarTrackMilestone
    {
        public string name { get; set; }
    }

}
