/*
 * Scrapes the Swiss Post Cargo tracking page with three requests on one HttpClient. A GET loads
 * the page, from which the code reads the history grid's callbackState in embedded script and the
 * hidden __VIEWSTATE and __EVENTVALIDATION inputs. A first POST calls back the search box with the
 * tracking number and returns the matching shipment entry. A second POST calls back the history
 * grid with that entry and returns the history as HTML. Rows are cut from that HTML by plain
 * string search, four span texts per row giving date, status, remark and place, and each row
 * becomes a geocoded ClaseEstado passed to CheckEstados. Failures set error -1 and no network sets
 * -2.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Android.Accounts;
using Android.Speech;
using Android.Webkit;
using Newtonsoft.Json;
using Org.Apache.Http.Impl.Cookie;
using Packages_Tracker;
using Plugin.InAppBilling;
using static System.Net.WebRequestMethods;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using File = Java.IO.File;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSwissPostCargo : ClaseDeliverParser
    {
        /// <summary>
        /// Both constructors call Initialize, so the URL and branding are always set.
        /// </summary>
        public ClaseDeliverSwissPostCargo() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverSwissPostCargo(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        private void Initialize()
        {
            // ChangeDataURL rebuilds the same URL, so it follows a changed tracking number.
            urlToNavigate = $"https://spcweb.ch/TrackAndTrace?ttbarcode=" + numSeguimiento;
            nombreProv = "Swiss Post Cargo";
            pathImage = "ms-appx:///Assets/Icons/swisspost-icon.png";
            providerColorBackground = "#FFFFD401";
            providerColorForeground = "#FF323236";
        }
        public override void ChangeDataURL()
        {
            urlToNavigate = $"https://spcweb.ch/TrackAndTrace?ttbarcode=" + numSeguimiento;
        }
        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network, only error -2 is set and the stored states stay as they were.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())  // network
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();
                    var handler = new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    };
                    var client = new HttpClient(handler);
                    client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "spcweb.ch");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    //First request
                    var responseFirst = await client.GetAsync("https://spcweb.ch/TrackAndTrace?ttbarcode=" + numSeguimiento);
                    StreamReader sr;
                    var stream = await (responseFirst.Content.ReadAsStreamAsync());
                    string responseFirstString;
                    using (sr = new StreamReader(stream))
                    {
                        responseFirstString = await sr.ReadToEndAsync();
                    }

                    // Cuts the grid state from the page. The code starts at the stateObject
                    // marker, moves to the next "{" and ends just after the first "]}". Example:
                    // `'$gvHistory','stateObject',{"callbackState":"X","keys":[]}` gives
                    // `{"callbackState":"X","keys":[]}`. If the marker is missing, Substring gets
                    // -1 and throws, which ends as error -1.
                    var state = responseFirstString.Substring(responseFirstString.IndexOf("$gvHistory','stateObject'"));
                    state = state.Substring(state.IndexOf("{"));
                    state = state.Substring(0, state.IndexOf("]}") + 2);
                    // Only callbackState is read from this object; it goes into the grid state
                    // field sent with both POSTs.
                    var stateObject = JsonConvert.DeserializeObject<PackageSwissPostCargoTrans>(state);
                    // The &quot; entities are kept literally because the page posts them in this
                    // encoded form.
                    var gvHistory = "{&quot;selection&quot;:&quot;&quot;,&quot;callbackState&quot;:&quot;" + stateObject.callbackState + "&quot;,&quot;groupLevelState&quot;:{},&quot;keys&quot;:[],&quot;toolbar&quot;:null}";

                    // First callback, aimed at the search combo (__CALLBACKID cbSearch), with the
                    // tracking number in the search box fields. __VIEWSTATE and __EVENTVALIDATION
                    // are copied from the first page through GetValueFromInput, and the other
                    // fields are sent as the literal values shown.
                    var data = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("__EVENTTARGET", ""),
                        new KeyValuePair<string, string>("__EVENTARGUMENT", ""),
                        new KeyValuePair<string, string>("__VIEWSTATE", GetValueFromInput(responseFirstString, "__VIEWSTATE")),
                        new KeyValuePair<string, string>("__VIEWSTATEGENERATOR", "18E4C995"),
                        new KeyValuePair<string, string>("ctl00$cpContent$tbSearch$State", "{&quot;rawValue&quot;:&quot;" + numSeguimiento + "&quot;}"),
                        new KeyValuePair<string, string>("ctl00$cpContent$tbSearch", numSeguimiento),
                        new KeyValuePair<string, string>("cpContent_cbBoxSearchType_VI", "barcode"),
                        new KeyValuePair<string, string>("ctl00$cpContent$cbBoxSearchType", "Barcode suchen"),
                        new KeyValuePair<string, string>("ctl00$cpContent$cbBoxSearchType$DDDState", "{&quot;windowsState&quot;:&quot;0:0:-1:0:0:0:-10000:-10000:1:0:0:0&quot;}"),
                        new KeyValuePair<string, string>("ctl00$cpContent$cbBoxSearchType$DDD$L", "barcode"),
                        new KeyValuePair<string, string>("cpContent_cbSearch_VI", ""),
                        new KeyValuePair<string, string>("ctl00$cpContent$cbSearch", ""),
                        new KeyValuePair<string, string>("ctl00$cpContent$cbSearch$DDDState", "{&quot;windowsState&quot;:&quot;0:0:-1:0:0:0:-10000:-10000:1:0:0:0&quot;}"),
                        new KeyValuePair<string, string>("ctl00$cpContent$cbSearch$DDD$L$State", "{&quot;CustomCallback&quot;:&quot;LECCP|0;;&quot;}"),
                        new KeyValuePair<string, string>("ctl00$cpContent$cbSearch$DDD$L", ""),
                        new KeyValuePair<string, string>("ctl00$cpContent$hfHistoryParams", "{&quot;data&quot;:&quot;12|#|events|4|1|1#&quot;}"),
                        new KeyValuePair<string, string>("ctl00$cpContent$gvHistory", gvHistory),
                        new KeyValuePair<string, string>("DXScript", "1_10,1_11,1_22,1_62,1_12,1_13,1_14,1_48,1_256,1_257,1_258,1_20,1_21,1_264,1_16,1_260,1_267,1_40,1_31,1_18,1_287,1_298,1_299,1_285,1_301,1_310,1_312,1_313,1_303,1_304,1_308,1_314"),
                        new KeyValuePair<string, string>("DXCss", "1_72,1_66,1_68,1_71,1_281,1_283,1_280,1_284,0_2525,0_2532,0_2604,0_2611,0_2534,0_2538,/favicon.ico,/Content/eos.min.css,/Content/public-access.min.css"),
                        new KeyValuePair<string, string>("__CALLBACKID", "ctl00$cpContent$cbSearch"),
                        new KeyValuePair<string, string>("__CALLBACKPARAM", "c0:LECCP|0;;LBCRI|4;0:-2;"),
                        new KeyValuePair<string, string>("__EVENTVALIDATION", GetValueFromInput(responseFirstString, "__EVENTVALIDATION")),
                    });

                    client.DefaultRequestHeaders.Remove("Accept");
                    client.DefaultRequestHeaders.Add("Accept", "*/*");
                    client.DefaultRequestHeaders.Add("Referer", "https://spcweb.ch/TrackAndTrace?ttbarcode=" + numSeguimiento);

                    var response = await client.PostAsync("https://spcweb.ch/TrackAndTrace?ttbarcode=" + numSeguimiento,
                        data);
                    stream = await (response.Content.ReadAsStreamAsync());
                    string responseString;
                    using (sr = new StreamReader(stream))
                    {
                        responseString = await sr.ReadToEndAsync();
                    }
                    // Takes the text between the last "(" and the next ")" and turns single quotes
                    // into double quotes to get JSON. Example: `cb({'result':{'i':[]}})` gives
                    // `{"result":{"i":[]}}`. A value containing ")" or "'" would be cut or changed
                    // by these steps.
                    responseString = responseString.Substring(responseString.LastIndexOf("(") + 1);
                    responseString = responseString.Substring(0, responseString.IndexOf(")")).Replace("'", "\"");
                    var stateObject2 = JsonConvert.DeserializeObject<PackageSwissPostCargoTrans>(responseString);

                    // Second callback, aimed at the history grid (__CALLBACKID gvHistory). It
                    // fills the combo fields from the first item of result.i: its value, its texts
                    // joined with "; ", and texts[1] placed with the tracking number in
                    // hfHistoryParams. It needs at least one item with two texts, otherwise it
                    // throws and error becomes -1. The view state and event validation still come
                    // from the first page.
                    var data2 = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("__EVENTTARGET", ""),
                        new KeyValuePair<string, string>("__EVENTARGUMENT", ""),
                        new KeyValuePair<string, string>("__VIEWSTATE", GetValueFromInput(responseFirstString, "__VIEWSTATE")),
                        new KeyValuePair<string, string>("__VIEWSTATEGENERATOR", "18E4C995"),
                        new KeyValuePair<string, string>("ctl00$cpContent$tbSearch$State", "{&quot;rawValue&quot;:&quot;" + numSeguimiento + "&quot;}"),
                        new KeyValuePair<string, string>("ctl00$cpContent$tbSearch", numSeguimiento),
                        new KeyValuePair<string, string>("cpContent_cbBoxSearchType_VI", "barcode"),
                        new KeyValuePair<string, string>("ctl00$cpContent$cbBoxSearchType", "Barcode suchen"),
                        new KeyValuePair<string, string>("ctl00$cpContent$cbBoxSearchType$DDDState", "{&quot;windowsState&quot;:&quot;0:0:-1:0:0:0:-10000:-10000:1:0:0:0&quot;}"),
                        new KeyValuePair<string, string>("ctl00$cpContent$cbBoxSearchType$DDD$L", "barcode"),
                        new KeyValuePair<string, string>("cpContent_cbSearch_VI", stateObject2.result.i.First().value),
                        new KeyValuePair<string, string>("ctl00$cpContent$cbSearch", string.Join("; ", stateObject2.result.i.First().texts.ToArray())),
                        new KeyValuePair<string, string>("ctl00$cpContent$cbSearch$DDDState", "{&quot;windowsState&quot;:&quot;0:0:-1:0:0:1:1076:75:1:0:0:0&quot;}"),
                        new KeyValuePair<string, string>("ctl00$cpContent$cbSearch$DDD$L$State", "{&quot;CustomCallback&quot;:&quot;LECC|0;;&quot;}"),
                        new KeyValuePair<string, string>("ctl00$cpContent$cbSearch$DDD$L", stateObject2.result.i.First().value),
                        new KeyValuePair<string, string>("ctl00$cpContent$hfHistoryParams", "{&quot;data&quot;:&quot;12|#|events|4|1|1id|4|10|1" + stateObject2.result.i.First().texts[1] + "barcode|4|21|1" + numSeguimiento + "#&quot;}"),
                        new KeyValuePair<string, string>("ctl00$cpContent$gvHistory", gvHistory),
                        new KeyValuePair<string, string>("DXScript", "1_10,1_11,1_22,1_62,1_12,1_13,1_14,1_48,1_256,1_257,1_258,1_20,1_21,1_264,1_16,1_260,1_267,1_40,1_31,1_18,1_287,1_298,1_299,1_285,1_301,1_310,1_312,1_313,1_303,1_304,1_308,1_314"),
                        new KeyValuePair<string, string>("DXCss", "1_72,1_66,1_68,1_71,1_281,1_283,1_280,1_284,0_2525,0_2532,0_2604,0_2611,0_2534,0_2538,/favicon.ico,/Content/eos.min.css,/Content/public-access.min.css"),
                        new KeyValuePair<string, string>("__CALLBACKID", "ctl00$cpContent$gvHistory"),
                        new KeyValuePair<string, string>("__CALLBACKPARAM", "c0:KV|2;[];GB|19;14|CUSTOMCALLBACK0|;"),
                        new KeyValuePair<string, string>("__EVENTVALIDATION", GetValueFromInput(responseFirstString, "__EVENTVALIDATION")),
                    });

                    response = await client.PostAsync("https://spcweb.ch/TrackAndTrace?ttbarcode=" + numSeguimiento,
                        data2);

                    stream = await (response.Content.ReadAsStreamAsync());
                    string stringResponse;
                    using (sr = new StreamReader(stream))
                    {
                        stringResponse = await sr.ReadToEndAsync();
                    }

                    // An empty grid response keeps the stored states and leaves error at 0.
                    if (!string.IsNullOrEmpty(stringResponse))
                    {
                        // The raw HTML is kept in errorString, so a later exception is reported
                        // above it.
                        errorString = stringResponse;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Parsing starts one character after the grid data marker; if the marker
                        // is missing, IndexOf gives -1 and the whole response is searched.
                        var stringConsulta = stringResponse.Substring(stringResponse.IndexOf("cpContent_gvHistory_DXData") + 1);

                        // Each row marker starts one history row. Inside a row, the next four span
                        // texts are read in column order (date, status, remark, place), so the
                        // order of the four blocks below must match the columns.
                        int i = stringConsulta.IndexOf("dxgvDataRow_Moderno");
                        while (i != -1)
                        {
                            stringConsulta = stringConsulta.Substring(i);
                            DateTime fecha = default(DateTime);
                            string estado = "";
                            string lugar = "";
                            string observacion = "";

                            string dateString = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Line-break tags become spaces, so the date and time in one cell join
                            // into a single string that is parsed with German culture.
                            dateString = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Replace("<br />", " ").Trim();
                            // An empty date cell leaves fecha at default(DateTime) instead of
                            // throwing.
                            if (!string.IsNullOrEmpty(dateString))
                            {
                                fecha = (DateTimeOffset.Parse(dateString, new CultureInfo("de"))).DateTime;
                            }

                            // Each later cell is found by the next "<span" after the text just
                            // read, then skipping past that tag's ">".
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                            ClaseEstado clase;
                            DateTime ds = fecha;
                            // Geocoding is awaited once per row, one after another.
                            ClaseLocation cl = await GetCoordinatesFromLugar(fecha, lugar);

                            clase = new ClaseEstado(estado, fecha, cl);
                            clase.observacion = observacion;
                            clase.AddCaracteristics(nombreProv, pathImage, providerColorBackground,
                                providerColorForeground, numSeguimiento);

                            _estados.Add(clase);
                            // The search continues from inside the row just read, so the loop
                            // moves forward and ends when no row marker is left.
                            i = stringConsulta.IndexOf("dxgvDataRow_Moderno");
                        }
                        CheckEstados(_estados, manualUpdate);

                    }
                }
                catch (Exception e)
                {
                    // The exception text goes in front of any raw HTML already kept in
                    // errorString.
                    errorString = "ex:" + e + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else  // not network
            {
                error = -2;
            }

            // Runs on every path, so isUpdating is always cleared.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivered is decided by the shared IsDelivered check with the German keyword
            // "ausgeliefert".
            return IsDelivered(new List<string> { "ausgeliefert" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The current state is the last entry of estados in list order; estados must not be
            // null here.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
            {
                return null;
            }
        }

        public List<ClaseLocation> GetLocations()
        {
            return GetLocations(false);
        }
    }
    /// <summary>
    /// Shared by the page's embedded state object, where only callbackState is read, and the search
    /// callback result, where only result.i is read.
    /// </summary>
    public class PackageSwissPostCargoTrans
    {
        public SwissPostCargoTransResult result { get; set; }
        public string callbackState { get; set; }
    }
    public class SwissPostCargoTransResult
    {
        public List<SwissPostCargoTransI> i { get; set; }
    }
    /// <summary>
    /// One search result: value fills the combo's selected-value fields, and texts supplies the
    /// display text and the texts[1] part of hfHistoryParams.
    /// </summary>
    public class SwissPostCargoTransI
    {
        public string value { get; set; }
        public List<string> texts { get; set; }
    }
}
