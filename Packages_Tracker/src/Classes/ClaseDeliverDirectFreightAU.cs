/*
 * Retrieves a consignment's tracking details by opening an in-app web dialog rather than
 * requesting the page directly, then parses the HTML that the dialog returns. Update waits on the
 * shared App.DialogPackageWebSemaphore, copies the tracking number to the clipboard and shows
 * DialogPackagesWeb. Parsing happens later, in the Dismissed handler, which releases the
 * semaphore. Only for a Done result does it read the sender, receiver and ETA spans and the
 * manifest rows into ClaseEstado entries for CheckEstados. Show does not wait for the dialog, so
 * Update returns and clears isUpdating before the handler runs; failures inside the handler set
 * error and errorString from there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Java.Lang;
using System.Threading.Tasks;
using Microsoft.Maui.Essentials;
using System.Runtime.Serialization;
using Android.Content;
using System.Net.Http;
using AndroidX.Fragment.App;
using Android.Views;
using AndroidX.Core.Widget;
using Android.Graphics;
using Android.Gms.Maps.Model;
using Android.Graphics.Drawables;
using Packages_Tracker;
using Android.Webkit;
using System.Globalization;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDirectFreightAU : ClaseDeliverParser
    {
        public ClaseDeliverDirectFreightAU() : base(false, false, false, false, false, false) { Initialize(); }
        public ClaseDeliverDirectFreightAU(string nombre, string numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

        #region Métodos
        /// <summary>
        /// onlyWeb is set here and again in ChangeDataURL, so the provider stays in web-only mode
        /// after every refresh.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://www.directfreight.com.au/ConsignmentStatus.aspx";
            nombreProv = "Direct Freight Australia";
            pathImage = "ms-appx:///Assets/Icons/directfreightau-icon.png";
            providerColorBackground = "#FF102697";
            providerColorForeground = "#FFF67A00";

            onlyWeb = true;
        }
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.directfreight.com.au/ConsignmentStatus.aspx";
            onlyWeb = true;
        }
        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())

            {
                // Records whether this method still owns the semaphore, so the outer catch
                // releases it only when it was acquired and not yet handed to the dialog.
                bool semaphoreHeld = false;
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    string responseString = string.Empty;

                    // The semaphore lets only one package web dialog be open at a time across the
                    // app.
                    await App.DialogPackageWebSemaphore.WaitAsync();
                    semaphoreHeld = true;

                    // The tracking number goes on the clipboard, ready to be pasted into the page
                    // inside the dialog.
                    await Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.SetTextAsync(numSeguimiento);
                    // The current activity must be a FragmentActivity. Otherwise the cast throws,
                    // and the outer catch releases the semaphore and records -1.
                    FragmentManager fragmentManager = ((FragmentActivity)App.currentActivity).SupportFragmentManager;
                    DialogPackagesWeb d = new DialogPackagesWeb(nombre, nombreProvFix, urlToNavigate, "https://www.directfreight.com.au/ConsignmentStatus.aspx");

                    // The handler runs when the dialog closes. It releases the semaphore first,
                    // before the result is checked, so a cancelled dialog also frees it.
                    d.Dismissed += async (sender, args) =>
                    {
                        App.DialogPackageWebSemaphore.Release(false);

                        // A result other than Done leaves the existing states and error untouched.
                        if (args.Result != DialogPackagesWebResult.Done) return;

                        // The dialog's response is decoded with the base DecodeFromUnicode before
                        // any searching.
                        responseString = DecodeFromUnicode(args.StringResponse);

                        try
                        {
                            // An empty response is turned into an exception so it follows the same
                            // error path as a parse failure.
                            if (string.IsNullOrEmpty(responseString))
                                throw new System.Exception();

                            errorString = responseString;


                            List<ClaseEstado> _estados = new List<ClaseEstado>();

                            {
                                // Each label value is the text after the first '>' following the
                                // element id, up to the next "</span>".
                                if (responseString.Contains("lblSender"))
                                {
                                    senderAddress = responseString.Substring(responseString.IndexOf("lblSender"));
                                    senderAddress = senderAddress.Substring(senderAddress.IndexOf(">") + 1);
                                    senderAddress = senderAddress.Substring(0, senderAddress.IndexOf("</span>")).Trim();
                                }
                                if (responseString.Contains("lblReceiver"))
                                {
                                    receiverAddress = responseString.Substring(responseString.IndexOf("lblReceiver"));
                                    receiverAddress = receiverAddress.Substring(receiverAddress.IndexOf(">") + 1);
                                    receiverAddress = receiverAddress.Substring(0, receiverAddress.IndexOf("</span>")).Trim();
                                }
                                // A failed ETA parse is swallowed, so timeEstimated keeps its
                                // previous value and the rows are still read.
                                if (responseString.Contains("lblEtaDate"))
                                {
                                    try
                                    {
                                        string tempETA = responseString.Substring(responseString.IndexOf("lblEtaDate"));
                                        tempETA = tempETA.Substring(tempETA.IndexOf(">") + 1);
                                        tempETA = tempETA.Substring(0, tempETA.IndexOf("</span>")).Trim();

                                        DateTimeOffset timetemp_2 = DateTimeOffset.Parse(tempETA, new System.Globalization.CultureInfo("fr"));
                                        timeEstimated = timetemp_2.DateTime;
                                    }
                                    catch { }
                                }

                                // If the marker is missing, IndexOf gives -1 and the +1 makes it
                                // 0, so the whole response is searched for rows.
                                string stringConsulta = responseString.Substring(responseString.IndexOf("pnlManifestTracking") + 1);
                                // Only rows whose tag starts with "<tr style" are read as events.
                                int indexTr = stringConsulta.IndexOf("<tr style");
                                while (indexTr != -1)
                                {
                                    stringConsulta = stringConsulta.Substring(indexTr);
                                    string _estado = string.Empty;
                                    string _lugar = string.Empty;


                                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                    // The first cell is parsed with the English culture. A failure
                                    // here throws and marks the whole update with -1.
                                    DateTimeOffset timetemp = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new System.Globalization.CultureInfo("en"));
                                    DateTime timetemp_2 = timetemp.DateTime;

                                    // Same cell-stepping as the first cell; the second cell holds
                                    // the place and the third holds the status text.
                                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                    _lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                    _estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();



                                    // Coordinates are looked up for each row before the state is
                                    // added, one await at a time.
                                    ClaseEstado claseEstado = new ClaseEstado(_estado, timetemp_2, await GetCoordinatesFromLugar(timetemp_2, _lugar));
                                    claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                    _estados.Add(claseEstado);

                                    // There is no end-of-table check, so any later "<tr style" in
                                    // the page is also read as a row.
                                    indexTr = stringConsulta.IndexOf("<tr style");
                                }
                            }
                            CheckEstados(_estados, manualUpdate);
                        }
                        catch (System.Exception e)
                        {
                            errorString = $"ex: {e}{System.Environment.NewLine}{errorString}";
                            error = -1;
                        }
                    };
                    d.Show(fragmentManager, "package_web");
                    // After Show, the Dismissed handler owns the release, so the outer catch must
                    // not release the semaphore a second time.
                    semaphoreHeld = false;
                }
                catch (System.Exception e)
                {
                    // The semaphore is released here only when the failure came after WaitAsync
                    // and before Show handed it over.
                    if (semaphoreHeld) App.DialogPackageWebSemaphore.Release(false);
                    errorString = "ex:" + e.ToString() + System.Environment.NewLine + errorString;
                    error = -1;
                }

            }

            else error = -2;

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return base.IsDelivered(new List<string>
            {
                "delivered"
            });

        }
        /// <summary>
        /// The first entry is taken as current. A null or empty list gives null.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            return estados?.FirstOrDefault();
        }
        #endregion
    }
}
