/*
 * Scrapes the current status of a shipment from a carrier's HTML tracking page into a single
 * ClaseEstado. The page language is derived from App.currentCulture, and the same rule is repeated
 * in Initialize, ChangeDataURL and Update. Update requests the page twice with one client, adding
 * a Referer before the second request. It then cuts the date, description, location and remark out
 * of the last "current State" section by successive string searches and passes that one state to
 * CheckEstados. IsEntregado matches the status against a delivery keyword for each supported page
 * language.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Web;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDachser : ClaseDeliverParser
    {
        public ClaseDeliverDachser()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDachser(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // For example, "de-DE" becomes "de_DE" and is kept, while "nl-NL" gives "nl", which is
            // not in the list, so "en_GB" is used. A culture shorter than two characters makes
            // Substring throw.
            string culture = App.currentCulture.Replace("-", "_");
            string culture3 = culture.Substring(0, 2).ToLower();
            if (culture3 != "de" && culture3 != "es" && culture3 != "it" && culture3 != "fr" && culture3 != "pt")
            {
                culture = "en_GB";
            }
            urlToNavigate = "https://elogistics.dachser.com//shpdl/ShpDirectlinkPage?l=" + culture + "&c=18&n=" + numSeguimiento;
            nombreProv = "Dachser";

            pathImage = "ms-appx:///Assets/Icons/dachser-icon.png";
            providerColorBackground = "#FF005AA3";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            string culture = App.currentCulture.Replace("-", "_");
            string culture3 = culture.Substring(0, 2).ToLower();
            if (culture3 != "de" && culture3 != "es" && culture3 != "it" && culture3 != "fr" && culture3 != "pt")
            {
                culture = "en_GB";
            }
            urlToNavigate = "https://elogistics.dachser.com//shpdl/ShpDirectlinkPage?l=" + culture + "&c=18&n=" + numSeguimiento;
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();
                    string culture = App.currentCulture.Replace("-", "_");
                    string culture3 = culture.Substring(0, 2).ToLower();
                    if (culture3 != "de" && culture3 != "es" && culture3 != "it" && culture3 != "fr" && culture3 != "pt")
                    {
                        culture = "en_GB";
                    }
                    var handler = new HttpClientHandler
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    };

                    var client = new HttpClient(handler);

                    client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "elogistics.dachser.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The first response is never read. Only the second request, sent with a
                    // Referer pointing to the same page, is parsed.
                    HttpResponseMessage response11 = await client.GetAsync("https://elogistics.dachser.com//shpdl/ShpDirectlinkPage?l=" + culture + "&c=18&n=" + numSeguimiento);

                    client.DefaultRequestHeaders.Add("Referer", "https://elogistics.dachser.com//shpdl/ShpDirectlinkPage?l=" + culture + "&c=18&n=" + numSeguimiento);

                    HttpResponseMessage response4 = await client.GetAsync("https://elogistics.dachser.com//shpdl/ShpDirectlinkPage?l=" + culture + "&c=18&n=" + numSeguimiento);

                    var content = await GetContent(response4);
                    if (!string.IsNullOrEmpty(content))
                    {
                        errorString = content;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // LastIndexOf picks the final occurrence of the marker. If the marker is
                        // absent, -1 + 1 gives 0 and the search runs over the whole page.
                        string content2 = content.Substring(content.LastIndexOf("current State") + 1);
                        int pos = content2.IndexOf("fw-bold title");
                        content2 = content2.Substring(pos);

                        DateTime fechaDateTime = new DateTime();
                        string descripcion = "";
                        string observacion = "";
                        string lugar = "";

                        // Each IndexOf + 1 moves just past the found "<", so the next search finds
                        // the following tag. These two steps land on the second span, and the ">"
                        // step skips that span's attributes.
                        content2 = content2.Substring(content2.IndexOf("<span") + 1);
                        content2 = content2.Substring(content2.IndexOf("<span") + 1);
                        content2 = content2.Substring(content2.IndexOf(">") + 1);
                        // The date text loses its parentheses and is parsed with the page's
                        // two-letter language, for example "en" for en_GB.
                        fechaDateTime = DateTimeOffset.Parse(content2.Substring(0, content2.IndexOf("</span>")).Replace("(", "").Replace(")", "").Trim(), new CultureInfo(culture.Substring(0, 2))).DateTime;

                        content2 = content2.Substring(content2.IndexOf("ps-1 current-status") + 1);
                        content2 = content2.Substring(content2.IndexOf("<span") + 1);
                        content2 = content2.Substring(content2.IndexOf("<span") + 1);
                        content2 = content2.Substring(content2.IndexOf(">") + 1);
                        descripcion = content2.Substring(0, content2.IndexOf("</span>")).Trim();

                        content2 = content2.Substring(content2.IndexOf("fw-bold text-uppercase title") + 1);
                        content2 = content2.Substring(content2.IndexOf("<div") + 1);
                        content2 = content2.Substring(content2.IndexOf(">") + 1);
                        // Line breaks inside the location block become spaces, and
                        // DeleteBlankSpaces then tidies the spacing.
                        lugar = DeleteBlankSpaces(content2.Substring(0, content2.IndexOf("</div>")).Trim().Replace("\n", " "));

                        // The block after the next "fw-bold text-uppercase title" heading supplies
                        // the remark stored in observacion.
                        content2 = content2.Substring(content2.IndexOf("fw-bold text-uppercase title") + 1);
                        content2 = content2.Substring(content2.IndexOf("<div") + 1);
                        content2 = content2.Substring(content2.IndexOf(">") + 1);
                        observacion = content2.Substring(0, content2.IndexOf("</div>")).Trim();

                        // Only the current status is produced, so the list passed to CheckEstados
                        // always holds exactly one entry.
                        ClaseEstado estado = new ClaseEstado(descripcion, fechaDateTime, await GetCoordinatesFromLugar(fechaDateTime, lugar)) { observacion = observacion };
                        estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(estado);

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    // A missing marker gives Substring a -1 start or a negative length and throws,
                    // so a changed page layout ends here with error -1.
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
            // Covers English plus the five languages the page URL may request: German, Spanish,
            // French, Italian and Portuguese.
            List<string> estados = new List<string> { "delivered", "zugestellt", "entregado", "livré", "consegnato", "entregue" };
            return IsDelivered(estados);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the single stored state, or null when none is stored.
            return (estados.Count > 0) ? estados.First() : null;
        }
    }
}
