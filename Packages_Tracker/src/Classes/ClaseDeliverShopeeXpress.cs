/*
 * Tracks a Shopee Xpress Philippines parcel through an in-app web dialog rather than a direct HTTP
 * request. Update puts the tracking number on the clipboard and opens DialogPackagesWeb on the
 * tracking page, passing the JSON search URL whose response the dialog returns.
 * App.DialogPackageWebSemaphore lets only one such dialog run at a time, and the Dismissed handler
 * releases it. Parsing happens in that handler after the dialog closes, so Update returns as soon
 * as the dialog is shown. The JSON maps onto the PackageShopeeXpress classes, and delivery comes
 * from current_status rather than from the state texts.
 */
using Android.Content;
using Android.Net;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using AndroidX.Fragment.App;
using Java.Lang;
using Java.Nio;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Org.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverShopeeXpress : ClaseDeliverParser
    {
        public ClaseDeliverShopeeXpress() : base(false, false, false, false, false, false)
        {
            this.Initialize();
        }

        public ClaseDeliverShopeeXpress(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            this.Initialize();
        }

        private void Initialize()
        {
            this.urlToNavigate = "https://spx.ph/detail/" + this.numSeguimiento;
            this.nombreProv = "Shopee Xpress Philippines";
            this.pathImage = "ms-appx:///Assets/Icons/shopeexpress-icon.png";
            this.providerColorBackground = "#FFF57C2D";
            this.providerColorForeground = "#FFFFFFFF";
            // onlyWeb is set both here and in ChangeDataURL, so Update restores it whenever it
            // refreshes the URL.
            this.onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://spx.ph/detail/" + this.numSeguimiento;
            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
                this.isUpdating = false;
                return;
            }
            // Records whether this method still owns the semaphore, so the catch releases it only
            // while the Dismissed handler has not yet taken over that duty.
            bool semaphoreHeld = false;
            try
            {
                this.error = 0;
                this.isUpdating = true;
                this.isUpdated = false;

                this.ChangeDataURL();


                string responseString = string.Empty;
                // Waits until no other web dialog is open; the slot stays taken until this dialog
                // is dismissed.
                await (App.DialogPackageWebSemaphore.WaitAsync());
                semaphoreHeld = true;
                await Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.SetTextAsync(this.numSeguimiento);
                // App.currentActivity must be a FragmentActivity; any other type makes the cast
                // throw, and the catch then releases the semaphore.
                FragmentManager fragmentManager = ((FragmentActivity)App.currentActivity).SupportFragmentManager;
                // The dialog gets the page to display and the API URL whose response it hands back
                // in StringResponse.
                DialogPackagesWeb dialogPackagesWeb = new DialogPackagesWeb(this.nombre, this.nombreProvFix, this.urlToNavigate, "https://spx.ph/api/v2/fleet_order/tracking/search?sls_tracking_number="+ this.numSeguimiento);
                // Runs after Update has returned; it releases the semaphore before any parsing, so
                // a parse failure cannot keep later dialogs waiting, and results other than Done
                // leave estados untouched.
                dialogPackagesWeb.Dismissed += async (sender, args) => { App.DialogPackageWebSemaphore.Release(false);
                    if (args.Result == DialogPackagesWebResult.Done)
                    {
                        responseString = DecodeFromUnicode(args.StringResponse);
                        // This inner catch is needed because the outer try has already finished
                        // when the handler runs; errors here set error -1 in the same way.
                        try
                        {
                            if (!string.IsNullOrEmpty(responseString))
                            {
                                this.errorString = responseString;

                                List<ClaseEstado> _estados = new List<ClaseEstado>();
                                PackageShopeeXpress package = JsonConvert.DeserializeObject<PackageShopeeXpress>(responseString);
                                if (package != null)
                                {
                                    // Delivery comes from the overall status, compared
                                    // case-insensitively, and IsEntregado returns it later.
                                    auxBool = package.data.current_status.ToLower() == "delivered";
                                    foreach (ShopeeXpressTrackingList t in package.data.tracking_list)
                                    {
                                        DateTime datetime_ = new DateTime();
                                        // Empty bracket pairs are removed first, so they are not
                                        // taken for an address.
                                        string message = t.message.Replace("[]", "").Trim();
                                        string addressString = "";
                                        datetime_ = Converters.GetDateTimeFromTimeStamp(t.timestamp, false);
                                        ClaseEstado _estado;
                                        // A bracketed part is cut out as the place name: "Arrived
                                        // at sort centre [Pasig Hub]" gives the message "Arrived
                                        // at sort centre" and the address "Pasig Hub". A missing
                                        // "]" leaves an empty address, Replace with an empty
                                        // string then throws, and the empty catch keeps the
                                        // message whole.
                                        if (message.Contains('['))
                                        {
                                            try
                                            {
                                                addressString = message.Substring(message.IndexOf("["));
                                                addressString = addressString.Substring(0, addressString.IndexOf("]")+1);
                                                message = message.Replace(addressString, "").Trim();
                                                addressString = addressString.Replace("[", "").Replace("]", "").Trim();
                                            }
                                            catch
                                            {

                                            }
                                        }
                                        // Every entry is geocoded, including entries with an empty
                                        // address.
                                        ClaseLocation location = await GetCoordinatesFromLugar(datetime_, addressString);
                                        _estado = new ClaseEstado(message, datetime_, location);
                                        _estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                                        _estados.Add(_estado);
                                    }
                                }
                                CheckEstados(_estados, manualUpdate);
                            }
                        }
                        catch (System.Exception e)
                        {
                            this.errorString = "ex:" + e.ToString() + Environment.NewLine + this.errorString;
                            this.error = -1;
                        }
                    }
                };
                dialogPackagesWeb.Show(fragmentManager, "package_web");
                // From here on the Dismissed handler owns the release, so a later exception must
                // not release it again.
                semaphoreHeld = false;
            }
            catch (System.Exception e)
            {
                if (semaphoreHeld)
                    App.DialogPackageWebSemaphore.Release(false);
                this.errorString = "ex:" + e.ToString() + Environment.NewLine + this.errorString;
                this.error = -1;
            }
            // Cleared once the dialog is shown, before the user has finished; the parsed states
            // arrive later through the handler.
            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first stored state, whereas the SIA Cargo, Shree Maruti and Shree
            // Tirupati parsers return the last.
            if (this.estados.Count <= 0)
                return null;
            else
                return this.estados.First();
        }
    }

    /// <summary>
    /// Root of the JSON returned by the search URL; Update reads only its data object.
    /// </summary>
    public class PackageShopeeXpress
    {
        public ShopeeXpressData data { get; set; }
    }

    public class ShopeeXpressData
    {
        /// <summary>
        /// Compared with "delivered", ignoring case, to set the value IsEntregado returns.
        /// </summary>
        public string current_status { get; set; }
        public List<ShopeeXpressTrackingList> tracking_list { get; set; }
    }
    public class ShopeeXpressTrackingList
    {
        public string status { get; set; }
        /// <summary>
        /// Turned into a DateTime by Converters.GetDateTimeFromTimeStamp with its second argument
        /// false.
        /// </summary>
        public long timestamp { get; set; }
        /// <summary>
        /// May contain a bracketed place name, which Update splits off as the address.
        /// </summary>
        public string message { get; set; }
    }
}
