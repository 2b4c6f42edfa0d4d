/*
 * Fetches a shipment page addressed by tracking number and postal code, reads the sender and
 * receiver details, and turns the history table into ClaseEstado entries. Update builds the URL
 * through ChangeDataURL, sends one GET with browser-style headers, and reads the body through
 * GetContent. The language of the page and the labels searched for both follow App.currentCulture,
 * so the two must change together. Sender and receiver parsing sits in its own try and may fail
 * quietly. The history table is parsed outside that try, so a malformed row fails the whole update
 * with error -1.
 */
using Android.App;
using Android.Content;
using Android.Views.InputMethods;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Net;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.Text;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverTransMission : ClaseDeliverParser
    {
        //PUBLIC METHODS

        public ClaseDeliverTransMission()
            : base(true, false, false, false, false, false)
        {
            Initialize();
        }

        /// <summary>
        /// The postal code goes to the base constructor with the name 'codPostal'; Initialize then
        /// uses it in the URL.
        /// </summary>
        public ClaseDeliverTransMission(string nombre, string numSeguimiento, string codPostal)
            : base(nombre, numSeguimiento, codPostal, "codPostal")
        {
            Initialize();
        }

        private void Initialize()
        {
            // The English page is requested unless the app culture is Dutch ("nl"). The labels searched
            // for in Update depend on this same choice.
            urlToNavigate = $"https://api.trans-mission.nl/tt/{numSeguimiento}/{codPostal}{(!Packages_Tracker.App.currentCulture.StartsWith("nl") ? "?language=english" : "")}";
            nombreProv = "Trans-Mission";
            pathImage = "ms-appx:///Assets/Icons/transmission-icon.png";
            providerColorBackground = "#FF1F3581";
            providerColorForeground = "#FFE32314";
        }

        /// <summary>
        /// Unlike Initialize, this drops the last three characters of the number, so 'ABC123456'
        /// becomes 'ABC123'. Update calls it, so requests always use the shortened form. A number
        /// shorter than three characters makes Substring throw, which Update catches as error -1.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = $"https://api.trans-mission.nl/tt/{numSeguimiento.Substring(0, numSeguimiento.Length - 3)}/{codPostal}{(!Packages_Tracker.App.currentCulture.StartsWith("nl") ? "?language=english" : "")}";
        }

        public override async System.Threading.Tasks.Task Update(bool manualUpdate = false)
        {
            // Without network the method returns at once with error -2 and isUpdating cleared,
            // leaving errorString and estados untouched.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                error = -2;
                isUpdating = false;
                return;
            }

            try
            {
                error = 0;
                isUpdating = true;
                isUpdated = false;

                HttpClientHandler handler = new HttpClientHandler();
                handler.AutomaticDecompression = DecompressionMethods.GZip;
                ChangeDataURL();
                // Nothing in this method clears errorString. Each run puts a postal-code line in
                // front and appends the page below, adding to what was already there.
                errorString = "CodPostal: " + codPostal + Environment.NewLine + errorString;

                HttpClient client = new HttpClient(handler);
                // These headers present the GET as a navigation from the site's shipment search
                // page.
                client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.7");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "document");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "navigate");
                client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");
                client.DefaultRequestHeaders.Add("Sec-Fetch-User", "?1");
                client.DefaultRequestHeaders.Add("Referer", "https://api.trans-mission.nl/search_shipment");

                HttpResponseMessage response = await client.GetAsync(urlToNavigate);
                // GetContent reads the body as UTF-8. An empty body counts as a failure with error
                // -1, whereas the other providers leave error at 0 in that case.
                string result = await GetContent(response, false, "UTF-8", false);
                if (string.IsNullOrEmpty(result))
                {
                    isUpdating = false;
                    error = -1;
                    return;
                }

                errorString += result;
                List<ClaseEstado> _estados = new List<ClaseEstado>();

                // Any missing label or tag throws into the empty catch. Fields assigned before the
                // failure keep their new values, and the rest keep their old ones.
                try
                {
                    // The Dutch labels match the Dutch page requested when the culture starts with
                    // 'nl'; any other culture gets the English page and English labels.
                    string senderLabel = Packages_Tracker.App.currentCulture.StartsWith("nl") ? "Afzender" : "Consignor";
                    string senderBlock = result.Substring(result.IndexOf(senderLabel));
                    senderBlock = senderBlock.Substring(senderBlock.IndexOf("<h4"));
                    senderBlock = senderBlock.Substring(senderBlock.IndexOf(">") + 1);
                    sender = senderBlock.Substring(0, senderBlock.IndexOf("</h4>")).Trim();
                    senderBlock = senderBlock.Substring(senderBlock.IndexOf("<address"));
                    senderBlock = senderBlock.Substring(senderBlock.IndexOf(">") + 1);
                    // Line-break tags are removed, and DeleteBlankSpaces tidies the remaining
                    // address text.
                    senderAddress = DeleteBlankSpaces(senderBlock.Substring(0, senderBlock.IndexOf("</address>")).Replace("<br/>", "").Replace("<br />", "").Trim());

                    string receiverLabel = Packages_Tracker.App.currentCulture.StartsWith("nl") ? "Geadresseerde" : "Delivery to";
                    string receiverBlock = result.Substring(result.IndexOf(receiverLabel));
                    receiverBlock = receiverBlock.Substring(receiverBlock.IndexOf("<h4"));
                    receiverBlock = receiverBlock.Substring(receiverBlock.IndexOf(">") + 1);
                    receiver = receiverBlock.Substring(0, receiverBlock.IndexOf("</h4>")).Trim();
                    receiverBlock = receiverBlock.Substring(receiverBlock.IndexOf("<address"));
                    receiverBlock = receiverBlock.Substring(receiverBlock.IndexOf(">") + 1);
                    receiverAddress = DeleteBlankSpaces(receiverBlock.Substring(0, receiverBlock.IndexOf("</address>")).Replace("<br/>", "").Replace("<br />", "").Trim());
                }
                catch
                {
                }

                // 'Historie' is searched for in both languages. If it is absent, -1 + 1 gives 0
                // and the scan starts from the top of the page.
                string stringConsulta = result.Substring(result.IndexOf("Historie") + 1);
                // Unlike the other scrapers, this first step looks for '<tr' rather than '</tr',
                // so the first pass starts at the first row after the marker.
                int index = stringConsulta.IndexOf("<tr");
                while (index != -1)
                {
                    stringConsulta = stringConsulta.Substring(index);
                    DateTime fecha = default(DateTime);

                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    // Date and time come from separate cells, both parsed with French culture,
                    // which puts the day before the month.
                    DateTimeOffset fechaDia = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("fr"));
                    fecha = fechaDia.DateTime;

                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    DateTimeOffset hora = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("fr"));
                    // A time of 00:00 is stored as 00:01; any other hour or minute is kept, and
                    // seconds are unchanged.
                    TimeSpan time = new TimeSpan(hora.Hour, hora.Hour == 0 && hora.Minute == 0 ? 1 : hora.Minute, hora.Second);
                    fecha = fecha.Date + time;

                    // The third and fourth cells are skipped; the fifth holds the description.
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    // No location is attached here, unlike the other providers, which look up
                    // coordinates from a place.
                    ClaseEstado estado = new ClaseEstado(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), fecha);
                    estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                    _estados.Add(estado);

                    // The loop goes on only while the next '<tr' comes before '</table'. If either
                    // is missing, the loop ends.
                    index = stringConsulta.IndexOf("<tr");
                    if (stringConsulta.IndexOf("</table") < index)
                        index = -1;
                }
                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                errorString = $"ex: {ex}{Environment.NewLine}{errorString}";
                error = -1;
            }
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Both the Dutch and the English word are passed, so either page language is matched.
            return IsDelivered(new List<string>() { "afgeleverd", "delivered" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null for an empty list, otherwise the first stored event.
            if (estados.Count <= 0)
                return null;
            return estados.First();
        }
    }
}
