/*
 * Sends one string to the Microsoft Translator REST API (version 3.0) and returns the translated
 * text, or the input unchanged when the reply can't be parsed. The request body is a one-element
 * JSON array holding the text. The reply is deserialized into the two small classes below, whose
 * property names match the JSON keys of a translation response.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace Packages_Tracker.Classes
{
    public static class ClaseTranslator
    {
        private static string host = "https://api.cognitive.microsofttranslator.com";
        private static string route = "/translate?api-version=3.0&to=";
        private static string subscriptionKey = "YOUR_TRANSLATOR_SUBSCRIPTION_KEY";

        public static string Translate(string text, string cultureCode)
        {
            object[] body = new object[] { new { Text = text } }; 
            var requestBody = JsonConvert.SerializeObject(body);

            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage())
            {
                // Build the request.
                request.Method = HttpMethod.Post;
                // cultureCode is appended as is as the target language, e.g. "es" gives
                // .../translate?api-version=3.0&to=es.
                request.RequestUri = new System.Uri(host + route + cultureCode);
                request.Content = new StringContent(requestBody, Encoding.UTF8, "application/json");
                request.Headers.Add("Ocp-Apim-Subscription-Key", subscriptionKey);
                
                // Send the request and get response.
                HttpResponseMessage response = client.SendAsync(request).Result;
                // Read response as a string.
                string result = response.Content.ReadAsStringAsync().Result;

                try
                {
                    List<JSONTranslation> deserializedOutput = JsonConvert.DeserializeObject<List<JSONTranslation>>(result);
                    // Takes the first translation of the first input element. A reply that isn't a
                    // JSON array, or an empty list, throws and is caught below.
                    return deserializedOutput[0].translations[0].text;
                }
                catch 
                {
                    return text;
                }
            }

        }
    }

    public class JSONTranslation
    {
        public List<JSONTranslationTranslations> translations { get; set; }
    }

    public class JSONTranslationTranslations
    {
        public string text { get; set; }
        public string to { get; set; }
    }


}
