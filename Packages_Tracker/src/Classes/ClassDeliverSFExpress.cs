/*
 * Reads a shipment's history through an in-app web dialog rather than a direct HTTP call. Update
 * takes the app-wide DialogPackageWebSemaphore, shows a DialogPackagesWeb with the tracking page
 * and a data-service address, and then returns. Parsing happens later in the Dismissed handler.
 * That handler releases the semaphore, decodes the captured text and deserializes it into
 * PackageSFExpress. It then passes the states to CheckEstados. The first route group also sets
 * auxBool, which IsEntregado returns, and timeEstimated.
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
    public class ClaseDeliverSFExpress : ClaseDeliverParser
    {
        public ClaseDeliverSFExpress() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSFExpress(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.sf-express.com/cn/en/dynamic_function/waybill/#search/bill-number/" + numSeguimiento;
            nombreProv = "SF Express";
            pathImage = "ms-appx:///Assets/Icons/sfexpress-icon.png";
            providerColorBackground = "#FF000000";
            providerColorForeground = "#FFCB2A2F";
            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.sf-express.com/cn/en/dynamic_function/waybill/#search/bill-number/" + numSeguimiento;
        }

        /// <summary>
        /// error is 0 while running and -2 without network. It becomes -1 on an exception either
        /// before the dialog opens or inside its handler.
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

                    // The wait holds this update until the shared semaphore can be taken, so web
                    // dialogs are serialised with any other code that waits on it.
                    await App.DialogPackageWebSemaphore.WaitAsync();
                    // semaphoreHeld records that this method, not the dialog, still owns the
                    // release, so the outer catch knows whether to release it.
                    semaphoreHeld = true;
                    FragmentManager fm = ((FragmentActivity)App.currentActivity).SupportFragmentManager;
                    DialogPackagesWeb dialog = new DialogPackagesWeb(this.nombre, this.nombreProvFix, this.urlToNavigate, "https://www.sf-express.com/sf-service-core-web/service/waybillRoute/" + this.numSeguimiento);
                    dialog.Dismissed += delegate (object sender, DialogPackagesWebEventArgs args)
                    {
                        // The release comes before parsing, so the semaphore is freed even if
                        // parsing below throws.
                        App.DialogPackageWebSemaphore.Release(false);
                        if (args.Result == DialogPackagesWebResult.Done)
                        {
                            // Any result other than Done leaves responseString empty. The check
                            // below then skips both parsing and CheckEstados.
                            responseString = DecodeFromUnicode(args.StringResponse);
                        }

                        // This handler runs after Update has returned, so its exceptions need
                        // their own catch; they set error to -1 without reaching the outer one.
                        try
                        {
                            if (!string.IsNullOrEmpty(responseString))
                            {
                                this.errorString = responseString;

                                List<ClaseEstado> _estados = new List<ClaseEstado>();
                                var package = JsonConvert.DeserializeObject<PackageSFExpress>(responseString);
                                if (package != null)
                                {
                                    // A missing result or routes member throws here and is
                                    // recorded by the catch below. An empty routes list hands an
                                    // empty state list to CheckEstados.
                                    if (package.result.routes.Count > 0)
                                    {
                                        var routes = package.result.routes.First();
                                        this.auxBool = routes.delivered;
                                        // The estimated delivery prefers expectedDeliveryTime and
                                        // falls back to pisDeliveryTm.promiseTime, both parsed
                                        // with English culture rules. If both are empty,
                                        // timeEstimated keeps its earlier value.
                                        if (!string.IsNullOrEmpty(routes.expectedDeliveryTime))
                                        {
                                            var date = DateTimeOffset.Parse(routes.expectedDeliveryTime, new CultureInfo("en"));
                                            this.timeEstimated = date.DateTime;
                                        }
                                        else if (routes.pisDeliveryTm != null && !string.IsNullOrEmpty(routes.pisDeliveryTm.promiseTime))
                                        {
                                            var date = DateTimeOffset.Parse(routes.pisDeliveryTm.promiseTime, new CultureInfo("en"));
                                            this.timeEstimated = date.DateTime;
                                        }

                                        // Only the first route group's entries become states, each
                                        // built from its remark and scan time, with no coordinates
                                        // passed.
                                        foreach (var routesDetail in routes.routes)
                                        {
                                            var formatDate = new DateTime();
                                            formatDate = DateTimeOffset.Parse(routesDetail.scanDateTime, new CultureInfo("en")).DateTime;
                                            var estado = new ClaseEstado(routesDetail.remark, formatDate);
                                            estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                                            _estados.Add(estado);
                                        }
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
                    // Once Show returns, releasing is the Dismissed handler's job, so the flag is
                    // cleared to keep the outer catch from releasing a second time.
                    semaphoreHeld = false;
                }
                catch (Exception ex)
                {
                    if (semaphoreHeld)
                    {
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

            // This runs as soon as the dialog is shown, before the handler has parsed anything, so
            // isUpdating is false while the dialog may still be open.
            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Returns the delivered flag copied from the first route group of the last parsed
            // reply.
            return this.auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
            {
                return null;
            }
            // Returns the last stored state, or null when none are stored.
            return estados.Last();
        }
    }

    public class PackageSFExpress
    {
        public SFExpressResult result { get; set; }
    }

    public class SFExpressResult
    {
        public List<SFExpressRoutes> routes { get; set; }
    }

    public class SFExpressRoutes
    {
        public List<SFExpressRoutesDetail> routes { get; set; }
        public SFEXpressPisDeliveryTm pisDeliveryTm { get; set; }
        public bool delivered { get; set; }
        public string expectedDeliveryTime { get; set; }
    }

    public class SFExpressRoutesDetail
    {
        public string scanDateTime { get; set; }
        public string remark { get; set; }
    }

    public class SFEXpressPisDeliveryTm
    {
        public string promiseTime { get; set; }
    }
}
