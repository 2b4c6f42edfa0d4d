/*
 * Fetches shipment history through the in-app web dialog and reads both states and addresses from
 * the reply. Update holds DialogPackageWebSemaphore from just before the DialogPackagesWeb is
 * created until its Dismissed handler runs. That handler decodes the captured text and binds it to
 * a list of PackageSFExpressInternational. From the first element it fills auxBool, timeEstimated,
 * both addresses and the states handed to CheckEstados. IsEntregado and GetClaseEstadoActual read
 * what that handler last stored.
 */
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSFExpressInternational : ClaseDeliverParser
    {
        public ClaseDeliverSFExpressInternational() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSFExpressInternational(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.sf-international.com/us/en/dynamic_function/waybill/#search/bill-number/" + numSeguimiento;
            nombreProv = "SF Express International";
            pathImage = "ms-appx:///Assets/Icons/sfexpress-icon.png";
            providerColorBackground = "#FF000000";
            providerColorForeground = "#FFCB2A2F";
            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.sf-international.com/us/en/dynamic_function/waybill/#search/bill-number/" + numSeguimiento;
        }

        /// <summary>
        /// Returns once the dialog is shown. Parsing, CheckEstados and any error -1 from them
        /// happen later in the Dismissed handler, while -2 marks a missing network.
        /// </summary>
        public async override Task Update(bool manualUpdate = false)
        {   
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                bool semaphoreHeld = false;
                try
                {
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    string responseString = string.Empty;
                    ChangeDataURL();

                    await App.DialogPackageWebSemaphore.WaitAsync();
                    semaphoreHeld = true;
                    FragmentManager fm = ((FragmentActivity)App.currentActivity).SupportFragmentManager;
                    // The dialog gets two addresses: urlToNavigate, rebuilt from numSeguimiento by
                    // ChangeDataURL, and a data-service address that also ends in the tracking
                    // number.
                    DialogPackagesWeb dialog = new DialogPackagesWeb(this.nombre, this.nombreProvFix, this.urlToNavigate, "https://www.sf-international.com/sf-service-owf-web/service/bills/" + this.numSeguimiento);
                    dialog.Dismissed += delegate (object sender, DialogPackagesWebEventArgs args)
                    {
                        // The semaphore is released before parsing so that a parse error cannot
                        // keep it held.
                        App.DialogPackageWebSemaphore.Release(false);
                        if (args.Result == DialogPackagesWebResult.Done)
                        {
                            // Results other than Done leave responseString empty, so nothing below
                            // runs and no states are handed over.
                            responseString = DecodeFromUnicode(args.StringResponse);
                        }

                        try
                        {
                            if (!string.IsNullOrEmpty(responseString))
                            {
                                this.errorString = responseString;

                                List<ClaseEstado> _estados = new List<ClaseEstado>();
                                // Here the reply is a JSON array rather than a single object. A
                                // null or empty array goes straight to CheckEstados with an empty
                                // state list.
                                var package = JsonConvert.DeserializeObject<List<PackageSFExpressInternational>>(responseString);
                                if (package != null && package.Count > 0)
                                {
                                    var pack = package.First();
                                    // Only the first element is read; auxBool takes its delivered
                                    // flag for IsEntregado.
                                    this.auxBool = pack.delivered;
                                    // expectedDeliveryTime wins over pisDeliveryTm.promiseTime;
                                    // when both are empty, the earlier timeEstimated is kept.
                                    if (!string.IsNullOrEmpty(pack.expectedDeliveryTime))
                                    {
                                        var date = DateTimeOffset.Parse(pack.expectedDeliveryTime, new CultureInfo("en"));
                                        this.timeEstimated = date.DateTime;
                                    }   
                                    else if (pack.pisDeliveryTm != null && !string.IsNullOrEmpty(pack.pisDeliveryTm.promiseTime))
                                    {
                                        var date = DateTimeOffset.Parse(pack.pisDeliveryTm.promiseTime, new CultureInfo("en"));
                                        this.timeEstimated = date.DateTime;
                                    }

                                    // origin and destination are copied as given and overwrite any
                                    // earlier addresses, even when they are null.
                                    this.senderAddress = pack.origin;
                                    this.receiverAddress = pack.destination;

                                    // A null routes list throws here. The handler's catch records
                                    // it with error -1, and CheckEstados is not reached.
                                    foreach (var routesDetail in pack.routes)
                                    {
                                        var formatDate = new DateTime();
                                        formatDate = DateTimeOffset.Parse(routesDetail.scanDateTime, new CultureInfo("en")).DateTime;
                                        var estado = new ClaseEstado(routesDetail.remark, formatDate);
                                        estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                                        _estados.Add(estado);
                                    }
                                }

                                CheckEstados(_estados, manualUpdate);
                            }
                        }
                        catch (Exception ex)
                        {
                            this.errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                            this.error = -1;
                        }
                    };
                    dialog.Show(fm, "package_web");
                    // From here the Dismissed handler owns the release, so the outer catch must
                    // not release again.
                    semaphoreHeld = false;
                }
                catch (Exception ex)
                {
                    if (semaphoreHeld)
                    {
                        // This runs only if the semaphore was taken but the dialog was not shown,
                        // for example when currentActivity is not a FragmentActivity and the cast
                        // throws.
                        App.DialogPackageWebSemaphore.Release(false);
                    }
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    this.error = -1;
                }
            }
            else
            {
                this.error = -2;
            }

            // isUpdating is cleared right after the dialog is shown, not when the handler
            // finishes.
            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return this.auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
            {
                return null;
            }
            // Returns the last stored state, or null for an empty list.
            return estados.Last();
        }
    }

    public class PackageSFExpressInternational
    {
        public List<SFExpressRoutesDetail> routes { get; set; }
        public SFEXpressPisDeliveryTm pisDeliveryTm { get; set; }
        public string origin { get; set; }
        public string destination { get; set; }
        public bool delivered { get; set; }
        public string expectedDeliveryTime { get; set; }
    }
}
