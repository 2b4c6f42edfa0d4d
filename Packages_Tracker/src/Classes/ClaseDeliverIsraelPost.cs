/*
 * Tracks an Israel Post shipment through an in-app web dialog rather than a direct HTTP request.
 * Update waits on a shared semaphore, opens DialogPackagesWeb on the current activity, and
 * returns; the events are parsed later, in the Dismissed handler, from the text the dialog hands
 * back. Each row of the "dyntable" block yields a date, a status, a place and a note, and the list
 * goes to CheckEstados. The semaphore slot taken before the dialog opens is released either when
 * the dialog is dismissed or, if opening fails, in the outer catch.
 */
using AndroidX.Fragment.App;
using Packages_Tracker;
using System.Runtime.Serialization;

namespace Classes;

[DataContract]
public class ClaseDeliverIsraelPost : ClaseDeliverParser
{
    public ClaseDeliverIsraelPost()
        : base(false, false, false, false, false, false)
    {
        Initialize();
    }
    public ClaseDeliverIsraelPost(
        string nombre,
        string numSeguimiento)
        : base(nombre, numSeguimiento)
    {
        Initialize();
    }

    /// <summary>
    /// Sets onlyWeb to true, and ChangeDataURL sets it again, so every instance carries it
    /// whichever constructor ran.
    /// </summary>
    private void Initialize()
    {
        string culture = App.currentCulture.Substring(0, 2);
        // The Hebrew path is used only when the culture prefix is "he"; every other culture gets
        // the English trace page.
        if (culture == "he")
        {
            this.urlToNavigate = "https://israelpost.co.il/%D7%9E%D7%A2%D7%A7%D7%91-%D7%9E%D7%A9%D7%9C%D7%95%D7%97%D7%99%D7%9D/?itemcode=" + this.numSeguimiento;
        }
        else
        {
            this.urlToNavigate = "https://israelpost.co.il/en/itemtrace/?itemcode=" + this.numSeguimiento;
        }

        this.nombreProv = "Israel Post";
        this.pathImage = "ms-appx:///Assets/Icons/israelpost-icon.png";
        this.providerColorBackground = "#FFAD2024";
        this.providerColorForeground = "#FFFFFFFF";
        this.onlyWeb = true;
    }

    public override void ChangeDataURL()
    {
        this.onlyWeb = true;
        string culture = App.currentCulture.Substring(0, 2);
        if (culture == "he")
        {
            this.urlToNavigate = "https://israelpost.co.il/%D7%9E%D7%A2%D7%A7%D7%91-%D7%9E%D7%A9%D7%9C%D7%95%D7%97%D7%99%D7%9D/?itemcode=" + this.numSeguimiento;
        }
        else
        {
            this.urlToNavigate = "https://israelpost.co.il/en/itemtrace/?itemcode=" + this.numSeguimiento;
        }
    }

    public override async Task Update(bool manualUpdate = false)
    {
        if (NetworkStatusMonitor.GetIsNetworkAvailable())
        {
            bool semaphoreTaken = false;
            try
            {
                this.error = 0;
                this.isUpdating = true;
                this.isUpdated = false;
                String responseString = String.Empty;
                this.ChangeDataURL();

                // One slot of the shared semaphore is held from here until the dialog is
                // dismissed, so other callers waiting on it are held back while this dialog is
                // open.
                await App.DialogPackageWebSemaphore.WaitAsync();
                semaphoreTaken = true;
                // The current activity must be a FragmentActivity; any other type throws
                // InvalidCastException, which reaches the outer catch and releases the semaphore.
                AndroidX.Fragment.App.FragmentManager fm = ((FragmentActivity)App.currentActivity).SupportFragmentManager;

                DialogPackagesWeb dialog = new DialogPackagesWeb(nombre, nombreProvFix, urlToNavigate, urlToNavigate);
                // This handler runs after Update has already returned, so isUpdating is false
                // before these events are parsed and stored.
                dialog.Dismissed += async delegate (object? sender, DialogPackagesWebEventArgs args)
                {
                    // Releasing first means a parse failure below cannot keep the semaphore held.
                    App.DialogPackageWebSemaphore.Release();
                    if (args.Result == DialogPackagesWebResult.Done)
                    {
                        responseString = DecodeFromUnicode(args.StringResponse);
                        try
                        {
                            if (!string.IsNullOrEmpty(responseString))
                            {
                                errorString = responseString;
                                List<ClaseEstado> _estados = new List<ClaseEstado>();
                                // If "dyntable" is missing, IndexOf gives -1 and Substring throws,
                                // which the inner catch records as error -1.
                                var stringConsulta = responseString.Substring(responseString.IndexOf("dyntable"));
                                int index = stringConsulta.IndexOf("row borderUp");
                                while (index != -1)
                                {
                                    stringConsulta = stringConsulta.Substring(index);

                                    DateTime fecha = new DateTime();
                                    string estado = "";
                                    string observacion = "";
                                    string lugar = "";

                                    // Each field is reached by skipping to the next opening tag
                                    // and then past its ">"; the text up to "</div>" is the value.
                                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                    // The date cell is passed through DeleteBlankSpaces and parsed
                                    // with the "de" culture.
                                    fecha = DateTimeOffset.Parse(DeleteBlankSpaces(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim()), new System.Globalization.CultureInfo("de")).DateTime;
                                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                    estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();
                                    // Place and note are each found after the close of an "<i"
                                    // tag, then the following ">".
                                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("</i") + 1);
                                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                    lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();
                                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("</i") + 1);
                                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                    observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();
                                    // The place is put in front of the note: place "A" and note
                                    // "B" give "A, B"; an empty note gives just "A".
                                    if (!string.IsNullOrEmpty(lugar))
                                    {
                                        if (!string.IsNullOrEmpty(observacion))
                                        {
                                            observacion = lugar + ", " + observacion;
                                        }
                                        else
                                        {
                                            observacion = lugar;
                                        }
                                    }

                                    // Coordinates are looked up from the date and the combined
                                    // place text, awaited once for each row.
                                    var claseEstado = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, observacion));
                                    claseEstado.AddCaracteristics(nombreProv, pathImage,
                                        providerColorBackground, providerColorForeground, numSeguimiento);
                                    _estados.Add(claseEstado);

                                    // Rows are found by the "row borderUp" marker; when none is
                                    // left the loop ends.
                                    index = stringConsulta.IndexOf("row borderUp");
                                }

                                CheckEstados(_estados, manualUpdate);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                            error = -1;
                        }
                    }
                };

                dialog.Show(fm, "package_web");
                // Once Show has returned, the Dismissed handler owns the release, so the flag is
                // cleared to keep the catch below from releasing a second time.
                semaphoreTaken = false;
            }
            catch (System.Exception ex)
            {
                if (semaphoreTaken)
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
        isUpdating = false;
    }

    public override bool IsEntregado()
    {
        return IsDelivered(new List<string> { "delivered" });
    }

    public override ClaseEstado GetClaseEstadoActual()
    {
        if (estados.Count <= 0)
            return null;

        return this.estados.First();
    }
}

/// <summary>
/// Types for a payload shaped as Result, then itemcodeinfo, then InfoLines, a list of string lists.
/// </summary>
public class PackageIsraelPost
{
    public IsraelPostResult Result { get; set; }
}

public class IsraelPostResult
{
    public IsraelPostItemCodeInfo itemcodeinfo { get; set; }
}

public class IsraelPostItemCodeInfo
{
    public List<List<string>> InfoLines { get; set; }
}
