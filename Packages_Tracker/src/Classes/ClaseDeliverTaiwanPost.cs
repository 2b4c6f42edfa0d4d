/*
 * Tracks a Taiwan Post parcel through a query that needs a captcha the user solves. Update opens a
 * session with two preload GETs, downloads a captcha image tied to a fresh uuid, saves it to a
 * file and shows DialogCaptcha. The real query runs later in the dialog's dismiss handler, using
 * the same HttpClient, cookies and uuid. The JSON reply comes in one of two layouts, host_rs.ITEM
 * or list[0].events, and each entry becomes a ClaseEstado passed to CheckEstados. A shared
 * semaphore keeps the dialog from opening while another holds it.
 */
using AndroidX.Fragment.App;
using Newtonsoft.Json;
using Packages_Tracker;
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
    [DataContract]
    public class ClaseDeliverTaiwanPost : ClaseDeliverParser
    {
        public ClaseDeliverTaiwanPost() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverTaiwanPost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "http://postserv.post.gov.tw/pstmail/main_mail.html?targetTxn=EB500201";
            nombreProv = "Taiwan Post";
            pathImage = "ms-appx:///Assets/Icons/taiwanpost-icon.png";
            providerColorBackground = "#FF1E44A4";
            providerColorForeground = "#FFFF0000";
            // These mark the provider as needing a captcha, and textBoxCaptcha is the name handed
            // to DialogCaptcha for its input box.
            hasCaptcha = true;
            textBoxCaptcha = "deliverCaptcha";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://postserv.post.gov.tw/pstmail/main_mail.html?targetTxn=EB500201";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();
                    var httpClientHandler = new HttpClientHandler
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    };
                    // The cookie container on the handler lets the session cookies from the two
                    // preload requests carry over to the captcha download and the later POST.
                    var cookieContainer = new CookieContainer();
                    //STEP 1: PRE-CARGAR
                    var client = new HttpClient(httpClientHandler);
                    httpClientHandler.CookieContainer = cookieContainer;
                    client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "postserv.post.gov.tw");
                    client.DefaultRequestHeaders.Add("Referer", "http://postserv.post.gov.tw/pstmail/main_mail.html?targetTxn=EB500201");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    await client.GetAsync("http://postserv.post.gov.tw/pstmail/SessionServlet");
                    await client.GetAsync("http://postserv.post.gov.tw/pstmail/assets/txn/EB500201/EB500201.html?s2h");

                    //AQUI SE EXTRAE LA FOTO
                    var uuid = Guid.NewGuid().ToString();
                    HttpResponseMessage image1 = await client.GetAsync("http://postserv.post.gov.tw/pstmail/jcaptcha?uuid=" + uuid);
                    HttpContent imageContent = image1.Content;
                    var imageStream = new MemoryStream();
                    string imagePath = "";
                    // If the image request fails, imagePath stays empty, no dialog is shown, and
                    // Update ends with error 0 without querying.
                    if (image1.IsSuccessStatusCode)
                    {                        
                        using (var httpStream = await imageContent.ReadAsStreamAsync())
                        {
                            await httpStream.CopyToAsync(imageStream);
                            imageStream.Flush();
                            imagePath = FileOperations.CreateFile(id + ".gif", imageStream);
                        }
                    }
                    if (!String.IsNullOrEmpty(imagePath))
                    {
                        // The semaphore is held from here until the dialog is dismissed, so a
                        // second caller waits at this point while a captcha dialog is open.
                        await App.DialogPackageWebSemaphore.WaitAsync();
                        FragmentManager fragManager;
                        try
                        {
                            // If the current activity cannot be cast to FragmentActivity, the
                            // semaphore is released before rethrowing so later captcha dialogs are
                            // not blocked, and the outer catch sets error -1.
                            fragManager = ((FragmentActivity)App.currentActivity).SupportFragmentManager;
                        }
                        catch
                        {
                            App.DialogPackageWebSemaphore.Release();
                            throw;
                        }
                        DialogCaptcha dialog = new DialogCaptcha(imagePath, textBoxCaptcha);
                        // The query runs in the dismiss handler, after Update has already returned
                        // and set isUpdating to false. An exception here is outside the try above,
                        // so the handler catches it itself.
                        dialog.Dismissed += new DialogCaptcha.DialogCaptchaEventHandler(async (sender, args) =>
                        {
                            // Releasing first lets the next waiting dialog go ahead even if the
                            // query below throws.
                            App.DialogPackageWebSemaphore.Release();
                            try
                            {
                            if (args != null)
                            {
                                // A cancelled dialog or an empty answer skips the query and leaves
                                // the existing states untouched.
                                if (args.Result == DialogCaptchaResult.Ok && !String.IsNullOrEmpty(args.txtCaptchaText))
                                {
                                    client.DefaultRequestHeaders.Add("Origin", "https://postserv.post.gov.tw");
                                    // The JSON body carries the tracking number as MAILNO, the
                                    // uuid from the image request, the typed captcha and a page
                                    // size of 10.
                                    var content = new StringContent("{\"header\":{\"InputVOClass\":\"com.systex.jbranch.app.server.post.vo.EB500201InputVO\",\"TxnCode\":\"EB500201\",\"BizCode\":\"query\",\"StampTime\":true,\"SupvPwd\":\"\",\"TXN_DATA\":{ },\"SupvID\":\"\",\"CustID\":\"\",\"REQUEST_ID\":\"\",\"ClientTransaction\":true,\"DevMode\":false,\"SectionID\":\"esoaf\"},\"body\":{\"MAILNO\":\"" + numSeguimiento + "\",\"uuid\":\"" + uuid + "\",\"captcha\":\"" + args.txtCaptchaText + "\",\"pageCount\":10}}", Encoding.UTF8, "application/json");
                                    HttpResponseMessage response = await client.PostAsync("https://postserv.post.gov.tw/pstmail/EsoafDispatcher", content);
                                    string html = await GetContent(response, false, "UTF-8");
                                    if (!String.IsNullOrEmpty(html))
                                    {
                                        errorString = html;
                                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                                        // The key "event" is renamed to "events" to match
                                        // TaiwanPostList.events. Replace affects every occurrence
                                        // of the substring, values included.
                                        List<PackageTaiwanPost> package = JsonConvert.DeserializeObject<List<PackageTaiwanPost>>(html.Replace("event", "events"));
                                        if (package != null && package.Count > 0)
                                        {
                                            // The first element decides the layout: host_rs.ITEM
                                            // is used when host_rs is present, otherwise the
                                            // events of the first entry in list.
                                            if (package.First().body.host_rs != null)
                                            {
                                                foreach (TaiwanPostItem item in package.First().body.host_rs.ITEM)
                                                {
                                                    string dateConver = item.DATIME;
                                                    // Separators are inserted from the right so the
                                                    // earlier positions stay valid. A value like
                                                    // "12Mar2024153000" would become "12 Mar 2024
                                                    // 15:30:00"; the part after the last space is the
                                                    // time and the rest is the date.
                                                    dateConver = dateConver.Insert(13, ":");
                                                    dateConver = dateConver.Insert(11, ":");
                                                    dateConver = dateConver.Insert(9, " ");
                                                    dateConver = dateConver.Insert(5, " ");
                                                    dateConver = dateConver.Insert(2, " ");
                                                    string hour = dateConver.Substring(dateConver.LastIndexOf(" ") + 1);
                                                    dateConver = dateConver.Substring(0, dateConver.LastIndexOf(" "));
                                                    DateTimeOffset resultado1 = DateTimeOffset.Parse(dateConver, new CultureInfo("en"));
                                                    DateTime result = resultado1.DateTime;
                                                    DateTimeOffset resultado = DateTimeOffset.Parse(hour, new CultureInfo("en"));
                                                    TimeSpan tiempo = new TimeSpan();
                                                    // The time comes from a separate parse of the time
                                                    // part. A time of exactly midnight gets its minute
                                                    // set to 1, so 00:00:30 is stored as 00:01:30.
                                                    tiempo = new TimeSpan(resultado.Hour, resultado.Hour == 0 && resultado.Minute == 0 ? 1 : resultado.Minute, resultado.Second);
                                                    result = result.Date + tiempo;
                                                    // EXCHNO is trimmed and used as the place for the
                                                    // coordinate lookup.
                                                    ClaseEstado elemento = new ClaseEstado(state: item.STATUS, hora: result, coords: await GetCoordinatesFromLugar(result, item.EXCHNO.Trim()));
                                                    _estados.Add(elemento);
                                                    elemento.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                                }
                                            }
                                            else if(package.First().body.list != null && package.First().body.list.Count > 0)
                                            {
                                                foreach (TaiwanPostEvent item in package.First().body.list.First().events)
                                                {
                                                    DateTime result = new DateTime();
                                                    // In the list layout, proc_datetime is parsed whole
                                                    // with English culture, and dest is the place.
                                                    result = DateTimeOffset.Parse(item.proc_datetime, new CultureInfo("en")).DateTime;
                                                    ClaseEstado elemento = new ClaseEstado(state: item.status, hora: result, coords: await GetCoordinatesFromLugar(result, item.dest));
                                                    _estados.Add(elemento);
                                                    elemento.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                                }
                                            }
                                        }
                                        CheckEstados(_estados, manualUpdate);
                                    }
                                }
                            }
                            }
                            catch (Exception ex)
                            {
                                errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                                error = -1;
                            }
                        });
                        dialog.Show(fragManager, "package_captcha");
                    }
                }
                catch (Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            // This runs as soon as the dialog is shown, before the user answers.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>
            {
                "delivered"
            }, null);
        }

        /// <summary>
        /// The newest state is taken as the first entry, with null for an empty list.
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

    /// <summary>
    /// These classes mirror both reply layouts; the captcha query fills one of host_rs or list, and
    /// only the fields read above are declared.
    /// </summary>
    public class PackageTaiwanPost
    {
        public TaiwanPostBody body { get; set; }
    }

    public class TaiwanPostBody
    {
        public TaiwanPostHostRs host_rs { get; set; }

        public List<TaiwanPostList> list { get; set; }
    }

    public class TaiwanPostHostRs
    {
        public List<TaiwanPostItem> ITEM { get; set; }
    }

    public class TaiwanPostItem
    {
        public string EXCHNO { get; set; }

        public string STATUS { get; set; }

        public string DATIME { get; set; }
    }

    public class TaiwanPostList
    {
        public List<TaiwanPostEvent> events { get; set; }
    }

    public class TaiwanPostEvent
    {
        public string proc_datetime { get; set; }

        public string dest { get; set; }

        public string status { get; set; }
    }
}
