/*
 * Gets tracking events for one courier through ClaseAftership rather than from the courier's own
 * site, and passes them to the base class through CheckEstados. The constructors fill the provider
 * URL, name, icon and colours. Update registers the tracking number once, then reads the
 * checkpoints. selectedExternalWebSite is the state kept between calls: it stays empty until
 * registration succeeds, then holds "Aftership" so later updates skip registration. Any exception
 * clears it, so the next update registers again. The delivered flag comes only from the tag of the
 * last response that was read, and is kept in auxBool.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverAquiline : ClaseDeliverParser
    {
        /// <summary>
        /// Both constructors finish in Initialize, so the URL and display fields are set whichever
        /// base constructor ran. The URL depends on numSeguimiento at that moment, which is why
        /// Update rebuilds it through ChangeDataURL.
        /// </summary>
        public ClaseDeliverAquiline() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverAquiline(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://aquiline-tracking.com/data/TrackPackage" + numSeguimiento;
            nombreProv = "Aquiline";
            pathImage = "ms-appx:///Assets/Icons/aquiline-icon.png";
            providerColorBackground = "#FF2053A2";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://aquiline-tracking.com/data/TrackPackage" + numSeguimiento;
        }

        /// <summary>
        /// error is set to 0 at the start, to -1 when any step throws and to -2 when no network is
        /// reported. isUpdating is cleared on every path, while isUpdated is only reset here and
        /// left to the base class.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    var courierCode = "aquiline";

                    // Registration runs only while no external site is recorded. A 201 code and
                    // the "already exists" message both count as success, so a number registered
                    // earlier is still accepted. Any other reply leaves the field empty, and the
                    // fetch below is skipped for this call.
                    if (string.IsNullOrEmpty(selectedExternalWebSite))
                    {
                        var resultCreatePackageAftership2 = JsonConvert.DeserializeObject<PackageAftershipCreate>(await ClaseAftership.CreateTracking(courierCode, numSeguimiento, "en"));

                        if (resultCreatePackageAftership2 != null)
                            if (resultCreatePackageAftership2.meta.code == 201 ||
                                resultCreatePackageAftership2.meta.message == "Tracking already exists.")
                                selectedExternalWebSite = "Aftership";
                    }

                    if (selectedExternalWebSite == "Aftership")
                    {
                        var resultGetPackageAftership = await ClaseAftership.GetTracking(courierCode, numSeguimiento, "en");
                        if (!string.IsNullOrEmpty(resultGetPackageAftership))
                        {
                            // The raw response is kept so that, if parsing below throws, the catch
                            // block can put the exception in front of the text that caused it.
                            errorString = resultGetPackageAftership;
                            var _estados = new List<ClaseEstado>();
                            var packages = JsonConvert.DeserializeObject<PackageAftership>(resultGetPackageAftership);

                            if (packages != null)
                            {
                                // The comparison ignores case, so "Delivered" or "delivered" both
                                // set the flag that IsEntregado returns.
                                auxBool = packages.data.tracking.tag.ToLower() == "delivered";

                                if (!string.IsNullOrEmpty(packages.data.tracking.expected_delivery))
                                {
                                    var timeAux = DateTimeOffset.Parse(packages.data.tracking.expected_delivery, new CultureInfo("en"));
                                    timeEstimated = timeAux.DateTime;
                                }

                                // Checkpoints are added in response order. Each location is
                                // geocoded through GetCoordinatesFromLugar together with that
                                // checkpoint's date.
                                foreach (var aftershipCheckPoint in packages.data.tracking.checkpoints)
                                {
                                    var date = new DateTime();
                                    date = DateTimeOffset.Parse(aftershipCheckPoint.checkpoint_time, new CultureInfo("en")).DateTime;
                                    var _estado = new ClaseEstado(aftershipCheckPoint.message, date,
                                        await GetCoordinatesFromLugar(date, aftershipCheckPoint.location));
                                    _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                    _estados.Add(_estado);
                                }
                            }

                            // This is reached with an empty list when deserialization yields null,
                            // so CheckEstados decides how an empty result is handled.
                            CheckEstados(_estados, manualUpdate);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Clearing selectedExternalWebSite makes the next Update repeat the
                    // registration step before fetching again.
                    errorString =
                        "ex:" + ex + Environment.NewLine + errorString;
                    selectedExternalWebSite = string.Empty;
                    error = -1;
                }
            else
                error = -2;

            isUpdating = false;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The newest state is taken as the last one stored; an empty list gives null.
            if (estados.Count > 0)
                return estados.Last();

            return null;
        }

        public override bool IsEntregado()
        {
            return auxBool;
        }
    }
}
