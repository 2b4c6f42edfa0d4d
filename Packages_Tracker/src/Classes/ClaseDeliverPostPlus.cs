/*
 * Tracks a parcel through a web page shown in a dialog instead of an HTTP request. Update copies
 * the tracking number to the clipboard, opens a DialogPackagesWeb on the tracking page, and
 * returns once the dialog is shown. The app-wide DialogPackageWebSemaphore lets only one such
 * dialog be open at a time. When the dialog ends with Done, its HTML is scraped row by row into
 * ClaseEstado items, which are passed to CheckEstados.
 */
using AndroidX.Fragment.App;
using Google.Android.Material.Dialog;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverPostPlus : ClaseDeliverParser
    {
        public ClaseDeliverPostPlus() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverPostPlus(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Both constructors call this, so the provider fields are set however the object is
        /// created; ChangeDataURL sets urlToNavigate and onlyWeb to the same values again.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://www.post-plus.net/#tracking";
            nombreProv = "Post+";
            pathImage = "ms-appx:///Assets/Icons/postplus-icon.png";
            providerColorBackground = "#FF0A2B54";
            providerColorForeground = "#FFFFFFFF";
            onlyWeb = true;
        }

        /// <summary>
        /// Update calls this before opening the dialog, so any other value left in urlToNavigate is
        /// reset to the tracking page.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.post-plus.net/#tracking";
            onlyWeb = true;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();
            // Without a network, Update only sets error to -2 and clears isUpdating; no dialog
            // opens.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                // Records whether this method still owns the semaphore, so the catch releases it
                // only when the dialog never took it over.
                bool semaphoreHeld = false;
                try
                {
                    isUpdating = true;
                    error = 0;
                    isUpdated = false;
                    string responseString = String.Empty;

                    ChangeDataURL();

                    // Only one web dialog can be open at a time. The semaphore is released in
                    // Dismissed, or in the catch below if the dialog was never shown.
                    await App.DialogPackageWebSemaphore.WaitAsync();
                    semaphoreHeld = true;
                    await Clipboard.SetTextAsync(numSeguimiento);
                    // If the current activity is not a FragmentActivity, this cast throws; the
                    // outer catch then releases the semaphore and sets error to -1.
                    FragmentManager manager = ((FragmentActivity)App.currentActivity).SupportFragmentManager;
                    DialogPackagesWeb dialogPackagesWeb = new DialogPackagesWeb(nombre, nombreProvFix, urlToNavigate, "https://ams.post-plus.qstep.eu/tracking/"+ numSeguimiento);

                    dialogPackagesWeb.Dismissed += async (sender, args) =>
                    {
                        // The semaphore is released first so a later dialog can open even if
                        // parsing throws. Any result other than Done leaves the states untouched.
                        App.DialogPackageWebSemaphore.Release();

                        if (args.Result == DialogPackagesWebResult.Done)
                        {
                            responseString = DecodeFromUnicode(args.StringResponse);

                            try
                            {
                                if (!String.IsNullOrEmpty(responseString))
                                {
                                    // The raw page is kept so that an exception message can be
                                    // prepended to it.
                                    errorString = responseString;
                                    List<ClaseEstado> _estados = new List<ClaseEstado>();
                                    // Skips to just past the first pure-table marker; if the
                                    // marker is absent, IndexOf gives -1 and the whole response is
                                    // scanned.
                                    string stringConsulta = responseString.Substring(responseString.IndexOf("pure-table") + 1);
                                    int pos = stringConsulta.IndexOf("<tr");

                                    while (pos != -1)
                                    {
                                        stringConsulta = stringConsulta.Substring(pos);

                                        DateTime fecha = new DateTime();
                                        String descripcion = "";
                                        String ciudad = "";

                                        // Each row must hold three spans in order: description,
                                        // timestamp, city. Jumping past '<span' and then past '>'
                                        // also skips any attributes, e.g. <span
                                        // class="s">Sorted</span> gives "Sorted".
                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                        descripcion = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                        // Parsed with English culture; .DateTime keeps the clock
                                        // time as written and drops the offset, so 10:00+02:00
                                        // becomes 10:00.
                                        fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim().Trim(), new CultureInfo("en")).DateTime;

                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                        ciudad = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                                        ClaseEstado estado = new ClaseEstado(descripcion, fecha, await GetCoordinatesFromLugar(fecha, ciudad));
                                        estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                        _estados.Add(estado);

                                        pos = stringConsulta.IndexOf("<tr");

                                        // Stops once the closing table tag comes before the next
                                        // row, so rows of later tables are not read.
                                        if (stringConsulta.IndexOf("</table") < pos)
                                        {
                                            pos = -1;
                                        }
                                    }

                                    CheckEstados(_estados, manualUpdate);
                                }
                            }
                            catch (Exception ex)
                            {
                                errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                                error = -1;
                            }
                        }
                    };

                    dialogPackagesWeb.Show(manager, "DialogPackagesWeb");
                    // From here the Dismissed handler owns the semaphore, so the catch must not
                    // release it a second time.
                    semaphoreHeld = false;
                }
                catch (Exception ex)
                {
                    if (semaphoreHeld)
                    {
                        App.DialogPackageWebSemaphore.Release();
                    }
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            
            // This line runs as soon as the dialog is shown; the parsed states arrive later
            // through Dismissed.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "delivered" });
        }

        /// <summary>
        /// Returns the first stored state, or null when there are none.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                return estados.First();
            }

            return null;
        }
    }
}
