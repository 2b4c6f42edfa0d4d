/*
 * Scrapes the Iloxx ASP.NET tracking page in two requests. A GET reads the hidden form fields, and
 * a POST sends them back with the tracking number as an async postback. The POST response is then
 * walked by plain string search. Each block marked ContentPlaceHolder1_repTrackingStatus gives
 * three spans, which hold the date, the time and the description. These become ClaseEstado entries
 * passed to CheckEstados, with error 0, -1 or -2 as in the other providers.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverIllox : ClaseDeliverParser
    {
        public ClaseDeliverIllox() : base(false) { Initialize(); }
        public ClaseDeliverIllox(string nombre, string numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

        private void Initialize()
        {
            // The URL embeds numSeguimiento, and Update calls ChangeDataURL first so it follows
            // the current number.
            urlToNavigate = "https://www.iloxx.de/net/einzelversand/tracking.aspx?ix=" + numSeguimiento;
            nombreProv = "Iloxx";
            pathImage = "ms-appx:///Assets/Icons/illox-icon.png";
            providerColorBackground = "#FFFF6600";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.iloxx.de/net/einzelversand/tracking.aspx?ix=" + numSeguimiento;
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

                    // A new handler and client are built on each Update, and they decompress gzip
                    // and deflate bodies.
                    HttpClientHandler httpClientHandler = new HttpClientHandler();
                    httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                    HttpClient httpClient = new HttpClient(httpClientHandler);

                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    httpClient.DefaultRequestHeaders.Add("Host", "www.iloxx.de");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // This GET only supplies the hidden field values for the form below, and its
                    // status code is not checked.
                    HttpContent content = (await httpClient.GetAsync("https://www.iloxx.de/net/einzelversand/tracking.aspx?ix=" + numSeguimiento)).Content;

                    string paginahtml = null;

                    using (StreamReader reader = new StreamReader(await content.ReadAsStreamAsync()))
                    {
                        paginahtml = await reader.ReadToEndAsync();
                    }

                    // Referer is added after the GET, so only the POST sends it.
                    httpClient.DefaultRequestHeaders.Add("Referer", "https://www.iloxx.de/helpandcontact/tracking.aspx?ix=" + numSeguimiento);

                    // The form repeats a WebForms async postback: the ScriptManager pair, the
                    // tracking button as event target, the state fields copied from the GET page,
                    // the number in txtTrackingNo, and __ASYNCPOST set to true.
                    var values = new[]
                    {
                    new KeyValuePair<string, string>("ctl00$ScriptManager1", "ctl00$ContentPlaceHolder1$upTrakcing|ctl00$ContentPlaceHolder1$btnTrackingNo"),
                    new KeyValuePair<string, string>("__EVENTTARGET", "ctl00$ContentPlaceHolder1$btnTrackingNo"),
                    new KeyValuePair<string, string>("__EVENTARGUMENT", GetValueFromInput(paginahtml, "__EVENTARGUMENT")),
                    new KeyValuePair<string, string>("__VIEWSTATE", GetValueFromInput(paginahtml, "__VIEWSTATE")),
                        new KeyValuePair<string, string>("__VIEWSTATEGENERATOR", GetValueFromInput(paginahtml, "__VIEWSTATEGENERATOR")),
                        new KeyValuePair<string, string>("__SCROLLPOSITIONX", "0"),
                        new KeyValuePair<string, string>("__SCROLLPOSITIONY", "0"),
                        new KeyValuePair<string, string>("__EVENTVALIDATION", GetValueFromInput(paginahtml, "__EVENTVALIDATION")),
                        new KeyValuePair<string, string>("ctl00$txtUserName", ""),
                        new KeyValuePair<string, string>("ctl00$txtPassword", ""),
                        new KeyValuePair<string, string>("ctl00$txtParcelnumber", ""),
                        new KeyValuePair<string, string>("ctl00$ContentPlaceHolder1$txtTrackingNo", numSeguimiento),
                        new KeyValuePair<string, string>("ctl00$hidLastComment", ""),
                        new KeyValuePair<string, string>("ctl00$hidLastCommentDisplayComment", ""),
                        new KeyValuePair<string, string>("ctl00$hidLastCommentColor", ""),
                        new KeyValuePair<string, string>("ctl00$hidLastCommentOffset", ""),
                        new KeyValuePair<string, string>("ctl00$txtRecommend", ""),
                        new KeyValuePair<string, string>("__ASYNCPOST", "true") };

                    var postingContent = new FormUrlEncodedContent(values);

                    // The POST goes to the helpandcontact path, which differs from the GET path.
                    HttpContent content2Raw = (await httpClient.PostAsync("https://www.iloxx.de/helpandcontact/tracking.aspx?ix=" + numSeguimiento, postingContent)).Content;

                    string paginahtmlPosting = null;

                    using (StreamReader reader = new StreamReader(await content2Raw.ReadAsStreamAsync()))
                    {
                        paginahtmlPosting = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(paginahtmlPosting))
                    {
                        errorString = paginahtmlPosting;

                        List<ClaseEstado> nuevosEstados = new List<ClaseEstado>();
                        // If the marker is absent, IndexOf gives -1, the +1 makes it 0, and the
                        // whole response is kept.
                        string paginahtmlPartial = paginahtmlPosting.Substring(paginahtmlPosting.IndexOf("ContentPlaceHolder1_repTrackingStatus") + 1);

                        // The index starts at 0, so the first pass uses the text as it is. Later
                        // passes cut at the marker found at the end of the loop, which stops when
                        // none is left.
                        int index = 0;
                        while (index != -1)
                        {
                            paginahtmlPartial = paginahtmlPartial.Substring(index);

                            DateTime fecha = new DateTime();
                            string lugar = "";

                            // The first span after the marker holds the date text.
                            paginahtmlPartial = paginahtmlPartial.Substring(paginahtmlPartial.IndexOf("<span"));
                            paginahtmlPartial = paginahtmlPartial.Substring(paginahtmlPartial.IndexOf(">") + 1);
                            lugar = paginahtmlPartial.Substring(0, paginahtmlPartial.IndexOf("</span>")).Trim();

                            if (!string.IsNullOrEmpty(lugar))
                            {
                                // The date is parsed with German culture. If the span is empty,
                                // fecha stays at DateTime's default date.
                                fecha = DateTimeOffset.Parse(lugar, new CultureInfo("de")).DateTime;
                            }

                            paginahtmlPartial = paginahtmlPartial.Substring(paginahtmlPartial.IndexOf("<span"));
                            paginahtmlPartial = paginahtmlPartial.Substring(paginahtmlPartial.IndexOf(">") + 1);

                            // The second span holds the time, also parsed with German culture.
                            DateTimeOffset hora = DateTimeOffset.Parse(paginahtmlPartial.Substring(0, paginahtmlPartial.IndexOf("</span>")).Trim(), new CultureInfo("de"));

                            // A time of exactly midnight is moved one minute on, while other times
                            // keep their hour, minute and second. For example, "00:00" becomes
                            // 00:01:00 and "14:35" becomes 14:35:00.
                            TimeSpan ts = new TimeSpan(hora.Hour, hora.Hour == 0 && hora.Minute == 0 ? 1 : hora.Minute, hora.Second);

                            // The date part of the first span is joined with the time from the
                            // second.
                            fecha = fecha.Date + ts;

                            // The third span holds the description. The extra +1 only moves past
                            // "<", and the ">" search still lands after the tag.
                            paginahtmlPartial = paginahtmlPartial.Substring(paginahtmlPartial.IndexOf("<span") + 1);
                            paginahtmlPartial = paginahtmlPartial.Substring(paginahtmlPartial.IndexOf(">") + 1);

                            // Unlike the Aftership-based providers, these states carry no
                            // coordinates.
                            ClaseEstado estado = new ClaseEstado(paginahtmlPartial.Substring(0, paginahtmlPartial.IndexOf("</span>")).Trim(), fecha);

                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            nuevosEstados.Add(estado);

                            // The next marker is searched only in the text that follows the parsed
                            // spans. If a block lacks a span, Substring(-1) throws and the catch
                            // sets error to -1.
                            index = paginahtmlPartial.IndexOf("ContentPlaceHolder1_repTrackingStatus");
                        }

                        CheckEstados(nuevosEstados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
                error = -2;

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // An entry counts as delivered when it matches the German word for delivered.
            return IsDelivered(new List<string>() { "zugestellt" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Here the current state is the first entry of estados.
            if (estados.Count > 0)
                return estados.First();
            else
                return null;
        }

        public List<ClaseLocation> GetLocations()
        {
            // This forwards to the GetLocations overload with false.
            return GetLocations(false);
        }
    }
}
