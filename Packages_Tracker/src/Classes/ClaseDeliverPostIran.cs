/*
 * Tracks an Iran Post item by scraping its tracking site, which needs no captcha. Update first
 * GETs the home page to collect the ASP.NET hidden state and session cookies. It then posts them
 * back as an async postback with the tracking number. It walks each "row pnl-item" block of the
 * reply, reading date, office and event text into ClaseEstado items for CheckEstados. Failures set
 * error (-2 offline, -1 on exception) and keep the reply or exception in errorString.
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

namespace Classes
{
    [DataContract]
    public class ClaseDeliverPostIran : ClaseDeliverParser
    {
        public ClaseDeliverPostIran() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverPostIran(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The URL depends on numSeguimiento, so ChangeDataURL rebuilds it at each Update.
            urlToNavigate = "http://newtracking.post.ir/" + numSeguimiento;
            nombreProv = "IRPost";
            pathImage = "ms-appx:///Assets/Icons/postiran-icon.png";
            providerColorBackground = "#FF0E317A";
            providerColorForeground = "#FFFCB813";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://newtracking.post.ir/" + numSeguimiento;
        }

        async public override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    string culture = App.currentCulture.Substring(0, 2);

                    HttpClientHandler handler = new HttpClientHandler
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    };

                    // The container is attached before the first request, so cookies set by the
                    // GET are sent with the POST that follows.
                    CookieContainer cookie = new CookieContainer();
                    HttpClient client = new HttpClient(handler);
                    handler.CookieContainer = cookie;

                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "newtracking.post.ir");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    HttpResponseMessage senLoginResponse = await client.GetAsync("http://newtracking.post.ir");
                    HttpContent content = senLoginResponse.Content;

                    string initialContent = null;

                    Stream s = await content.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(s))
                    {
                        initialContent = await reader.ReadToEndAsync();
                    }

                    // Replays __VIEWSTATE, __VIEWSTATEGENERATOR and __EVENTVALIDATION from the
                    // GET, with btnSearch as event target and the tracking number in txtbSearch.
                    PTFormUrlEncodedContent postData = new PTFormUrlEncodedContent(new KeyValuePair<string, string>[]
                    {
                new KeyValuePair<string, string>("scripmanager1", "pnlMain|btnSearch"),
                new KeyValuePair<string, string>("__LASTFOCUS", ""),
                new KeyValuePair<string, string>("__EVENTTARGET", "btnSearch"),
                new KeyValuePair<string, string>("__EVENTARGUMENT", ""),
                new KeyValuePair<string, string>("__VIEWSTATE", GetValueFromInput(initialContent, "__VIEWSTATE")),
                new KeyValuePair<string, string>("__VIEWSTATEGENERATOR", GetValueFromInput(initialContent, "__VIEWSTATEGENERATOR")),
                new KeyValuePair<string, string>("__EVENTVALIDATION", GetValueFromInput(initialContent, "__EVENTVALIDATION")),
                new KeyValuePair<string, string>("txtbSearch",numSeguimiento),
                new KeyValuePair<string, string>("__ASYNCPOST", "true"),
                    });

                    HttpResponseMessage senLoginResponseSecond = await client.PostAsync("http://newtracking.post.ir", postData);
                    HttpContent contentResponse = senLoginResponseSecond.Content;

                    string stringConsulta = null;

                    Stream streamResponse = await contentResponse.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(streamResponse))
                    {
                        stringConsulta = await reader.ReadToEndAsync();
                    }

                    // An empty reply leaves the existing events untouched and error at 0.
                    if (!string.IsNullOrEmpty(stringConsulta))
                    {
                        errorString = stringConsulta;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // Cutting one character past the first "row pnl-item" means the IndexOf
                        // below finds the second block, so the first block is never parsed as an
                        // event.
                        string stringQuery = stringConsulta.Substring(stringConsulta.IndexOf("trackdetail") + 1);
                        stringQuery = stringQuery.Substring(stringQuery.IndexOf("row pnl-item") + 1);

                        int indexQuery = stringQuery.IndexOf("row pnl-item");
                        while (indexQuery != -1)
                        {
                            stringQuery = stringQuery.Substring(indexQuery);
                            DateTime date;
                            date = new DateTime();
                            string element = "";
                            string city = "";

                            stringQuery = stringQuery.Substring(stringQuery.IndexOf("col-lg-2"));
                            stringQuery = stringQuery.Substring(stringQuery.IndexOf(">") + 1);
                            string auxDate = stringQuery.Substring(0, stringQuery.IndexOf("</div>")).Trim();
                            // An empty date cell keeps the default DateTime; otherwise the text is
                            // parsed with Persian culture.
                            if (!string.IsNullOrEmpty(auxDate))
                            {
                                date = DateTimeOffset.Parse(auxDate, new CultureInfo("fa")).DateTime;
                            }

                            // The office name is the text of the second span after the "lbl2"
                            // marker.
                            stringQuery = stringQuery.Substring(stringQuery.IndexOf("lbl2"));
                            stringQuery = stringQuery.Substring(stringQuery.IndexOf("<span") + 1);
                            stringQuery = stringQuery.Substring(stringQuery.IndexOf("<span") + 1);
                            stringQuery = stringQuery.Substring(stringQuery.IndexOf(">") + 1);
                            city = stringQuery.Substring(0, stringQuery.IndexOf("</span>")).Trim();

                            // The event text is the first span after the marker word that precedes
                            // it in each block.
                            stringQuery = stringQuery.Substring(stringQuery.IndexOf("رویداد"));
                            stringQuery = stringQuery.Substring(stringQuery.IndexOf("<span") + 1);
                            stringQuery = stringQuery.Substring(stringQuery.IndexOf(">") + 1);
                            element = stringQuery.Substring(0, stringQuery.IndexOf("</span>")).Trim();

                            ClaseEstado estado = new ClaseEstado(element, date, await GetCoordinatesFromLugar(date, city));
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estado);

                            // Returns -1 after the last block, which ends the loop.
                            indexQuery = stringQuery.IndexOf("row pnl-item");
                        }
                        CheckEstados(_estados, manualUpdate);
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
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null when there are no events, otherwise the first entry in estados.
            if (estados.Count <= 0) { return null; }
            return estados.First();
        }
    }
}
