/*
 * Gets Parcel2Go tracking through an in-app web dialog rather than a direct HTTP call. Update
 * waits on App.DialogPackageWebSemaphore and shows a DialogPackagesWeb with the tracking page and
 * a JSON endpoint. It completes once the dialog is shown; all parsing happens later in the
 * Dismissed handler, which also releases the semaphore. That handler renames the parcel-number key
 * under "parcels" so fixed DTO classes can read it. It then fills timeEstimated, the delivered
 * flag auxBool used by IsEntregado, and the state list passed to CheckEstados. Because of this
 * split, isUpdating is already false when the results arrive.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using AndroidX.Fragment.App;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverParcel2Go : ClaseDeliverParser
    {
        public ClaseDeliverParcel2Go() : base(false, false, false, false, false, false) { Initialize(); }
        public ClaseDeliverParcel2Go(String nombre, String numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

        void Initialize()
        {
            urlToNavigate = "https://www.parcel2go.com/tracking/" + numSeguimiento;
            nombreProv = "Parcel2Go";
            pathImage = "ms-appx:///Assets/Icons/parcel2go-icon.png";
            providerColorBackground = "#FF0E5FB0";
            providerColorForeground = "#FFFFA025";

            // onlyWeb is set both here and in ChangeDataURL, so it is true after construction and
            // again before every update.
            onlyWeb = true;
        }


        public override void ChangeDataURL()
        {
            onlyWeb = true;
            urlToNavigate = "https://www.parcel2go.com/tracking/" + numSeguimiento;

        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                // This records whether this method still owns the semaphore and must release it on
                // failure. Once Show returns, ownership passes to the Dismissed handler.
                bool semaphoreHeld = false;
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    String responseString = String.Empty;
                    ChangeDataURL();
                    await App.DialogPackageWebSemaphore.WaitAsync();
                    semaphoreHeld = true;

                    // If App.currentActivity is not a FragmentActivity, the cast yields null and
                    // the property access throws. The catch then releases the semaphore.
                    FragmentManager fragmentManager = (App.currentActivity as FragmentActivity).SupportFragmentManager;
                    // The dialog gets the page URL to show and the API URL with an empty postcode
                    // query value.
                    DialogPackagesWeb dialogPackageWeb = new DialogPackagesWeb(nombre, nombreProvFix, urlToNavigate, "https://tracking-edge.serverless.p2g.systems/PARCEL2GO.UK.LIVE/tracking/" + numSeguimiento + "?postcode=");

                    dialogPackageWeb.Dismissed += async (sender, args) =>
                    {
                        // Releasing first lets another waiting update open its dialog while this
                        // reply is still being parsed.
                        App.DialogPackageWebSemaphore.Release();
                        if (args.Result == DialogPackagesWebResult.Done)
                        {
                            // Only a Done result supplies a body. Otherwise responseString stays
                            // empty, nothing is parsed, and CheckEstados is not called.
                            responseString = DecodeFromUnicode(args.StringResponse);
                        }

                        try
                        {
                            if (!String.IsNullOrEmpty(responseString))
                            {
                                errorString = responseString;
                                List<ClaseEstado> _estados = new List<ClaseEstado>();

                                // These steps pull out the first quoted key after "parcels".
                                // Example: "parcels":{"AB12":{... becomes {"AB12":{..., then
                                // AB12":{..., then AB12.
                                String auxString2 = responseString.Substring(responseString.IndexOf("\"parcels\""));
                                auxString2 = auxString2.Substring(auxString2.IndexOf("{") + 1);
                                auxString2 = auxString2.Substring(auxString2.IndexOf("\"") + 1);
                                auxString2 = auxString2.Substring(0, auxString2.IndexOf("\""));
                                // Escaping makes any regex characters in the parcel number match
                                // literally.
                                Regex regexText = new Regex(Regex.Escape(auxString2));
                                // Replaces only the first occurrence after the parcels key, which is
                                // that key; other uses of the same number in the body stay as they are.
                                responseString = regexText.Replace(responseString, "trackingNumber", 1, responseString.IndexOf("\"parcels\""));

                                // Deserialize the JSON string into a package object
                                PackageParcel2Go result = JsonConvert.DeserializeObject<PackageParcel2Go>(responseString);
                                if(result != null)
                                {
                                    if (result.result.order != null)
                                    {
                                        if (!String.IsNullOrEmpty(result.result.order.estimatedDeliveryDate))
                                        {
                                            // The estimated date is read with the English culture.
                                            // The offset is dropped and only its DateTime part is
                                            // kept.
                                            DateTimeOffset dateTimeOffsetAux = DateTimeOffset.Parse(result.result.order.estimatedDeliveryDate, new System.Globalization.CultureInfo("en"));
                                            timeEstimated = dateTimeOffsetAux.DateTime;
                                        }
                                    }

                                    if (result.result.parcels.trackingNumber != null)
                                    {
                                        // auxBool holds the delivered flag from this reply and is
                                        // what IsEntregado returns until the next successful
                                        // parse.
                                        auxBool = result.result.parcels.trackingNumber.delivered;
                                        foreach (Parcel2GoEvents parcel2GoEvents in result.result.parcels.trackingNumber.events)
                                        {
                                            // Fecha
                                            DateTime timeAux2;
                                            timeAux2 = new DateTime();
                                            // Each event timestamp is parsed with the English
                                            // culture, and the offset's clock time is kept as is.
                                            timeAux2 = DateTimeOffset.Parse(parcel2GoEvents.timestamp, new System.Globalization.CultureInfo("en")).DateTime;

                                            // Estado
                                            String estadoAux = parcel2GoEvents.description;


                                            // Create estado
                                            ClaseEstado estado = new ClaseEstado(estadoAux, timeAux2, await GetCoordinatesFromLugar(timeAux2, parcel2GoEvents.detail));
                                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                            _estados.Add(estado);
                                        }
                                    }
                                }
                                // CheckEstados is called whenever a body was received, even if the
                                // JSON had no parcel entry.
                                CheckEstados(_estados, manualUpdate);
                            }
                        }
                        catch (Exception e)
                        {
                            // Exceptions here happen after Update has returned, so error -1 shows
                            // up later than the call that started it.
                            errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
                            error = -1;
                        }
                    };

                    dialogPackageWeb.Show(fragmentManager, "package_web");
                    // From here the semaphore belongs to the Dismissed handler, so this catch must
                    // not release it again.
                    semaphoreHeld = false;
                }
                catch (Exception e) {
                    if (semaphoreHeld)
                    {
                        App.DialogPackageWebSemaphore.Release();
                    }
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
            // This returns the delivered flag from the last parsed reply; it is false until one
            // has been parsed.
            return auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                // This returns the first stored state, or null when there are none.
                return estados.First();
            }
            return null;
        }
    }

    /// <summary>
    /// The nesting mirrors result.order and result.parcels. It only binds after the rename in
    /// Update puts "trackingNumber" where the parcel number was.
    /// </summary>
    public class PackageParcel2Go
    {
        public Parcel2GoResult result { get; set; }
    }

    public class Parcel2GoResult
    {
        public Parcel2GoOrder order { get; set; }
        public Parcel2GoParcels parcels { get; set; }
    }

    public class Parcel2GoOrder
    {
        public string estimatedDeliveryDate { get; set; }
    }

    public class Parcel2GoParcels
    {
        public Parcel2GoTrackingNumber trackingNumber { get; set; }
    }

    public class Parcel2GoTrackingNumber
    {
        public bool delivered { get; set; }
        public List<Parcel2GoEvents> events { get; set; }
    }

    public class Parcel2GoEvents
    {
        public string description { get; set; }
        public string detail { get; set; }
        public string timestamp { get; set; }
    }
}
