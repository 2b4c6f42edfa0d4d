/*
 * Tracks Ninja Van Philippines parcels through the Aftership service; the carrier's own page
 * serves only as the browse link. Update registers the tracking number with Aftership once and
 * records that in selectedExternalWebSite. It then fetches the tracking, turns each checkpoint
 * into a ClaseEstado with coordinates and provider styling, and hands the list to CheckEstados.
 * The error field ends at 0 after a normal run, -1 after any exception and -2 when the network is
 * unavailable. Delivery is judged from the stored states with the keyword "delivered".
 */
namespace Classes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using System.Linq;
    using System.Runtime.Serialization;

    #region Packages_Tracker

    [DataContract]
    public class ClaseDeliverNinjaVanPH : ClaseDeliverParser
    {
        #region Initialization

        public ClaseDeliverNinjaVanPH() : base(false, false, false, false, false, false)
        {
            this.Initialize();
        }

        public ClaseDeliverNinjaVanPH(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            this.Initialize();
        }

        /// <summary>
        /// Sets the browse link and the provider's display name, icon and colours; both
        /// constructors call it, so a tracking number passed to the second constructor is already
        /// in the link.
        /// </summary>
        private void Initialize()
        {
            this.urlToNavigate = "https://www.ninjavan.co/en-ph/tracking?id=" + this.numSeguimiento;
            this.nombreProv = "Ninja Van (Philippines)";
            this.pathImage = "ms-appx:///Assets/Icons/ninjavan-icon.png";
            this.providerColorBackground = "#FFC42032";
            this.providerColorForeground = "#FF000000";
        }

        /// <summary>
        /// Rebuilds the link from the current numSeguimiento; Update calls it first, so the link
        /// follows a tracking number changed after construction.
        /// </summary>
        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://www.ninjavan.co/en-ph/tracking?id=" + this.numSeguimiento;
        }
        #endregion Initialization

        #region Update
        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Reset at the start so a failure code from an earlier run does not remain
                    // after this one completes.
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;

                    this.ChangeDataURL();

                    string courierCode = "ninjavan";

                    // Creation is tried only while no external site is recorded. A 201 code or the
                    // "Tracking already exists." message stores "Aftership", and later updates
                    // skip straight to GetTracking. Any other reply leaves the field empty, so no
                    // fetch happens on this run.
                    if (string.IsNullOrEmpty(this.selectedExternalWebSite))
                    {
                        var packageAS = JsonConvert.DeserializeObject<PackageAftershipCreate>(await ClaseAftership.CreateTracking(courierCode, this.numSeguimiento, "en"));
                        if (packageAS != null)
                        {
                            if (packageAS.meta.code == 201 || packageAS.meta.message == "Tracking already exists.")
                            {
                                this.selectedExternalWebSite = "Aftership";
                            }

                        }
                    }

                    if (this.selectedExternalWebSite == "Aftership")
                    {
                        String consulta = await ClaseAftership.GetTracking(courierCode, this.numSeguimiento, "en");

                        if (!String.IsNullOrEmpty(consulta))
                        {
                            // The raw JSON is kept; the catch block prepends exception text to it,
                            // so an error report carries the response that was being parsed.
                            this.errorString = consulta;
                            List<ClaseEstado> _estados = new List<ClaseEstado>();

                            var package = JsonConvert.DeserializeObject<PackageAftership>(consulta);
                            if (package != null)
                            {

                                // Lower-casing first means a tag of "Delivered" also sets auxBool.
                                this.auxBool = package.data.tracking.tag.ToLower() == "delivered";
                                if (!String.IsNullOrEmpty(package.data.tracking.expected_delivery))
                                {
                                    // Taking DateTime from the offset keeps the clock time written
                                    // in the string and drops the zone: a value ending
                                    // 10:00:00+08:00 becomes 10:00 with no zone attached.
                                    DateTimeOffset offset = DateTimeOffset.Parse(package.data.tracking.expected_delivery, new CultureInfo("en"));
                                    this.timeEstimated = offset.DateTime;
                                }

                                // Checkpoints are handled one by one, each awaiting its coordinate
                                // lookup, so the list keeps the order Aftership returned them in.
                                foreach (var item in package.data.tracking.checkpoints)
                                {
                                    DateTime date = new DateTime();
                                    date = DateTimeOffset.Parse(item.checkpoint_time, new CultureInfo("en")).DateTime;

                                    var _estado = item.message;
                                    var _fecha = date;
                                    ClaseEstado _claseEstado = new ClaseEstado(_estado, _fecha, await GetCoordinatesFromLugar(date, item.location));
                                    _claseEstado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                                    _estados.Add(_claseEstado);
                                }
                            }

                            // Called for any non-empty response, including one that deserialized
                            // to null, which passes an empty list.
                            this.CheckEstados(_estados, manualUpdate);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
            {
                this.error = -2;
            }
            // Placed after both branches, so the flag drops after success, after an exception and
            // when offline.
            this.isUpdating = false;
        }

        #endregion Update

        /// <summary>
        /// Passes the single keyword "delivered" to IsDelivered; the auxBool set in Update is not
        /// consulted here.
        /// </summary>
        public override bool IsEntregado()
        {
            List<string> _claves = new List<string> { "delivered" };
            return this.IsDelivered(_claves);
        }

        /// <summary>
        /// Returns null when no states are stored, otherwise the first element of estados.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if(this.estados.Count <= 0)
            {
                return null;
            }

            return this.estados.First();
        }

        /// <summary>
        /// The new modifier hides a parameterless base member rather than overriding it, so this
        /// body runs only when called through this type; it forwards false to the base overload.
        /// </summary>
        public new List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(false);
        }
    }
    #endregion Packages_Tracker
}
