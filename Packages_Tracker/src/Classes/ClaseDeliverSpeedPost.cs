/*
 * Tracks SpeedPost parcels through an in-app web dialog rather than a direct HTTP request; onlyWeb
 * is kept true by Initialize and ChangeDataURL. Update takes App.DialogPackageWebSemaphore, copies
 * the tracking number to the clipboard and shows DialogPackagesWeb. It returns as soon as the
 * dialog is shown. Parsing happens later in the Dismissed handler: the page text the dialog
 * returns is cut into table cells and handed to CheckEstados. The semaphore is shared with other
 * web-dialog providers, so only one such dialog waits for the user at a time.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using PCLCrypto;
using System.Dynamic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Linq;
using System.Threading.Tasks;
using System.Globalization;
using Packages_Tracker;
using AndroidX.Fragment.App;
using System.Web;
using Android.Util;
using AndroidX.Core.App;
using Android.Content;
using Android.OS;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using AndroidX.Core.Content;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSpeedPost : ClaseDeliverParser
    {
        
        #region constructores

        public ClaseDeliverSpeedPost() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSpeedPost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        #endregion

        #region funciones

        /// <summary>
        /// The URL is the generic track-and-trace page with no tracking number in it, so the number
        /// has to be entered on the page itself.
        /// </summary>
        private void Initialize()
        {
            App.currentCulture.Replace("-", "_");

            urlToNavigate = "https://www.speedpost.com.sg/index.php/track-and-trace";
            nombreProv = "SpeedPost";
            pathImage = "ms-appx:///Assets/Icons/speedpost-icon.png";
            providerColorBackground = "#FF1936A4";
            providerColorForeground = "#FFFFFFFF";

            // Marks this provider as web-only, which the base class and UI read.
            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.speedpost.com.sg/index.php/track-and-trace";
            onlyWeb = true;
    }

    /// <summary>
    /// Error codes follow the other providers: 0 at start, -1 on an exception either before the
    /// dialog is shown or inside the Dismissed handler, -2 without network.
    /// </summary>
    public async override Task Update(bool manualUpdate = false)
        {
            ChangeDataURL();

            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                // Tracks whether this method still owns the semaphore, so the catch block releases
                // it only when the failure happened before ownership passed to the Dismissed
                // handler.
                bool semaphoreHeld = false;
                try
                {
                    isUpdating = true;
                    error = 0;
                    isUpdated = false;

                    string responseString = string.Empty;
                    ChangeDataURL();



                    // Waits until any other web dialog holding the semaphore has been dismissed.
                    await App.DialogPackageWebSemaphore.WaitAsync();
                    semaphoreHeld = true;
                    // Puts the tracking number on the clipboard before the page opens.
                    await Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.SetTextAsync(numSeguimiento);
                    // App.currentActivity must be a FragmentActivity here; any other type makes
                    // the cast throw, and the catch below then releases the semaphore.
                    FragmentManager fm = ((FragmentActivity)App.currentActivity).SupportFragmentManager;
                    var dialog = new DialogPackagesWeb(nombre, nombreProvFix, urlToNavigate, urlToNavigate);
                    // Runs when the user closes the dialog, long after Update has returned; errors
                    // here are recorded by the inner try rather than the outer one.
                    dialog.Dismissed += async (object sender, DialogPackagesWebEventArgs args) =>
                    {
                        // Released before anything else in the handler, whatever the result, so a
                        // parse failure cannot keep other dialogs waiting.
                        App.DialogPackageWebSemaphore.Release();
                        // Only a Done result is parsed; any other result leaves the stored states
                        // unchanged.
                        if (args.Result == DialogPackagesWebResult.Done)
                        {
                            responseString = DecodeFromUnicode(args.StringResponse);
                            try
                            {
                                if (!string.IsNullOrEmpty(responseString))
                                {
                                    errorString = responseString;

                                    List<ClaseEstado> _estados = new List<ClaseEstado>();

                                    // Narrows the text to the tracking tab and then to the log
                                    // table; each missing marker yields IndexOf -1 plus one, so
                                    // the search just continues from the start.
                                    string stringConsulta = responseString.Substring(responseString.IndexOf("tab-content-track") + 1);
                                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("table-logs") + 1);
                                    // The first "</tr" closes the header row of the log table.
                                    int index = stringConsulta.IndexOf("</tr");

                                    while (index != -1)
                                    {
                                        ClaseEstado _estado;
                                        stringConsulta = stringConsulta.Substring(index);

                                        DateTime fecha = new DateTime();
                                        string lugar = "";
                                        string estado = "";
                                        string observacion = "";

                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                        // First cell is the date, parsed with French culture rules
                                        // (day before month).
                                        DateTimeOffset fechaT = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Trim(), new CultureInfo("fr"));

                                        fecha = fechaT.DateTime;

                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                        // Second cell is the location, sent to
                                        // GetCoordinatesFromLugar together with the date.
                                        lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                        estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                        // Fourth cell is a free-text remark, stored separately as
                                        // observacion.
                                        observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                                        _estado = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                                        _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                        _estado.observacion = observacion;

                                        _estados.Add(_estado);

                                        // Unlike the Spee-Dee parser there is no "</table>" check,
                                        // so every following "<tr" in the page is treated as
                                        // another log row.
                                        index = stringConsulta.IndexOf("<tr");
                                    }
                                    // Reached only after all rows parse; an exception in any row
                                    // goes to the catch below and no list is passed on.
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
                    dialog.Show(fm, "package_web");
                    // From this point the Dismissed handler owns the semaphore release, so an
                    // exception after Show must not release it a second time.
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
            // Runs right after the dialog is shown, so isUpdating is already false while the user
            // is still on the web page.
            isUpdating = false;
        }

        /// <summary>
        /// Returns null when empty, otherwise the first stored state.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
            {
                return null;
            }
            return estados.First();
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "delivered" });
        }
        #endregion
    }
}
