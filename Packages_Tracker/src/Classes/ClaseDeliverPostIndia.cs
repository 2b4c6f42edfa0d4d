/*
 * Tracks an India Post consignment by scraping its tracking page, which asks the user to solve a
 * captcha on every attempt. Update loads the page and finds either a math-label captcha or an
 * image captcha. It saves the captcha image to a file and shows DialogCaptcha while holding the
 * app-wide App.DialogPackageWebSemaphore. The dialog's Dismissed handler posts the ASP.NET form
 * with the typed answer, then releases a local semaphore that Update is awaiting, and the loop
 * retries up to five attempts. The final HTML is parsed from the international or domestic event
 * table into ClaseEstado items for CheckEstados, with failures reported through error (-2 offline,
 * -1 otherwise) and errorString.
 */
using System.Net;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.IO;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System;
using Microsoft.Data.Sqlite;
using Packages_Tracker;
using AndroidX.Fragment.App;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverPostIndia : ClaseDeliverParser
    {
        /// <summary>
        /// Recreated at the start of every captcha attempt and also used by the Dismissed handler
        /// to post the form; because Update awaits the dialog before looping, the handler always
        /// sees the client of the current attempt.
        /// </summary>
        private HttpClient client;

        /// <summary>
        /// HTML of the page that carried the current captcha; the Dismissed handler cuts the hidden
        /// form fields out of it, so it must be assigned before the dialog is shown.
        /// </summary>
        private string firstResponse = "";

        /// <summary>
        /// Both constructors end in Initialize so provider name, icon, colours and captcha settings
        /// are set however the object is created.
        /// </summary>
        public ClaseDeliverPostIndia() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverPostIndia(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// textBoxCaptcha starts as the default field name and may later be replaced in Update by
        /// the question text of a math captcha.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://www.indiapost.gov.in/VAS/Pages/trackconsignment.aspx";
            nombreProv = "Post India";
            pathImage = "ms-appx:///Assets/Icons/postindia-icon.png";
            providerColorBackground = "#FFB02925";
            providerColorForeground = "#FFFEE801";
            hasCaptcha = true;
            textBoxCaptcha = "deliverCaptcha";
        }

        /// <summary>
        /// Runs at the start of every Update and resets textBoxCaptcha, so a math-captcha question
        /// stored by an earlier run does not carry over.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.indiapost.gov.in/VAS/Pages/trackconsignment.aspx";
            hasCaptcha = true;
            textBoxCaptcha = "deliverCaptcha";
        }

        async public override Task Update(bool manualUpdate = false)
        {
            // Without a network the method sets -2 and returns before touching isUpdated or any
            // semaphore.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                error = -2;
                isUpdating = false;
                return;
            }
            // True only between taking App.DialogPackageWebSemaphore and showing the dialog; after
            // Show, the Dismissed handler owns the release, so the outer catch releases it only
            // inside that window.
            bool semaphoreHeld = false;
            try
            {
                error = 0;
                isUpdating = true;
                isUpdated = false;
                ChangeDataURL();
                // A single handler serves every HttpClient built in the loop; GZip decompression
                // matches the Accept-Encoding header sent below.
                HttpClientHandler handler = new HttpClientHandler()
                {
                    AutomaticDecompression = DecompressionMethods.GZip
                };

                bool captchaCompleted = false;
                string responseString = string.Empty;
                int tryCount = 0;

                // Each pass ends only after the dialog handler releases DialogCaptchaSemaphore;
                // captchaCompleted turns true on cancel or when the posted reply no longer
                // contains a captcha marker.
                while (!captchaCompleted && tryCount < 5)
                {
                    tryCount++;

                    client = new HttpClient(handler);

                    client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.7");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Cookie", "WSS_FullScreenMode=false");
                    client.DefaultRequestHeaders.Add("Set-Fetch-Dest", "document");
                    client.DefaultRequestHeaders.Add("Set-Fetch-Mode", "navigate");
                    client.DefaultRequestHeaders.Add("Set-Fetch-Site", "none");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // A fresh GET each attempt yields a new captcha and new form state, which the
                    // later POST must match.
                    HttpResponseMessage initialResponse = await client.GetAsync("https://www.indiapost.gov.in/VAS/Pages/trackconsignment.aspx");
                    string responseStringToImage = await GetContent(initialResponse, false);

                    #region usualCaptchTest

                    string imagePath = string.Empty;

                    string mathCaptchaStringToSearch = "imgMathCaptcha";
                    string usualCaptchaStringToSearch = "ucCaptcha1_imgCaptcha";
                    // The page must show one of the two captcha variants; otherwise the raw page
                    // goes into errorString and Update stops with -1.
                    if (string.IsNullOrEmpty(responseStringToImage) ||
                        (!responseStringToImage.Contains(mathCaptchaStringToSearch) && !responseStringToImage.Contains(usualCaptchaStringToSearch)))
                    {
                        isUpdating = false;
                        error = -1;
                        errorString = "numSeguimiento: " + numSeguimiento + Environment.NewLine + responseStringToImage;
                        return;
                    }

                    string srcImage = string.Empty;
                    int indexCaptchaImage = -1;
                    // When both markers are present the math captcha wins, because this branch is
                    // tested first.
                    if (responseStringToImage.Contains(mathCaptchaStringToSearch))
                    {
                        firstResponse = responseStringToImage;
                        int indexCaptchaLabel = responseStringToImage.LastIndexOf("ucCaptcha1_lblCaptcha");
                        if (indexCaptchaLabel == -1)
                        {
                            isUpdating = false;
                            error = -1;
                            errorString = "ucCaptcha1_lblCaptcha indexCaptchaLabel == -1" + Environment.NewLine + responseStringToImage;
                            return;
                        }
                        // The question is the text between the first '>' after the last label
                        // marker and the next '</span'; for example '...lblCaptcha">3 + 4</span>'
                        // yields '3 + 4', which the dialog then shows as its prompt.
                        string aux = responseStringToImage.Substring(indexCaptchaLabel);
                        aux = aux.Substring(aux.IndexOf(">") + 1);
                        aux = aux.Substring(0, aux.IndexOf("</span"));
                        textBoxCaptcha = aux;

                        indexCaptchaImage = responseStringToImage.LastIndexOf(mathCaptchaStringToSearch);
                    }
                    else if (responseStringToImage.Contains(usualCaptchaStringToSearch))
                    {
                        firstResponse = responseStringToImage;
                        textBoxCaptcha = "deliverCaptcha";

                        indexCaptchaImage = responseStringToImage.LastIndexOf(usualCaptchaStringToSearch);
                    }

                    if (indexCaptchaImage == -1)
                    {
                        isUpdating = false;
                        error = -1;
                        errorString = "imgMathCaptcha/deliverCaptcha index == -1" + Environment.NewLine + responseStringToImage;
                        return;
                    }

                    // From the last captcha marker on, the first src attribute gives the image
                    // path, cut at the next double quote and then requested relative to the site
                    // root.
                    responseStringToImage = responseStringToImage.Substring(indexCaptchaImage);

                    responseStringToImage = responseStringToImage.Substring(responseStringToImage.IndexOf("src=") + 11);
                    indexCaptchaImage = responseStringToImage.IndexOf("\"");
                    srcImage = responseStringToImage.Substring(0, indexCaptchaImage);
                    HttpResponseMessage response = await client.GetAsync("https://www.indiapost.gov.in/" + srcImage, HttpCompletionOption.ResponseHeadersRead);
                    HttpContent content2 = response.Content;
                    MemoryStream imageStream = new MemoryStream();
                    // Only a success status writes the image file; any other status leaves
                    // imagePath empty and the check below aborts the update.
                    if (response.IsSuccessStatusCode)
                    {
                        using (Stream httpStream = await content2.ReadAsStreamAsync())
                        {
                            await httpStream.CopyToAsync(imageStream);
                            imageStream.Flush();
                            // The file name comes from the package id, so concurrent packages do
                            // not share an image file.
                            imagePath = FileOperations.CreateFile(id + ".gif", imageStream);
                        }
                    }

                    if (string.IsNullOrEmpty(imagePath))
                    {
                        isUpdating = false;
                        error = -1;
                        errorString = "imagePath Empty" + Environment.NewLine + responseStringToImage;
                        return;
                    }
                    #endregion

                    // Created with count zero, so the WaitAsync at the end of the loop body blocks
                    // until the handler releases it exactly once.
                    AsyncSemaphore DialogCaptchaSemaphore = new AsyncSemaphore(0);
                    // Serializes this dialog with every other holder of the same app-wide
                    // semaphore; it is released in the Dismissed handler, or in the outer catch if
                    // showing the dialog throws.
                    await App.DialogPackageWebSemaphore.WaitAsync();
                    semaphoreHeld = true;
                    FragmentManager fragmentManager = ((FragmentActivity)App.currentActivity).SupportFragmentManager;
                    DialogCaptcha dialogo = new DialogCaptcha(imagePath, textBoxCaptcha);
                    // The app-wide semaphore is released first, so other dialogs can proceed even
                    // if the post below throws.
                    dialogo.Dismissed += async (sender, args) =>
                    {
                        App.DialogPackageWebSemaphore.Release();
                        // A null result or Cancel ends the loop with error -1; the local semaphore
                        // is still released so Update resumes.
                        if (args == null || args.Result == DialogCaptchaResult.Cancel)
                        {
                            isUpdating = false;
                            error = -1;
                            errorString = "CaptchaContentDialog Canceled" + Environment.NewLine + responseStringToImage;
                            captchaCompleted = true;
                            DialogCaptchaSemaphore.Release();
                            return;
                        }

                        try
                        {
                        // Splits the saved page into two slices. The first runs from 'aspnetForm'
                        // to the first '<script' after it. The second runs from the first 'input'
                        // after that script up to the next '<script'. Most hidden fields are read
                        // from the first slice; __EVENTVALIDATION and __VIEWSTATEGENERATOR come
                        // from the second.
                        string firstPartResponse = firstResponse.Substring(firstResponse.IndexOf("aspnetForm"));

                        int auxFirstSearch = firstPartResponse.IndexOf("<script");
                        string secondPartResponse = firstPartResponse.Substring(auxFirstSearch);

                        secondPartResponse = secondPartResponse.Substring(secondPartResponse.IndexOf("input"));
                        int auxSecondFirstSearch = secondPartResponse.IndexOf("<script");

                        firstPartResponse = firstPartResponse.Substring(0, auxFirstSearch);
                        secondPartResponse = secondPartResponse.Substring(0, auxSecondFirstSearch);

                        // Headers switch from page navigation to an ASP.NET AJAX partial postback;
                        // each is removed before it is re-added because Add on an existing header
                        // appends a second value.
                        client.DefaultRequestHeaders.Remove("Accept");
                        client.DefaultRequestHeaders.Remove("Set-Fetch-Dest");
                        client.DefaultRequestHeaders.Remove("Set-Fetch-Mode");
                        client.DefaultRequestHeaders.Remove("Set-Fetch-Site");

                        client.DefaultRequestHeaders.Add("Accept", "*/*");
                        client.DefaultRequestHeaders.Add("Cache-Control", "no-cache");
                        client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
                        client.DefaultRequestHeaders.Add("X-MicrosoftAjax", "Delta=true");
                        client.DefaultRequestHeaders.Add("Origin", "https://www.indiapost.gov.in");
                        client.DefaultRequestHeaders.Add("Set-Fetch-Dest", "empty");
                        client.DefaultRequestHeaders.Add("Set-Fetch-Mode", "cors");
                        client.DefaultRequestHeaders.Add("Set-Fetch-Site", "same-origin");

                        // Replays the page's hidden state fields. __ASYNCPOST and
                        // ctl00$ScriptManager name the update panel and the Search button as the
                        // trigger. The tracking number and the user's captcha answer go into their
                        // text-box fields.
                        var postData = new FormUrlEncodedContent(new KeyValuePair<string, string>[]
                        {
                            new KeyValuePair<string, string>("__ASYNCPOST", "true"),
                            new KeyValuePair<string, string>("__EVENTARGUMENT", GetValueFromInput(firstPartResponse, "__EVENTARGUMENT")),
                            new KeyValuePair<string, string>("__EVENTTARGET", GetValueFromInput(firstPartResponse, "__EVENTTARGET")),
                            new KeyValuePair<string, string>("__EVENTVALIDATION", GetValueFromInput(secondPartResponse, "__EVENTVALIDATION")),
                            new KeyValuePair<string, string>("__LASTFOCUS", GetValueFromInput(firstPartResponse, "__LASTFOCUS")),
                            new KeyValuePair<string, string>("__REQUESTDIGEST", GetValueFromInput(firstPartResponse, "__REQUESTDIGEST")),
                            new KeyValuePair<string, string>("__VIEWSTATE", GetValueFromInput(firstPartResponse, "__VIEWSTATE")),
                            new KeyValuePair<string, string>("__VIEWSTATEGENERATOR", GetValueFromInput(secondPartResponse, "__VIEWSTATEGENERATOR")),
                            new KeyValuePair<string, string>("ctl00$PlaceHolderMain$ucNewLegacyControl$btnSearch", "Search"),
                            new KeyValuePair<string, string>("ctl00$PlaceHolderMain$ucNewLegacyControl$hdnMobileSite", "false"),
                            new KeyValuePair<string, string>("ctl00$PlaceHolderMain$ucNewLegacyControl$Track", "rbTrackConsignment"),
                            new KeyValuePair<string, string>("ctl00$PlaceHolderMain$ucNewLegacyControl$txtOrignlPgTranNo", numSeguimiento),
                            new KeyValuePair<string, string>("ctl00$PlaceHolderMain$ucNewLegacyControl$ucCaptcha1$txtCaptcha", args.txtCaptchaText),
                            new KeyValuePair<string, string>("ctl00$ScriptManager", "ctl00$PlaceHolderMain$ucNewLegacyControl$upnlTrackConsignment|ctl00$PlaceHolderMain$ucNewLegacyControl$btnSearch"),
                            new KeyValuePair<string, string>("ctl00$UCLogin1$hdnIsMobileSite", "false"),
                            new KeyValuePair<string, string>("MSOGallery_FilterString", GetValueFromInput(firstPartResponse, "MSOGallery_FilterString")),
                            new KeyValuePair<string, string>("MSOGallery_SelectedLibrary", GetValueFromInput(firstPartResponse, "MSOGallery_SelectedLibrary")),
                            new KeyValuePair<string, string>("MSOLayout_InDesignMode", GetValueFromInput(firstPartResponse, "MSOLayout_InDesignMode")),
                            new KeyValuePair<string, string>("MSOLayout_LayoutChanges", GetValueFromInput(firstPartResponse, "MSOLayout_LayoutChanges")),
                            new KeyValuePair<string, string>("MSOSPWebPartManager_DisplayModeName", GetValueFromInput(firstPartResponse, "MSOSPWebPartManager_DisplayModeName")),
                            new KeyValuePair<string, string>("MSOSPWebPartManager_EndWebPartEditing", GetValueFromInput(firstPartResponse, "MSOSPWebPartManager_EndWebPartEditing")),
                            new KeyValuePair<string, string>("MSOSPWebPartManager_ExitingDesignMode", GetValueFromInput(firstPartResponse, "MSOSPWebPartManager_ExitingDesignMode")),
                            new KeyValuePair<string, string>("MSOSPWebPartManager_OldDisplayModeName", GetValueFromInput(firstPartResponse, "MSOSPWebPartManager_OldDisplayModeName")),
                            new KeyValuePair<string, string>("MSOSPWebPartManager_StartWebPartEditingName", GetValueFromInput(firstPartResponse, "MSOSPWebPartManager_StartWebPartEditingName")),
                            new KeyValuePair<string, string>("MSOTlPn_Button", GetValueFromInput(firstPartResponse, "MSOTlPn_Button")),
                            new KeyValuePair<string, string>("MSOTlPn_SelectedWpId", GetValueFromInput(firstPartResponse, "MSOTlPn_SelectedWpId")),
                            new KeyValuePair<string, string>("MSOTlPn_ShowSettings", GetValueFromInput(firstPartResponse, "MSOTlPn_ShowSettings")),
                            new KeyValuePair<string, string>("MSOTlPn_View", GetValueFromInput(firstPartResponse, "MSOTlPn_View")),
                            new KeyValuePair<string, string>("MSOWebPartPage_PostbackSource", GetValueFromInput(firstPartResponse, "MSOWebPartPage_PostbackSource")),
                            new KeyValuePair<string, string>("MSOWebPartPage_Shared", GetValueFromInput(firstPartResponse, "MSOWebPartPage_Shared")),
                        });

                        HttpResponseMessage senLoginResponse = await client.PostAsync("https://www.indiapost.gov.in/VAS/Pages/trackconsignment.aspx", postData);
                        string stringAuxResponse = await GetContent(senLoginResponse, false);

                        responseString = stringAuxResponse;
                        // A wrong answer returns a page with a captcha again, leaving
                        // captchaCompleted false so the loop starts a new attempt.
                        captchaCompleted = !responseString.Contains(mathCaptchaStringToSearch) && !responseString.Contains(usualCaptchaStringToSearch);
                        }
                        catch (Exception ex)
                        {
                            // An exception inside the handler is only recorded; captchaCompleted
                            // stays false, so the loop retries if attempts remain.
                            errorString = "ex: " + ex.ToString() + Environment.NewLine + errorString;
                        }
                        finally
                        {
                            // Releasing in finally guarantees Update's WaitAsync returns on every
                            // path through the handler.
                            DialogCaptchaSemaphore.Release();
                        }
                    };
                    dialogo.Show(fragmentManager, "package_captcha");
                    // Ownership of the app-wide semaphore has passed to the Dismissed handler, so
                    // the outer catch must not release it a second time.
                    semaphoreHeld = false;
                    await DialogCaptchaSemaphore.WaitAsync();
                }

                // Fails when no reply was captured, for example when the first dialog is
                // cancelled, or when the attempt counter has reached five.
                if (string.IsNullOrEmpty(responseString) || tryCount >= 5)
                {
                    isUpdating = false;
                    error = -1;
                    errorString = "responseString Empty";
                    return;
                }

                // The raw reply is kept in errorString even on success, as material for diagnosing
                // parse problems.
                errorString = responseString;

                List<ClaseEstado> _estados = new List<ClaseEstado>();

                // International items use a table with a country column; domestic items use
                // TrckMailArticleEvnt without one.
                if (responseString.Contains("responsivetable InternationalArticleEvnt"))
                {
                    string stringQuery = responseString.Substring(responseString.IndexOf("responsivetable InternationalArticleEvnt"));

                    // Each row is found from a '</tr>', so the header row's closing tag positions
                    // the first data row.
                    int indexQuery = stringQuery.IndexOf("</tr>");
                    while (indexQuery != -1)
                    {
                        stringQuery = stringQuery.Substring(indexQuery);
                        DateTime date;
                        date = new DateTime();
                        string element = "";
                        string country = "";
                        string city = "";

                        // Cells are read in order: date, time, office, country, event. Each value
                        // is the text between a cell's '>' and its '</td>'. Date and time are
                        // parsed with French culture, which reads day before month.
                        stringQuery = stringQuery.Substring(stringQuery.IndexOf("<td"));
                        stringQuery = stringQuery.Substring(stringQuery.IndexOf(">") + 1);
                        DateTimeOffset dateAux = DateTimeOffset.Parse(stringQuery.Substring(0, stringQuery.IndexOf("</td>")).Trim(), new CultureInfo("fr"));
                        date = dateAux.DateTime;

                        stringQuery = stringQuery.Substring(stringQuery.IndexOf("<td"));
                        stringQuery = stringQuery.Substring(stringQuery.IndexOf(">") + 1);
                        DateTimeOffset timeAux = DateTimeOffset.Parse(stringQuery.Substring(0, stringQuery.IndexOf("</td>")).Trim(), new CultureInfo("fr"));
                        // An exact midnight time is bumped by one minute: a parsed 00:00:30
                        // becomes 00:01:30, while 14:05:00 stays unchanged.
                        TimeSpan time = new TimeSpan(timeAux.Hour, timeAux.Hour == 0 && timeAux.Minute == 0 ? 1 : timeAux.Minute, timeAux.Second);
                        date = date.Date + time;

                        stringQuery = stringQuery.Substring(stringQuery.IndexOf("<td") + 1);
                        stringQuery = stringQuery.Substring(stringQuery.IndexOf(">") + 1);
                        city = stringQuery.Substring(0, stringQuery.IndexOf("</td>")).Trim();

                        stringQuery = stringQuery.Substring(stringQuery.IndexOf("<td") + 1);
                        stringQuery = stringQuery.Substring(stringQuery.IndexOf(">") + 1);
                        country = stringQuery.Substring(0, stringQuery.IndexOf("</td>")).Trim();

                        stringQuery = stringQuery.Substring(stringQuery.IndexOf("<td") + 1);
                        stringQuery = stringQuery.Substring(stringQuery.IndexOf(">") + 1);
                        element = stringQuery.Substring(0, stringQuery.IndexOf("</td>")).Trim();

                        // Coordinates are looked up from the text "country, office".
                        ClaseEstado estado = new ClaseEstado(element, date, await GetCoordinatesFromLugar(date, country + ", " + city));
                        estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(estado);

                        // Stops when the next '<tr>' lies past '</table>': with '<tr>' at 900 and
                        // '</table>' at 400, indexQuery becomes -1 and later tables are not read
                        // as events.
                        indexQuery = stringQuery.IndexOf("<tr>");
                        int lastTableIndex = stringQuery.IndexOf("</table>");
                        if (indexQuery > lastTableIndex)
                        {
                            indexQuery = -1;
                        }
                    }
                }
                else if (responseString.Contains("TrckMailArticleEvnt"))
                {
                    // Domestic items: the string is cut at "</table>" first, so the row search
                    // cannot run past this table. Dates here are parsed with French culture too.
                    string stringQuery = responseString.Substring(responseString.IndexOf("TrckMailArticleEvnt"));

                    stringQuery = stringQuery.Substring(0, stringQuery.IndexOf("</table>"));

                    // Domestic rows have four cells: date, time, office and event.
                    int indexQuery = stringQuery.IndexOf("</tr>");
                    while (indexQuery != -1)
                    {
                        stringQuery = stringQuery.Substring(indexQuery);
                        DateTime date;
                        date = new DateTime();
                        string element = "";
                        string city = "";

                        stringQuery = stringQuery.Substring(stringQuery.IndexOf("<td"));
                        stringQuery = stringQuery.Substring(stringQuery.IndexOf(">") + 1);
                        DateTimeOffset dateAux = DateTimeOffset.Parse(stringQuery.Substring(0, stringQuery.IndexOf("</td>")).Trim(), new CultureInfo("fr"));
                        date = dateAux.DateTime;

                        stringQuery = stringQuery.Substring(stringQuery.IndexOf("<td"));
                        stringQuery = stringQuery.Substring(stringQuery.IndexOf(">") + 1);
                        DateTimeOffset timeAux = DateTimeOffset.Parse(stringQuery.Substring(0, stringQuery.IndexOf("</td>")).Trim(), new CultureInfo("fr"));
                        TimeSpan time = new TimeSpan(timeAux.Hour, timeAux.Hour == 0 && timeAux.Minute == 0 ? 1 : timeAux.Minute, timeAux.Second);
                        date = date.Date + time;

                        stringQuery = stringQuery.Substring(stringQuery.IndexOf("<td") + 1);
                        stringQuery = stringQuery.Substring(stringQuery.IndexOf(">") + 1);
                        city = stringQuery.Substring(0, stringQuery.IndexOf("</td>")).Trim();

                        stringQuery = stringQuery.Substring(stringQuery.IndexOf("<td") + 1);
                        stringQuery = stringQuery.Substring(stringQuery.IndexOf(">") + 1);
                        element = stringQuery.Substring(0, stringQuery.IndexOf("</td>")).Trim();

                        ClaseEstado estado = new ClaseEstado(element, date, await GetCoordinatesFromLugar(date, city));
                        estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(estado);

                        // IndexOf returns -1 once the string, already cut at '</table>', has no
                        // more rows.
                        indexQuery = stringQuery.IndexOf("<tr>");
                    }
                }

                // The new events go to CheckEstados together with manualUpdate.
                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                // Releases the app-wide semaphore only if it was taken but not yet handed to the
                // dialog.
                if (semaphoreHeld)
                {
                    App.DialogPackageWebSemaphore.Release();
                }
                errorString = "ex: " + ex.ToString() + Environment.NewLine + errorString;
                error = -1;
            }
            // Cleared after both the normal path and the catch; the early returns inside try clear
            // it themselves.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is detected by the keyword "delivered" through the base IsDelivered.
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null when there are no events, otherwise the first entry in estados in its
            // current order.
            if (estados.Count <= 0) { return null; }
            return estados.First();
        }
    }
}
