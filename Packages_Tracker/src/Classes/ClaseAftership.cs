using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Classes
{
    /// <summary>
    /// Client of the AfterShip tracking API, through which several carriers are tracked: a number
    /// is registered once with CreateTracking, then read with GetTracking. Both return the
    /// server's JSON answer ("" when the request fails).
    /// </summary>
    public static class ClaseAftership
    {
        private const string urlApi = "https://api.aftership.com/v4/trackings";

        /// <summary>The account key the API asks for; the project's key is not part of these files.</summary>
        private static readonly string apiKey = "";

        private static HttpClient GetClient()
        {
            var client = new HttpClient();
            client.DefaultRequestHeaders.Add("aftership-api-key", apiKey);
            client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
            return client;
        }

        public static async Task<string> CreateTracking(string courier, string numSeguimiento, string lang)
        {
            string body = JsonConvert.SerializeObject(new { tracking = new { slug = courier, tracking_number = numSeguimiento, language = lang } });
            using var client = GetClient();
            var response = await client.PostAsync(urlApi, new StringContent(body, Encoding.UTF8, "application/json"));
            return await response.Content.ReadAsStringAsync();
        }

        public static async Task<string> GetTracking(string courier, string numSeguimiento, string lang)
        {
            using var client = GetClient();
            var response = await client.GetAsync(urlApi + "/" + courier + "/" + numSeguimiento + "?lang=" + lang);
            return response.IsSuccessStatusCode ? await response.Content.ReadAsStringAsync() : "";
        }
    }
}
