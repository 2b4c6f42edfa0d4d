/*
 * Tracks an IQuickFish shipment by downloading its tracking page and pulling events out of the
 * HTML. Update fetches the page, cuts each event out as the text before a "<br>" tag, parses a
 * date and a status from it, and builds the new event list. It then sets the update flags and,
 * outside a Chinese UI culture, may translate the statuses before storing them. Progress and
 * failure are reported through the shared isUpdating, isUpdated, error and errorString fields.
 */
using Packages_Tracker;
using System.Runtime.Serialization;

namespace Classes;

[DataContract]
public class ClaseDeliverIQuickFish : ClaseDeliverParser
{
    /// <summary>
    /// Both constructors end in Initialize, so the provider name, icon, colours and tracking URL
    /// are set whichever one is used.
    /// </summary>
    public ClaseDeliverIQuickFish()
        : base(false, false, false, false, false, false)
    {
        Initialize();
    }
    public ClaseDeliverIQuickFish(
        string nombre,
        string numSeguimiento)
        : base(nombre, numSeguimiento)
    {
        Initialize();
    }

    private void Initialize()
    {
        // The URL is built from numSeguimiento as it is at this moment; Update calls ChangeDataURL
        // first, so a number set later is still used.
        this.urlToNavigate = "http://www.iquickfish.com/p/track/Tracking.aspx?list=" + this.numSeguimiento;
        this.nombreProv = "Iquickfish";
        this.pathImage = "ms-appx:///Assets/Icons/iquickfish-icon.png";
        this.providerColorBackground = "#FF4FC0E0";
        this.providerColorForeground = "#FF5B5858";
    }

    public override void ChangeDataURL()
    {
        this.urlToNavigate = "http://www.iquickfish.com/p/track/Tracking.aspx?list=" + this.numSeguimiento;
    }

    public override async Task Update(bool manualUpdate = false)
    {
        if (NetworkStatusMonitor.GetIsNetworkAvailable())
        {
            try
            {
                // Update starts with error 0 and isUpdating true; error becomes -1 on an exception
                // or an empty event list and -2 when there is no network.
                this.error = 0;
                this.isUpdating = true;
                this.isUpdated = false;
                this.ChangeDataURL();

                HttpClient client = new HttpClient();
                // The status code is not checked, so the body of any response, error pages
                // included, goes through the same parsing.
                var response = await client.GetAsync("http://www.iquickfish.com/p/track/Tracking.aspx?list=" + this.numSeguimiento);
                string responseString = null;
                var stream = await response.Content.ReadAsStreamAsync();
                using (var reader = new StreamReader(stream))
                {
                    responseString = await reader.ReadToEndAsync();
                }

                if (!string.IsNullOrEmpty(responseString))
                {
                    // The raw page is kept in errorString as a diagnostic; a successful parse
                    // clears it, and a failure prefixes it with the reason.
                    this.errorString = responseString;
                    List<ClaseEstado> _estados = new List<ClaseEstado>();
                    // IndexOf returns -1 when the marker is missing, so the +1 gives 0 and the
                    // whole page is kept; otherwise the cut starts one character into "records".
                    var stringConsulta = responseString.Substring(responseString.IndexOf("records") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("</div") + 1);
                    // The +5 is the length of "<div>", so index points just past that tag.
                    int index = stringConsulta.IndexOf("<div>") + 5;
                    while (index != -1)
                    {
                        stringConsulta = stringConsulta.Substring(index);

                        DateTime fecha = new DateTime();
                        string dateString = "";
                        // Each event is expected as "date&nbsp;...&nbsp;status<br>"; text with no
                        // "<br>" left means no more events and ends the loop.
                        if (stringConsulta.Contains("<br>"))
                        {
                            string stateSearch = stringConsulta.Substring(0, stringConsulta.IndexOf("<br>")).Trim();

                            // A row without "&nbsp" makes IndexOf return -1 and Substring throw,
                            // which aborts the whole update through the outer catch.
                            dateString = stateSearch.Substring(0, stateSearch.IndexOf("&nbsp")).Trim();
                            if (!string.IsNullOrEmpty(dateString))
                            {
                                // The date text is read with the "zh" culture; an empty date
                                // leaves fecha at the DateTime default.
                                fecha = DateTimeOffset.Parse(dateString, new System.Globalization.CultureInfo("zh")).DateTime;
                            }

                            // Status is whatever follows the last "&nbsp;"; the +6 is the length
                            // of "&nbsp;".
                            string estado = stateSearch.Substring(stateSearch.LastIndexOf("&nbsp;") + 6).Trim();
                            var claseEstado = new ClaseEstado(estado, fecha);
                            claseEstado.AddCaracteristics(this.nombreProv, this.pathImage,
                                this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                            _estados.Add(claseEstado);

                            // Moves index just past the "<br>" that ended this event, so the next
                            // pass starts at the following event. Example:
                            // "A&nbsp;&nbsp;B<br>C..." yields date text "A" and status "B", and
                            // the next pass begins at "C".
                            index = stringConsulta.IndexOf("<br");
                            if (index != -1)
                            {
                                index = stringConsulta.IndexOf("<br>") + 4;
                            }
                        }
                        else
                        {
                            index = -1;
                        }
                    }

                    if (_estados.Count > 0)
                    {
                        // A manual update never marks the package as updated; otherwise it is
                        // marked only when the event count changed, for example 3 stored and 4
                        // parsed gives true, and that also clears isOpened.
                        this.isUpdated = manualUpdate ? false : !(this.estados.Count == _estados.Count);
                        this.isOpened = this.isOpened && !this.isUpdated;
                        this.timeLastUpdate = DateTime.Now;
                        // Only the first two letters of the UI culture are compared, so the
                        // culture string must have at least two characters.
                        string culture = App.currentCulture.Substring(0, 2);
                        if (culture != "zh")
                        {
                            // Outside "zh", the stored list is replaced only when the event count
                            // changed; with an equal count the previous, already translated list
                            // stays.
                            if (this.estados.Count != _estados.Count)
                            {
                                try
                                {
                                    for (int i = 0; i < _estados.Count; i++)
                                    {
                                        // The pattern matches any single uppercase ASCII letter,
                                        // so only statuses with no uppercase Latin letter at all
                                        // are sent to the translator.
                                        var regex = new System.Text.RegularExpressions.Regex("[A-Z]*[A-Z]");
                                        if (!regex.Match(_estados[i].estado).Success)
                                        {
                                            _estados[i].estado = Packages_Tracker.Classes.ClaseTranslator.Translate(_estados[i].estado, (culture == "de") ? "de" : "en");
                                        }
                                    }

                                    this.estados = _estados;
                                }
                                catch
                                {
                                    // If translation throws, the list is still stored, with
                                    // statuses translated up to the one that failed.
                                    this.estados = _estados;
                                }
                            }
                        }
                        else
                        {
                            this.estados = _estados;
                        }
                        this.errorString = "";
                    }
                    else
                    {
                        this.error = -1;
                        this.errorString = "estados.Count = 0" + Environment.NewLine + this.errorString;
                    }

                }
            }
            catch (System.Exception ex)
            {
                this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                this.error = -1;
            }
        }
        else
        {
            this.error = -2;
        }
        this.isUpdating = false;
    }

    public override bool IsEntregado()
    {
        // Delivery is judged by IsDelivered against the single keyword "delivered".
        return IsDelivered(new List<string> { "delivered" });
    }

    public override ClaseEstado GetClaseEstadoActual()
    {
        // With no events there is no current state, so null is returned; otherwise the first
        // parsed event is used.
        if (estados.Count <= 0)
            return null;

        return this.estados.First();
    }
}
