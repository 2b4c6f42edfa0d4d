/*
 * Fetches this courier's tracking events through the ClaseAftership helper rather than the
 * carrier's own site, in two steps linked by the selectedExternalWebSite field. While no site is
 * chosen, Update first registers the tracking number. A 201 code or the "already exists" message
 * marks the package as "Aftership". Only after that does Update download the tracking, record the
 * delivered tag and the expected delivery date, and turn each checkpoint into a ClaseEstado for
 * CheckEstados. Exceptions end as error -1 and no network gives error -2.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using System.Collections.Generic;
using Android.Views.Accessibility;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Linq;
using static Classes.Globales;
using Packages_Tracker;
using System.Globalization;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverUBI : ClaseDeliverParser
    {
        public ClaseDeliverUBI() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverUBI(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // This is a fixed page with no tracking number in it, so ChangeDataURL sets the same
            // value again.
            urlToNavigate = "http://www.ubismartparcel.com/en";
            nombreProv = "UBI";
            pathImage = "ms-appx:///Assets/Icons/ubi-icon.png";
            providerColorBackground = "#FF093D88";
            providerColorForeground = "#FFFBC96C";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.ubismartparcel.com/en";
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

                    // The same courier identifier is sent to both the create call and the get
                    // call.
                    var courierCode = "ubi-logistics";

                    // Registration is tried only while no site is chosen; once the field is set,
                    // later updates go straight to the fetch. If registration gives neither
                    // accepted answer, the field stays empty, nothing is fetched, and error stays
                    // 0.
                    if (string.IsNullOrEmpty(selectedExternalWebSite))
                    {
                        var result = await Classes.ClaseAftership.CreateTracking(courierCode, numSeguimiento, "en");
                        var results = JsonConvert.DeserializeObject<PackageAftershipCreate>(result);
                        if (results != null)
                        {
                            if (results.meta.code == 201 || results.meta.message == "Tracking already exists.")
                            {
                                selectedExternalWebSite = "Aftership";
                            }
                        }
                    }

                    if (selectedExternalWebSite == "Aftership")
                    {
                        var result = await ClaseAftership.GetTracking(courierCode, numSeguimiento, "en");
                        if (!string.IsNullOrEmpty(result))
                        {
                            errorString = result;
                            List<ClaseEstado> _estados = new List<ClaseEstado>();

                            var results = JsonConvert.DeserializeObject<PackageAftership>(result);

                            if (results != null)
                            {
                                // auxBool records whether the lower-cased tag equals "delivered".
                                // IsEntregado in this class checks the states through IsDelivered
                                // instead.
                                auxBool = results.data.tracking.tag.ToLower() == "delivered";

                                // Expected delivery is optional. When present it is parsed with
                                // English culture and its offset is dropped; otherwise
                                // timeEstimated keeps its previous value.
                                if (!string.IsNullOrEmpty(results.data.tracking.expected_delivery))
                                {
                                    var dateOffset = DateTimeOffset.Parse(results.data.tracking.expected_delivery, new CultureInfo("en"));
                                    timeEstimated = dateOffset.DateTime;
                                }

                                // Each checkpoint's message becomes the state text and its
                                // location is geocoded. A missing data, tracking or checkpoints
                                // member throws here and ends the update in the catch.
                                foreach (var item in results.data.tracking.checkpoints)
                                {

                                    DateTime fecha = new DateTime();
                                    fecha = DateTimeOffset.Parse(item.checkpoint_time, new CultureInfo("en")).DateTime;
                                    var nuevoEstado = new ClaseEstado(item.message, fecha, await GetCoordinatesFromLugar(fecha, item.location));
                                    nuevoEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                    _estados.Add(nuevoEstado);
                                }
                            }

                            // This is also called when deserialisation returned null, in which
                            // case it receives an empty list.
                            CheckEstados(_estados, manualUpdate);
                        }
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
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;

            // The first element of estados is treated as the current state.
            return estados.First();
        }


    }
}
