/*
 * Tracks a Hunter Express parcel through the Aftership service. Update first registers the
 * tracking number with Aftership if no external site is recorded yet. It then fetches the tracking
 * record and turns each checkpoint into a located ClaseEstado, and hands the list to CheckEstados.
 * The shared flags error, isUpdating and isUpdated report progress. A failure clears the recorded
 * site, so the next Update registers the number again.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverHunterExpress : ClaseDeliverParser
    {
        /// <summary>
        /// Both constructors end in Initialize, so the name, icon, colours and URL are set however
        /// the object is created.
        /// </summary>
        public ClaseDeliverHunterExpress() : base(false) { Initialize(); }
        public ClaseDeliverHunterExpress(string nombre, string numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

        private void Initialize()
        {
            // The URL holds no tracking number, and ChangeDataURL restores this same value.
            urlToNavigate = "https://www.hunterexpress.com.au";
            nombreProv = "Hunter Express";
            pathImage = "ms-appx:///Assets/Icons/hunterexpress-icon.png";

            providerColorBackground = "#FF0053A0";
            providerColorForeground = "#FFFCB131";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.hunterexpress.com.au";
        }

        public override async System.Threading.Tasks.Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // The flags are reset at the start, and isUpdating is cleared at the end on
                    // every path, including the catch and the no-network branch.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    string courierCode = "hunter-express";

                    ChangeDataURL();

                    // Registration runs only while no site is recorded. Either a 201 code or the
                    // "Tracking already exists." message means Aftership knows the number, so
                    // later updates go straight to GetTracking.
                    if (string.IsNullOrEmpty(selectedExternalWebSite))
                    {
                        // If deserialization gives null, no site is recorded and the next Update
                        // tries to register again.
                        PackageAftershipCreate create = JsonConvert.DeserializeObject<PackageAftershipCreate>(await ClaseAftership.CreateTracking(courierCode, numSeguimiento, "en"));
                        if (create != null)
                            if (create.meta.code == 201 || create.meta.message == "Tracking already exists.")
                                selectedExternalWebSite = "Aftership";
                    }

                    if (selectedExternalWebSite == "Aftership")
                    {
                        string resultAftership = await ClaseAftership.GetTracking(courierCode, numSeguimiento, "en");

                        if (!string.IsNullOrEmpty(resultAftership))
                        {
                            // The raw response is kept so that an exception caught later is
                            // written in front of it.
                            errorString = resultAftership;

                            List<ClaseEstado> nuevosEstados = new List<ClaseEstado>();
                            PackageAftership afsh = JsonConvert.DeserializeObject<PackageAftership>(resultAftership);

                            if (afsh != null)
                            {
                                // Delivery is decided from the Aftership tag alone, compared in
                                // lower case.
                                auxBool = afsh.data.tracking.tag.ToLower() == "delivered";

                                if (!string.IsNullOrEmpty(afsh.data.tracking.expected_delivery))
                                {
                                    // Only the clock time as written is kept; .DateTime drops the
                                    // offset.
                                    DateTimeOffset expectedDelivery = DateTimeOffset.Parse(afsh.data.tracking.expected_delivery, new CultureInfo("en"));
                                    timeEstimated = expectedDelivery.DateTime;
                                }

                                foreach (AftershipCheckpoints s in afsh.data.tracking.checkpoints)
                                {
                                    DateTime date = new DateTime();
                                    date = DateTimeOffset.Parse(s.checkpoint_time, new CultureInfo("en")).DateTime;

                                    // Each checkpoint's location is geocoded and awaited one at a
                                    // time, in checkpoint order.
                                    ClaseEstado estado = new ClaseEstado(s.message, date, await GetCoordinatesFromLugar(date, s.location));

                                    estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                    nuevosEstados.Add(estado);
                                }
                            }

                            // This also runs with an empty list when the response deserializes to
                            // null.
                            CheckEstados(nuevosEstados, manualUpdate);
                        }
                    }
                }
                catch (Exception e)
                {
                    errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
                    // Clearing the site forces a fresh CreateTracking call on the next Update.
                    selectedExternalWebSite = string.Empty;
                    error = -1;
                }
            }
            else
                error = -2;

            isUpdating = false;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The current state is the last entry of estados, or null when there are none.
            if (estados.Count > 0)
                return estados.Last();
            else
                return null;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" });
        }
    }
}
