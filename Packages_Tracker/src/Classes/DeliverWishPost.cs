/*
 * Fetches WishPost tracking only after the user solves a captcha. Update downloads a captcha
 * image, saves it as a GIF named after id, then waits on App.DialogPackageWebSemaphore and shows a
 * DialogCaptcha. The dialog's Dismissed handler releases the semaphore. If the result is Ok with
 * non-empty text, it POSTs the number and captcha answer as JSON on the same HttpClient. It then
 * parses the checkpoints into ClaseEstado objects for CheckEstados. Show does not wait for the
 * user, so Update returns and clears isUpdating before the handler's request runs, and the handler
 * writes error and errorString later.
 */
using Android.App;
using Android.Webkit;
using AndroidX.Fragment.App;
using Newtonsoft.Json;
using Packages_Tracker;
using Packages_Tracker.Classes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    /// <summary>
    /// Parser for WishPost numbers; hasCaptcha and textBoxCaptcha mark it as needing a typed
    /// captcha answer.
    /// </summary>
    [DataContract]
    public class ClaseDeliverWishPost : ClaseDeliverParser
    {
        /// <summary>
        /// Kept as a field so the search POST made in the Dismissed handler uses the same client,
        /// and so the same handler and its cookies, as the captcha download.
        /// </summary>
        private HttpClient client;
        public ClaseDeliverWishPost() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverWishPost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// The navigation URL has no tracking number in it; the number is sent only in the search
        /// request body.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://www.wishpost.cn/welcome/#/tracking";
            nombreProv = "WishPost";
            pathImage = "ms-appx:///Assets/Icons/wishpost-icon.png";
            providerColorBackground = "#FF5DC7F1";
            providerColorForeground = "#FFFFFFFF";
            hasCaptcha = true;
            textBoxCaptcha = "deliverCaptcha";
        }

        /// <summary>
        /// Also re-sets the captcha flags, so they hold again after any other code changes them.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.wishpost.cn/welcome/#/tracking";
            hasCaptcha = true;
            textBoxCaptcha = "deliverCaptcha";
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                // Tracks whether this method still owns the semaphore wait, so the catch block
                // releases it only in that case.
                bool semaphoreHeld = false;
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    HttpClientHandler httpClientHandler = new() { AutomaticDecompression = DecompressionMethods.GZip };
                    ChangeDataURL();

                    client = new HttpClient(httpClientHandler);
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.wishpost.cn");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    client.DefaultRequestHeaders.Add("Referer", "https://www.wishpost.cn/welcome/");

                    // A new captcha image is requested on each update.
                    var senderImage = await client.GetAsync("https://www.wishpost.cn/get-new-captcha");
                    HttpContent myContentImage = senderImage.Content;

                    MemoryStream imageStream = new();
                    string imagePath = "";
                    // On a failed status imagePath stays empty, and Update then ends with error 0
                    // and no new states.
                    if (senderImage.IsSuccessStatusCode)
                    {
                        using (Stream imageStreamResult = await myContentImage.ReadAsStreamAsync())
                        {
                            await imageStreamResult.CopyToAsync(imageStream);
                            imageStream.Flush();
                            imagePath = FileOperations.CreateFile(id + ".gif", imageStream);
                        }
                    }

                    if (!string.IsNullOrEmpty(imagePath))
                    {
                        // Serializes captcha dialogs: a second parser waits here until the
                        // previous dialog's handler releases the semaphore.
                        await App.DialogPackageWebSemaphore.WaitAsync();
                        semaphoreHeld = true;

                        var fm = ((FragmentActivity)App.currentActivity).SupportFragmentManager;
                        var newCaptcha = new DialogCaptcha(imagePath, textBoxCaptcha);
                        newCaptcha.Dismissed += async delegate (object sender, DialogCaptchaEventArgs args)
                        {
                            // Released before the search request, so the next waiting dialog can
                            // open while this one's network call is still running.
                            App.DialogPackageWebSemaphore.Release(false);
                            try
                            {

                            // A cancelled dialog, a null args or empty text leaves estados
                            // unchanged and sets no error.
                            if (args != null)
                            {
                                if (args.Result == DialogCaptchaResult.Ok)
                                {
                                    var text = args.txtCaptchaText;
                                    if (!string.IsNullOrEmpty(text))
                                    {
                                        // Request body: an "ids[]" array holding the tracking
                                        // number, params_num 1, the api_name, and the typed
                                        // captcha text.
                                        StringContent body = new StringContent("{\"ids[]\":[\"" + numSeguimiento + "\"],\"params_num\":1,\"api_name\":\"tracking/search\",\"captcha\":\"" + text + "\"}", Encoding.UTF8, "application/json");
                                        var responsePost = await client.PostAsync("https://www.wishpost.cn/api/tracking/search", body);
                                        var myContentCurrent = responsePost.Content;

                                        string myContentCurrentString = null;
                                        var streamToReadFrom = await myContentCurrent.ReadAsStreamAsync();
                                        using (StreamReader reader = new StreamReader(streamToReadFrom))
                                        {
                                            myContentCurrentString = await reader.ReadToEndAsync();
                                        }

                                        if (!string.IsNullOrEmpty(myContentCurrentString))
                                        {
                                            errorString = myContentCurrentString;

                                            List<ClaseEstado> _estados = new();

                                            // The response keys its result by the tracking number.
                                            // Replacing every occurrence of the number with
                                            // "events" lets it deserialize into the fixed
                                            // WishPostData.events property.
                                            myContentCurrentString = myContentCurrentString.Replace(numSeguimiento, "events");
                                            PackageWishPost package = JsonConvert.DeserializeObject<PackageWishPost>(myContentCurrentString);
                                            // A missing data, events or checkpoints value throws
                                            // here and is caught by the handler's own catch.
                                            if (package != null && package.data.events.checkpoints.Count > 0)
                                            {
                                                foreach (WishPostCheckPoints item in package.data.events.checkpoints)
                                                {
                                                    bool translate = true;
                                                    DateTime currentDate = new();
                                                    currentDate = DateTimeOffset.Parse(item.date, new CultureInfo("en")).DateTime;

                                                    // The remark, if present, is appended in
                                                    // parentheses: status_desc "Delivered" with remark
                                                    // "Left at door" gives "Delivered (Left at door)".
                                                    string estadoDescription = string.IsNullOrEmpty(item.remark) ? item.status_desc : item.status_desc + " (" + item.remark + ")";
                                                    foreach (ClaseEstado estado in estados)
                                                    {
                                                        if (estado.fecha == currentDate)
                                                        {
                                                            // The stored description for the same timestamp is
                                                            // reused, and is translated only if it still
                                                            // contains characters in IsChinese's range.
                                                            translate = IsChinese(estado.estado);
                                                            estadoDescription = estado.estado;
                                                            break;
                                                        }
                                                    }

                                                    if (translate && IsChinese(estadoDescription))
                                                    {
                                                        try
                                                        {
                                                            estadoDescription = Packages_Tracker.Classes.ClaseTranslator.Translate(estadoDescription, "en");
                                                        }
                                                        catch { }
                                                    }

                                                    // No coordinates are attached here, unlike parsers
                                                    // that call GetCoordinatesFromLugar.
                                                    ClaseEstado currentEstado = new(estadoDescription, currentDate);
                                                    currentEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                                    _estados.Add(currentEstado);
                                                }
                                            }

                                            CheckEstados(_estados, manualUpdate);
                                        }
                                    }
                                }
                            }
                            }
                            catch (Exception ex)
                            {
                                // Runs after Update has returned, so these values appear on the
                                // object later than Update's own result.
                                errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                                error = -1;
                            }
                        };

                        // Once the dialog is shown, the Dismissed handler owns the release, so the
                        // flag is cleared to keep the outer catch from releasing a second time.
                        newCaptcha.Show(fm, "package_captcha");
                        semaphoreHeld = false;
                    }
                }
                catch (Exception ex)
                {
                    // Covers an exception between WaitAsync and Show, such as a failed cast of
                    // App.currentActivity, so the semaphore is not left taken.
                    if (semaphoreHeld)
                    {
                        App.DialogPackageWebSemaphore.Release(false);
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
            return estados.Last();
        }

        /// <summary>
        /// Delegates to the base with includeLastLocation set to false.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(includeLastLocation: false);
        }

        /// <summary>
        /// True if any character code lies in 8192 to 64045 inclusive. A plain ASCII string such as
        /// "Delivered" gives false, and a null text throws.
        /// </summary>
        public bool IsChinese(string text)
        {
            return text.Any(c => c >= 8192 && c <= 64045);
        }
    }

    /// <summary>
    /// Root of the search JSON after the number-to-"events" rewrite: data.events.checkpoints[] with
    /// remark, date and status_desc.
    /// </summary>
    public class PackageWishPost
    {
        public WishPostData data { get; set; }
    }
    public class WishPostData
    {
        public WishPostEvents events { get; set; }
    }
    public class WishPostEvents
    {
        public List<WishPostCheckPoints> checkpoints { get; set; }
    }
    public class WishPostCheckPoints
    {
        public string remark { get; set; }
        public string date { get; set; }
        public string status_desc { get; set; }
    }
}
