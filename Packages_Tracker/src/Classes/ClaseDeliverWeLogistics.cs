/*
 * Shows the carrier's tracking page in an in-app web dialog on Android instead of fetching it
 * directly, copying the tracking number to the clipboard first. The HTML the dialog hands back is
 * parsed later, in its Dismissed handler. Update returns as soon as the dialog is shown, so
 * isUpdating is false before any result arrives, and error and estados change only when the dialog
 * closes. App.DialogPackageWebSemaphore allows one such dialog at a time: it is taken before the
 * dialog opens and released either in the Dismissed handler or in the catch if showing fails.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using AndroidX.Fragment.App;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Packages_Tracker;
using Packages_Tracker.Classes;
using Exception = System.Exception;
using Task = System.Threading.Tasks.Task;

namespace Classes
{
    // WE Logistics - Parser
    [DataContract]
    public class ClaseDeliverWeLogistics : ClaseDeliverParser
    {
        public ClaseDeliverWeLogistics()
                : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverWeLogistics(string nombre, string numSeguimiento)
                : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "http://shgj.rtb56.com/track_query.aspx?type=cp&documentCode=" + numSeguimiento;

            nombreProv = "WE Logistics";

            pathImage = "ms-appx:///Assets/Icons/welogistics-icon.png";
            providerColorBackground = "#FF1C2672";
            providerColorForeground = "#FFCFE3E8";

            // onlyWeb is set here and again in ChangeDataURL, so it stays true however the object
            // was built.
            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            onlyWeb = true;
            urlToNavigate = "http://shgj.rtb56.com/track_query.aspx?type=cp&documentCode=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                // True only while this method itself owns the semaphore; it is cleared once Show
                // succeeds and the Dismissed handler takes over the release.
                bool semaphoreHeld = false;
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    var responseString = string.Empty;

                    ChangeDataURL();

                    // Only one web dialog at a time. Once the dialog is shown, the semaphore is
                    // released only in the Dismissed handler, so a dialog that is never dismissed
                    // keeps every later web update waiting.
                    await App.DialogPackageWebSemaphore.WaitAsync();
                    semaphoreHeld = true;

                    // The tracking number is placed on the system clipboard before the page opens.
                    await Clipboard.SetTextAsync(numSeguimiento);

                    // If the current activity is not a FragmentActivity, the cast throws, and the
                    // catch releases the semaphore.
                    var fragmentManager = ((FragmentActivity)App.currentActivity).SupportFragmentManager;

                    // The same URL is passed for both URL arguments of the dialog.
                    var dialog = new DialogPackagesWeb(nombre, nombreProvFix, urlToNavigate, urlToNavigate);

                    // Runs after Update has returned, so whatever it sets is not seen by the
                    // caller of Update.
                    dialog.Dismissed += async (object sender, DialogPackagesWebEventArgs args) =>
                    {
                        // Released first, so the next dialog can open even if the parsing below
                        // throws.
                        App.DialogPackageWebSemaphore.Release();
                        // Only a result of 0 is parsed; any other result leaves estados and error
                        // as they were.
                        if ((int)args.Result == 0)
                        {
                            // DecodeFromUnicode runs outside the inner try, so an exception it
                            // throws is not handled by this handler.
                            responseString = DecodeFromUnicode(args.StringResponse);
                            try
                            {
                                if (!string.IsNullOrEmpty(responseString))
                                {
                                    errorString = responseString;

                                    var _estados = new List<ClaseEstado>();

                                    // If "order_big_info" is missing, IndexOf gives -1 and
                                    // Substring throws, which sets error -1 below.
                                    string stringConsulta = responseString.Substring(responseString.IndexOf("order_big_info"));

                                    // Each row is found from the "</tr" before it; the first cell
                                    // after it is the date, then the location, then the status.
                                    int pos = stringConsulta.IndexOf("</tr");
                                    while (pos != -1)
                                    {
                                        stringConsulta = stringConsulta.Substring(pos);

                                        DateTime fecha = new DateTime();

                                        string estado = "";
                                        string ubicacion = "";

                                        // Matches any lowercase ASCII letter, so it tells whether
                                        // a text contains Latin lowercase letters. For example,
                                        // "ARRIVED" or text in Chinese characters has none and is
                                        // sent for translation.
                                        Regex regex = new Regex("[a-z]*[a-z]");

                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                                        // "um" and "Uhr" are removed and blank spaces are
                                        // collapsed before parsing with German culture, so
                                        // "05.03.2024 um 14:30 Uhr" reads as day 5, month 3 at
                                        // 14:30.
                                        fecha = DateTimeOffset.Parse(DeleteBlankSpaces(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("Uhr", "").Replace("um", "").Trim()), new CultureInfo("de")).DateTime;

                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                                        ubicacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                                        estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                                        Match m = regex.Match(estado);

                                        Match n = regex.Match(ubicacion);

                                        if (!m.Success)
                                        {
                                            try
                                            {
                                                // A failed translation is ignored and the original
                                                // text is kept; the location below is handled the
                                                // same way.
                                                estado = ClaseTranslator.Translate(estado, "en");
                                            }
                                            catch { }
                                        }

                                        if (!n.Success)
                                        {
                                            try
                                            {
                                                ubicacion = ClaseTranslator.Translate(ubicacion, "en");
                                            }
                                            catch { }
                                        }

                                        var ClaseEstado = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, ubicacion));

                                        ClaseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                                        _estados.Add(ClaseEstado);

                                        // The loop stops when no "<tr" remains or "</table" comes
                                        // first. A missing "</table" also stops it, because -1 is
                                        // below any found position.
                                        pos = stringConsulta.IndexOf("<tr");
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
                                errorString = "ex:" + ex + Environment.NewLine + errorString;
                                error = -1;
                            }
                        }
                    };
                    dialog.Show(fragmentManager, "DialogPackagesWeb");
                    // From here the Dismissed handler owns the release, so the catch must not
                    // release again.
                    semaphoreHeld = false;

                }
                catch (Exception ex)
                {
                    // Releases only if the failure came before Show, so the semaphore is never
                    // released twice for one wait.
                    if (semaphoreHeld)
                    {
                        App.DialogPackageWebSemaphore.Release();
                    }
                    errorString = "ex:" + ex + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            // Set right after the dialog is shown, not after it is dismissed.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is decided by the base helper with the single keyword "delivered".
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // First entry, or null when the list is empty.
            if (estados.Count > 0)
            {
                return estados.First();
            }

            return null;
        }
    }
}
