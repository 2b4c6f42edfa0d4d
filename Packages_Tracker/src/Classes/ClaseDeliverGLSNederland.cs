/*
 * Tracks a parcel through a web dialog instead of a direct HTTP call: Update opens
 * DialogPackagesWeb with the public tracking page and a details API URL, then returns. The parsing
 * runs later in the dialog's Dismissed handler, which reads the dialog's response, fills in sender
 * and receiver details, sets the delivered flag auxBool and hands the scan list to CheckEstados.
 * App.DialogPackageWebSemaphore lets only one such dialog run at a time, and it must be released
 * once for every wait.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    /// <summary>
    /// Both constructors end in Initialize, which sets onlyWeb and builds the tracking page URL
    /// from the number and the postal code.
    /// </summary>
    [DataContract]
    public class ClaseDeliverGLSNederland : ClaseDeliverParser
    {
        public ClaseDeliverGLSNederland() : base(true, false, false, false,
            false, false)
        {
            Initialize();
        }

        public ClaseDeliverGLSNederland(string nombre, string numSeguimiento, string codPostal) : base(nombre,
            numSeguimiento, codPostal, "codPostal")
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.gls-info.nl/track-and-trace?parcelno=" + numSeguimiento + "&zipcode=" + codPostal;
            nombreProv = "GLS Netherlands";
            pathImage = "ms-appx:///Assets/Icons/gls-icon.png";
            providerColorBackground = "#FF1520AB";
            providerColorForeground = "#FFF8B514";
            onlyWeb = true;
        }

        /// <summary>
        /// Rebuilds the page URL from the current number and postal code and sets onlyWeb again.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.gls-info.nl/track-and-trace?parcelno=" + numSeguimiento + "&zipcode=" + codPostal;
            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network the update ends with error -2 and no dialog is shown.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                error = -2;
                isUpdating = false;
                return;
            }

            // This flag is true only between acquiring the semaphore and showing the dialog. In
            // that window the catch must release the semaphore; after it, the Dismissed handler
            // owns the release.
            bool semaphoreHeld = false;
            try
            {
                error = 0;
                isUpdating = true;
                isUpdated = false;
                string responseString = String.Empty;

                ChangeDataURL();

                // Waits until no other web dialog holds the semaphore.
                await App.DialogPackageWebSemaphore.WaitAsync();
                semaphoreHeld = true;
                // If the current activity is not a FragmentActivity the cast throws, and the catch
                // releases the semaphore.
                var manager = ((AndroidX.Fragment.App.FragmentActivity)App.currentActivity).SupportFragmentManager;

                Packages_Tracker.DialogPackagesWeb dialog = new Packages_Tracker.DialogPackagesWeb(nombre, nombreProvFix, urlToNavigate,
                    "https://apm.gls.nl/api/tracktrace/v1/" + numSeguimiento + "/postalcode/" + codPostal + "/details");
                // The handler runs after Update has returned, so the try and catch in Update do
                // not cover anything inside it.
                dialog.Dismissed += async delegate (object sender, Packages_Tracker.DialogPackagesWebEventArgs args)
                {
                    // The semaphore is released first, on every dismissal whatever the result, so
                    // the next waiting update can proceed.
                    App.DialogPackageWebSemaphore.Release(false);

                    // A dialog that did not end as Done leaves error and the states unchanged.
                    if (args.Result != Packages_Tracker.DialogPackagesWebResult.Done)
                        return;

                    responseString = dialog.stringResponse;

                    if (String.IsNullOrEmpty(responseString))
                    {
                        error = -1;
                        return;
                    }

                    List<ClaseEstado> _estados = new List<ClaseEstado>();
                    auxBool = false;

                    PackageGLSNederland packageGLSNederland = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageGLSNederland>(responseString);

                    if (packageGLSNederland == null)
                    {
                        error = -1;
                        return;
                    }

                    // Sender and receiver are optional, and failures while building them are
                    // ignored. Missing parts arrive as null and are passed to
                    // AddNewStringToLocation together with the separators to place around them.
                    try
                    {
                        this.sender = packageGLSNederland.addressInfo?.from?.name ?? string.Empty;
                        senderAddress = packageGLSNederland.addressInfo?.from?.street ?? string.Empty;
                        senderAddress = AddNewStringToLocation(senderAddress, packageGLSNederland.addressInfo?.from?.houseNo, ", ");
                        senderAddress = AddNewStringToLocation(senderAddress, packageGLSNederland.addressInfo?.from?.zipcode, "(", ")");
                        senderAddress = AddNewStringToLocation(senderAddress, packageGLSNederland.addressInfo?.from?.city, ", ");

                        receiver = packageGLSNederland.addressInfo?.to?.name ?? string.Empty;
                        receiverAddress = packageGLSNederland.addressInfo?.to?.street ?? "";
                        receiverAddress = AddNewStringToLocation(receiverAddress, packageGLSNederland.addressInfo?.to?.houseNo, ", ");
                        receiverAddress = AddNewStringToLocation(receiverAddress, packageGLSNederland.addressInfo?.to?.zipcode, " (", ")");
                        receiverAddress = AddNewStringToLocation(receiverAddress, packageGLSNederland.addressInfo?.to?.city, ", ");
                    }
                    catch { }

                    // A missing deliveryScanInfo counts as not delivered.
                    auxBool = packageGLSNederland.deliveryScanInfo?.isDelivered ?? false;

                    // Without scans there is nothing to list, so error is set to -1 and
                    // CheckEstados is skipped.
                    if (packageGLSNederland.scans == null)
                    {
                        error = -1;
                        return;
                    }

                    // Each scan's time is parsed with Dutch culture, and its place is the depot
                    // name plus the country name.
                    foreach (var scans in packageGLSNederland.scans)
                    {
                        DateTime fecha = new DateTime();
                        string lugar = scans.depotName;
                        lugar = AddNewStringToLocation(lugar, scans.countryName, ", ");
                        fecha = DateTimeOffset.Parse(scans.dateTime, new System.Globalization.CultureInfo("nl")).DateTime;

                        ClaseEstado claseEstado = new ClaseEstado(scans.eventReasonDescr, fecha, await GetCoordinatesFromLugar(
                           fecha, lugar));
                        claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(claseEstado);
                    }

                    CheckEstados(_estados, manualUpdate);
                };

                // Show returns before the user acts, so Update finishes and clears isUpdating
                // before the handler has run.
                dialog.Show(manager, "DialogPackagesWeb");
                semaphoreHeld = false;
            }
            catch (Exception ex)
            {
                if (semaphoreHeld)
                {
                    App.DialogPackageWebSemaphore.Release(false);
                }
                errorString = "ex: " + ex.ToString() + Environment.NewLine + errorString;
                error = -1;
            }

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return auxBool;
        }

        /// <summary>
        /// The current state is the last scan stored.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            return estados?.LastOrDefault();
        }
    }

    /// <summary>
    /// JSON shape of the details response, mapped by Newtonsoft from matching key names.
    /// </summary>
    public class PackageGLSNederland
    {
        public GLSNederlandAddressInfo addressInfo { get; set; }
        public List<GLSNederlandScans> scans { get; set; }
        public GLSNederlandDeliveryStatus deliveryStatus { get; set; }
        public GLSNederlandDeliveryScanInfo deliveryScanInfo { get; set; }
    }

    public class GLSNederlandAddressInfo
    {
        public GLSNederlandSendReceiv from { get; set; }
        public GLSNederlandSendReceiv to { get; set; }
    }

    public class GLSNederlandSendReceiv
    {
        public string name { get; set; }
        public string street { get; set; }
        public string houseNo { get; set; }
        public string zipcode { get; set; }
        public string city { get; set; }
    }

    public class GLSNederlandScans
    {
        public string dateTime { get; set; }
        public string eventReasonDescr { get; set; }
        public string depotName { get; set; }
        public string countryName { get; set; }
    }

    public class GLSNederlandDeliveryStatus
    {
        public string status { get; set; }
    }

    public class GLSNederlandDeliveryScanInfo
    {
        public bool isDelivered { get; set; }
    }
}
