using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using static Packages_Tracker.App;

namespace Classes
{
    /// <summary>
    /// Amazon account of the user. Amazon has no order API here: the order list page of the shop
    /// (www.amazon.{Culture}) is read with the session cookies kept in the account, and every
    /// "track package" link on it becomes a parcel. When Amazon asks for a one-time code instead,
    /// its form values go to App.amazonOTPParameters and the list is empty.
    /// </summary>
    public static class ClaseAmazonLogin
    {
        /// <summary>Cookie name (or its start; Amazon ends some with the shop, "at-main", "at-acbes") of each stored field.</summary>
        private static readonly (string name, Func<DeliversServicesDB, string> get, Action<DeliversServicesDB, string> set)[] cookies =
        {
            ("at-", s => s.AtAcb, (s, v) => s.AtAcb = v),
            ("sess-at-", s => s.SessAtAcb, (s, v) => s.SessAtAcb = v),
            ("csm-hit", s => s.CsmHit, (s, v) => s.CsmHit = v),
            ("lc-", s => s.LcAcb, (s, v) => s.LcAcb = v),
            ("session-id-time", s => s.SessionIdTime, (s, v) => s.SessionIdTime = v),
            ("session-id", s => s.SessionId, (s, v) => s.SessionId = v),
            ("session-token", s => s.SessionToken, (s, v) => s.SessionToken = v),
            ("sst-", s => s.SstAcb, (s, v) => s.SstAcb = v),
            ("ubid-", s => s.UbidAcb, (s, v) => s.UbidAcb = v),
            ("x-", s => s.XAcb, (s, v) => s.XAcb = v),
            ("i18n-prefs", s => s.i18nprefs, (s, v) => s.i18nprefs = v),
        };

        /// <summary>Culture of the dates on each shop's pages.</summary>
        private static readonly Dictionary<string, string> shopCultures = new Dictionary<string, string>
        {
            { "com", "en-US" }, { "co.uk", "en-GB" }, { "ca", "en-CA" }, { "com.au", "en-AU" }, { "de", "de-DE" }, { "es", "es-ES" },
            { "fr", "fr-FR" }, { "it", "it-IT" }, { "nl", "nl-NL" }, { "pl", "pl-PL" }, { "se", "sv-SE" }, { "com.mx", "es-MX" }, { "com.br", "pt-BR" }
        };

        public static string GetUrl(string culture) => "https://www.amazon." + culture;

        /// <summary>The orders of the account's order list (filter as Amazon names it, e.g. "last30"); empty on any failure.</summary>
        public static async Task<List<ClaseDeliverAmazonLogistics>> GetOrders(DeliversServicesDB service, string filter)
        {
            try
            {
                using HttpClient client = GetClient(service);
                HttpResponseMessage response = await client.GetAsync(GetUrl(service.Culture) + "/gp/your-account/order-history?orderFilter=" + filter);
                KeepCookies(service, response);
                string html = await response.Content.ReadAsStringAsync();

                if (html.Contains("name=\"otpCode\""))
                {
                    amazonOTPParameters = new AmazonOTPParameters
                    {
                        appAction = GetInput(html, "appAction"),
                        appActionToken = GetInput(html, "appActionToken"),
                        openid_return_to = GetInput(html, "openid.return_to"),
                        prevRID = GetInput(html, "prevRID"),
                        workflowState = GetInput(html, "workflowState"),
                        mfaReferer = response.RequestMessage?.RequestUri?.ToString(),
                        dialogText = WebUtility.HtmlDecode(Regex.Match(html, "<form[^>]*name=\"signIn\".*?<p[^>]*>\\s*(?<text>[^<]+?)\\s*</p>", RegexOptions.Singleline).Groups["text"].Value)
                    };
                    AddToLog(errorSB.Amazon, errorType.INFO, "ClaseAmazonLogin.GetOrders ---- one-time code asked", true, true);
                    return new List<ClaseDeliverAmazonLogistics>();
                }

                return ReadOrders(html, service);
            }
            catch (Exception ex)
            {
                AddToLog(errorSB.Amazon, errorType.ERROR, $"ClaseAmazonLogin.GetOrders{Environment.NewLine}{ex}", true, true);
                return new List<ClaseDeliverAmazonLogistics>();
            }
        }

        /// <summary>Sends the one-time code with the form values of App.amazonOTPParameters, then reads the orders.</summary>
        public static async Task<List<ClaseDeliverAmazonLogistics>> GetOrdersOTP(DeliversServicesDB service, string otpCode, string filter)
        {
            try
            {
                AmazonOTPParameters otp = amazonOTPParameters ?? new AmazonOTPParameters();
                amazonOTPParameters = null;

                using HttpClient client = GetClient(service);
                if (!string.IsNullOrEmpty(otp.mfaReferer))
                    client.DefaultRequestHeaders.Referrer = new Uri(otp.mfaReferer);
                HttpResponseMessage response = await client.PostAsync(GetUrl(service.Culture) + "/ap/signin", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "appAction", otp.appAction ?? "" },
                    { "appActionToken", otp.appActionToken ?? "" },
                    { "openid.return_to", otp.openid_return_to ?? "" },
                    { "prevRID", otp.prevRID ?? "" },
                    { "workflowState", otp.workflowState ?? "" },
                    { "otpCode", otpCode },
                    { "rememberDevice", "true" }
                }));
                KeepCookies(service, response);
            }
            catch (Exception ex)
            {
                AddToLog(errorSB.Amazon, errorType.ERROR, $"ClaseAmazonLogin.GetOrdersOTP{Environment.NewLine}{ex}", true, true);
                return new List<ClaseDeliverAmazonLogistics>();
            }

            return await GetOrders(service, filter);
        }

        /// <summary>Stores in the account the cookies of a "name=value; name=value" string (a sign-in page's cookies).</summary>
        public static void SetCookies(DeliversServicesDB service, string cookieHeader)
        {
            foreach (string pair in (cookieHeader ?? "").Split(';').Select(p => p.Trim()).Where(p => p.Contains('=')))
                cookies.FirstOrDefault(c => pair.StartsWith(c.name)).set?.Invoke(service, pair);
        }

        /// <summary>
        /// The orders of an order list page: one per "track package" link (ship-track?itemId=..&amp;orderId=..),
        /// dated with the last date written before the link.
        /// </summary>
        public static List<ClaseDeliverAmazonLogistics> ReadOrders(string html, DeliversServicesDB service)
        {
            CultureInfo culture = new CultureInfo(shopCultures.TryGetValue(service.Culture ?? "", out string name) ? name : "en-US");
            List<ClaseDeliverAmazonLogistics> orders = new List<ClaseDeliverAmazonLogistics>();

            foreach (Match link in Regex.Matches(html, "href=\"(?<url>[^\"]*ship-track\\?[^\"]*)\""))
            {
                string url = WebUtility.HtmlDecode(link.Groups["url"].Value);
                if (!url.StartsWith("http"))
                    url = GetUrl(service.Culture) + url;
                string orderId = Regex.Match(url, "orderI[dD]=(?<id>[^&]*)").Groups["id"].Value;

                DateTime orderDate = DateTime.Today;
                foreach (Match text in Regex.Matches(html.Substring(0, link.Index), ">\\s*(?<text>[^<>]{6,40}?)\\s*<"))
                    if (DateTime.TryParse(text.Groups["text"].Value, culture, DateTimeStyles.None, out DateTime date))
                        orderDate = date;

                orders.Add(new ClaseDeliverAmazonLogistics("Amazon " + orderId, url)
                {
                    userService = service.User,
                    cultureService = service.Culture,
                    orderNumberService = orderId,
                    orderDate = orderDate
                });
            }
            return orders;
        }

        /// <summary>A client that sends the account's cookies itself (Amazon's pages answer browsers only).</summary>
        private static HttpClient GetClient(DeliversServicesDB service)
        {
            HttpClient client = new HttpClient(new HttpClientHandler() { UseCookies = false, AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate });
            client.DefaultRequestHeaders.Add("User-Agent", agent);
            string cookieHeader = string.Join("; ", cookies.Select(c => c.get(service)).Where(v => !string.IsNullOrEmpty(v)));
            if (cookieHeader.Length > 0)
                client.DefaultRequestHeaders.Add("Cookie", cookieHeader);
            return client;
        }

        /// <summary>Keeps the cookies Amazon renews in the account and stores them.</summary>
        private static void KeepCookies(DeliversServicesDB service, HttpResponseMessage response)
        {
            if (!response.Headers.TryGetValues("Set-Cookie", out IEnumerable<string> values))
                return;
            SetCookies(service, string.Join("; ", values.Select(v => v.Split(';')[0])));
            ClaseDB.UpdateService(service);
        }

        private static string GetInput(string html, string name) =>
            WebUtility.HtmlDecode(Regex.Match(html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*value=\"(?<value>[^\"]*)\"").Groups["value"].Value);
    }
}
