using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;

using Newtonsoft.Json;

using static Packages_Tracker.App;

namespace Classes
{
    /// <summary>
    /// eBay account of the user: OAuth sign-in (authorization code, then refresh token), the buyer's
    /// name and the won orders of the last days, read with the Trading API's GetMyeBayBuying.
    /// </summary>
    public static class ClaseEbayLogin
    {
        // The app's eBay OAuth keys (client id, client secret, RuName) are not in these files.
        private const string clientId = "";
        private const string clientSecret = "";
        private const string ruName = "";

        private const string scopes = "https://api.ebay.com/oauth/api_scope https://api.ebay.com/oauth/api_scope/commerce.identity.readonly";
        private const string tokenUrl = "https://api.ebay.com/identity/v1/oauth2/token";

        /// <summary>Cultures eBay's sign-in page is shown in.</summary>
        private static readonly string[] ebayCultures = { "en-US", "en-GB", "en-AU", "en-CA", "de-DE", "de-AT", "de-CH", "es-ES", "fr-FR", "fr-BE", "fr-CA", "it-IT", "nl-NL", "nl-BE", "pl-PL" };

        /// <summary>The eBay culture of the device's culture (same language and country, else same language), en-US by default.</summary>
        public static string GetEbayCultureFromLocalCulture()
        {
            string culture = currentCulture ?? "";
            return ebayCultures.FirstOrDefault(c => c.Equals(culture, StringComparison.OrdinalIgnoreCase))
                ?? ebayCultures.FirstOrDefault(c => culture.Length >= 2 && c.StartsWith(culture.Substring(0, 2), StringComparison.OrdinalIgnoreCase))
                ?? "en-US";
        }

        /// <summary>The sign-in page; after consent eBay sends the browser to the app's RuName URL with ?code=.</summary>
        public static string GetAuthorizeUrl(string culture) =>
            "https://auth.ebay.com/oauth2/authorize?client_id=" + Uri.EscapeDataString(clientId) + "&response_type=code&redirect_uri=" + Uri.EscapeDataString(ruName) +
            "&scope=" + Uri.EscapeDataString(scopes) + "&locale=" + culture;

        /// <summary>Exchanges the sign-in's code for the access and refresh tokens; null when eBay refuses.</summary>
        public static async Task<EbayTokenResponse> GetRefreshToken(string auth_code)
        {
            string result = await PostToken(new Dictionary<string, string>
            {
                { "grant_type", "authorization_code" },
                { "code", auth_code },
                { "redirect_uri", ruName }
            });
            return ReadToken(result, "GetRefreshToken");
        }

        /// <summary>
        /// A valid access token of the account: the stored one while it lasts (2 h from LastToken), else a new one
        /// got with the refresh token and stored. When eBay refuses, its error code ("invalid_grant": sign in again).
        /// </summary>
        public static async Task<string> GetAccessToken(DeliversServicesDB service)
        {
            if (DateTime.TryParse(service.LastToken, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime lastToken)
                && DateTime.UtcNow < lastToken.AddHours(2) && !string.IsNullOrEmpty(service.AccessToken))
                return IO.Decrypt(service.AccessToken, service.UserName);

            string refreshToken = string.IsNullOrEmpty(service.RefreshToken) ? "" : IO.Decrypt(service.RefreshToken, service.UserName);
            string result = await PostToken(new Dictionary<string, string>
            {
                { "grant_type", "refresh_token" },
                { "refresh_token", refreshToken },
                { "scope", scopes }
            });

            EbayTokenResponse token = ReadToken(result, "GetAccessToken");
            if (token == null)
                return JsonConvert.DeserializeObject<EbayTokenResponseError>(result)?.error ?? "invalid_grant";

            string lastAccess = DateTime.UtcNow.ToString("s");
            ClaseDB.UpdateService(service.User, service.UserName, lastAccess, IO.Encrypt(token.access_token, service.UserName));
            service.LastToken = lastAccess;
            service.AccessToken = IO.Encrypt(token.access_token, service.UserName);
            return token.access_token;
        }

        /// <summary>The signed-in buyer; null when eBay refuses.</summary>
        public static async Task<EbayUser> GetUserData(string access_token)
        {
            using HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", access_token);
            client.DefaultRequestHeaders.Add("User-Agent", agent);

            HttpResponseMessage response = await client.GetAsync("https://apiz.ebay.com/commerce/identity/v1/user/");
            string result = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                AddToLog(errorSB.eBay, errorType.ERROR, $"ClaseEbayLogin.GetUserData{Environment.NewLine}{(int)response.StatusCode}: {result}", true, true);
                return null;
            }
            return JsonConvert.DeserializeObject<EbayUser>(result);
        }

        /// <summary>The account's won orders of the last 30 days, one parcel per order line; empty on any failure.</summary>
        public static async Task<List<ClaseDeliverEbay>> GetOrders(DeliversServicesDB service)
        {
            try
            {
                string accessToken = await GetAccessToken(service);

                using HttpClient client = new HttpClient(new HttpClientHandler() { AutomaticDecompression = System.Net.DecompressionMethods.GZip });
                client.DefaultRequestHeaders.Add("User-Agent", agent);
                client.DefaultRequestHeaders.Add("X-EBAY-API-CALL-NAME", "GetMyeBayBuying");
                client.DefaultRequestHeaders.Add("X-EBAY-API-COMPATIBILITY-LEVEL", "1177");
                client.DefaultRequestHeaders.Add("X-EBAY-API-IAF-TOKEN", accessToken);
                client.DefaultRequestHeaders.Add("X-EBAY-API-SITEID", "0");

                StringContent content = new StringContent("<?xml version=\"1.0\" encoding=\"utf-8\"?><GetMyeBayBuyingRequest xmlns=\"urn:ebay:apis:eBLBaseComponents\">" +
                    "<WonList><Include>true</Include><DurationInDays>30</DurationInDays></WonList><ErrorLanguage>en_US</ErrorLanguage></GetMyeBayBuyingRequest>", Encoding.UTF8, "application/xml");
                HttpResponseMessage response = await client.PostAsync("https://api.ebay.com/ws/api.dll", content);

                return ReadOrders(await response.Content.ReadAsStringAsync(), service);
            }
            catch (Exception ex)
            {
                AddToLog(errorSB.eBay, errorType.ERROR, $"ClaseEbayLogin.GetOrders{Environment.NewLine}{ex}", true, true);
                return new List<ClaseDeliverEbay>();
            }
        }

        /// <summary>
        /// The parcels of a GetMyeBayBuying answer: each transaction (alone or inside an order) gives one, with its
        /// OrderLineItemID as tracking number and order number, its item title as name and its CreatedDate.
        /// </summary>
        public static List<ClaseDeliverEbay> ReadOrders(string xml, DeliversServicesDB service)
        {
            EbayListOrdersXML list;
            XmlSerializer serializer = new XmlSerializer(typeof(EbayListOrdersXML));
            using (TextReader reader = new StringReader(xml))
                list = (EbayListOrdersXML)serializer.Deserialize(reader);

            List<ClaseDeliverEbay> orders = new List<ClaseDeliverEbay>();
            foreach (EbayListOrdersOrderTransaction entry in list.wonList.orderTransactionArray.orderTransaction)
            {
                List<EbayListOrdersTransaction> transactions = entry.order.transactionArray.transaction.ToList();
                transactions.Add(entry.transaction);

                foreach (EbayListOrdersTransaction transaction in transactions.Where(t => !string.IsNullOrEmpty(t.orderLineItemId)))
                {
                    orders.Add(new ClaseDeliverEbay(transaction.item.title ?? transaction.orderLineItemId, transaction.orderLineItemId)
                    {
                        user = service.User,
                        userService = service.User,
                        cultureService = service.Culture,
                        orderNumberService = transaction.orderLineItemId,
                        orderDate = string.IsNullOrEmpty(transaction.createdDate) ? DateTime.Now :
                            DateTimeOffset.Parse(transaction.createdDate, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).DateTime
                    });
                }
            }
            return orders;
        }

        private static async Task<string> PostToken(Dictionary<string, string> form)
        {
            using HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(clientId + ":" + clientSecret)));
            HttpResponseMessage response = await client.PostAsync(tokenUrl, new FormUrlEncodedContent(form));
            return await response.Content.ReadAsStringAsync();
        }

        /// <summary>The token of an answer, null (and a log entry) when the answer is eBay's error.</summary>
        private static EbayTokenResponse ReadToken(string result, string from)
        {
            EbayTokenResponse token = JsonConvert.DeserializeObject<EbayTokenResponse>(result);
            if (token == null || string.IsNullOrEmpty(token.access_token))
            {
                AddToLog(errorSB.eBay, errorType.ERROR, $"ClaseEbayLogin.{from}{Environment.NewLine}{result}", true, true);
                return null;
            }
            return token;
        }
    }
}
