/*
 * Requests a shipment's events from the carrier's GWT-RPC tracking service and rebuilds them into
 * ClaseEstado entries. Update posts a fixed text/x-gwt-rpc body with the tracking number spliced
 * in. It then splits the reply, after its first "ItemEvent" marker, into comma-separated tokens
 * with quotes stripped. Tokens are buffered until one parses as an English date; that token closes
 * an event, and the buffer size decides which earlier tokens are location and status. Status codes
 * pass through GetRealString, which expands a few abbreviated texts into readable sentences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Java.Lang;
using System.Threading.Tasks;
using Microsoft.Maui.Essentials;
using System.Runtime.Serialization;
using Android.Content;
using System.Net.Http;
using System.Net;
using Android.Graphics;
using Android.Gms.Maps.Model;
using Android.Graphics.Drawables;
using Plugin.InAppBilling;
using Newtonsoft.Json;
using AndroidX.Fragment.App;
using System.Globalization;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDirectLink : ClaseDeliverParser
    {
        public ClaseDeliverDirectLink() : base(false, false, false, false, false, false) { Initialize(); }
        public ClaseDeliverDirectLink(string nombre, string numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

        #region Métodos

        /// <summary>
        /// The navigation URL embeds numSeguimiento, so it is rebuilt in ChangeDataURL whenever
        /// Update runs.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://tracking.directlink.com/?locale=en&itemNumber=" + numSeguimiento;

            nombreProv = "Direct Link";
            pathImage = "ms-appx:///Assets/Icons/directlink-icon.png";
            providerColorBackground = "#FF4CA2DA";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://tracking.directlink.com/?locale=en&itemNumber=" + numSeguimiento;
        }
        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())

            {
                try
                {
                    // The flags are reset before the request. isUpdating is cleared after the
                    // try/catch on every path.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    string currentCulture = global::Packages_Tracker.App.currentCulture.Substring(0, 2);
                    HttpClientHandler httpClientHandler1 = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip };
                    HttpClient httpClient = new HttpClient(httpClientHandler1);
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", global::Packages_Tracker.App.agent);
                    httpClient.DefaultRequestHeaders.Add("Referer", "https://tracking.directlink.com/?locale=es&itemNumber=" + numSeguimiento);
                    httpClient.DefaultRequestHeaders.Add("Host", "tracking.directlink.com");
                    httpClient.DefaultRequestHeaders.Add("Origin", "https://tracking.directlink.com");
                    // These headers accompany GWT-RPC requests and are sent unchanged on every
                    // call.
                    httpClient.DefaultRequestHeaders.Add("X-GWT-Module-Base", "https://tracking.directlink.com/MainModule/");
                    httpClient.DefaultRequestHeaders.Add("X-GWT-Permutation", "3011FF7334250FD1BFFC8F782D9C783B");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    httpClient.DefaultRequestHeaders.Add("Cookie", "_hjid=e687b4bf-b0a4-4461-8a7d-5d82d43b63b9");
                    httpClient.DefaultRequestHeaders.Add("Cookie", "_hjIncludedInSample=1");

                    // numSeguimiento is the only variable part of this body; everything else is
                    // sent exactly as written.
                    string text = "7|0|7|https://tracking.directlink.com/MainModule/|FA3B4504F7F7A9CF9B34C0FB5E1A3DED|se.nfdata.tpfrontend.client.TrackingService|loadTracking|" +
                        "java.util.ArrayList/4159755760|java.lang.String/2004016611|" + numSeguimiento +
                        "|1|2|3|4|1|5|5|1|6|7|";

                    StringContent content = new StringContent(text, System.Text.Encoding.UTF8, "text/x-gwt-rpc");

                    HttpResponseMessage response = await httpClient.PostAsync("https://tracking.directlink.com/MainModule/menu", content);

                    // The response body is read through the base GetContent helper.
                    string responseString = await GetContent(response, false);

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        errorString = responseString;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        {
                            // A reply without "ItemEvent" makes Substring throw, and the catch
                            // records -1.
                            string stringConsulta = responseString.Substring(responseString.IndexOf("ItemEvent"));

                            // Everything up to the first comma after the marker is dropped, and
                            // the rest is split on commas with empty pieces removed. A value that
                            // itself contains a comma therefore arrives as two tokens.
                            var eventList = stringConsulta.Substring(stringConsulta.IndexOf(",") + 1).Split(",", StringSplitOptions.RemoveEmptyEntries).ToList();
                            var tempDeliverStrings = new List<string>();

                            foreach (var evento in eventList)
                            {
                                // Every token enters the buffer, including the date that closes
                                // the event, so the counts below include the date.
                                tempDeliverStrings.Add(evento.Replace("\"",""));

                                if (DateTimeOffset.TryParse(evento.Replace("\"", ""), new CultureInfo("en"), DateTimeStyles.None, out _))
                                {
                                    DateTime timetemp = new DateTime();

                                    string stateString = string.Empty;
                                    string locationString = string.Empty;

                                    {
                                        timetemp = DateTimeOffset.Parse(evento.Replace("\"", ""), new CultureInfo("en")).DateTime;

                                        // With three tokens, [place, status, date], the place and
                                        // status are taken directly. With four, for example ["X",
                                        // "Y", "item rec for process", date], the location is "X,
                                        // Y" and the status is "Item received for processing". Any
                                        // other count takes the first token as the status, which
                                        // with one token is the date text itself.
                                        if (tempDeliverStrings.Count == 3) 
                                        {
                                            locationString = tempDeliverStrings[0];
                                            stateString = GetRealString(tempDeliverStrings[1]);
                                        }
                                        else if (tempDeliverStrings.Count == 4)
                                        {
                                            locationString = tempDeliverStrings[0] + ", " + tempDeliverStrings[1];
                                            stateString = GetRealString(tempDeliverStrings[2]);
                                        }
                                        else
                                        {
                                            stateString = GetRealString(tempDeliverStrings[0]);
                                        }

                                        // An event without a location gets null coordinates
                                        // instead of a lookup.
                                        ClaseEstado claseEstado = new ClaseEstado(stateString, timetemp, 
                                            string.IsNullOrEmpty(locationString)? null : await GetCoordinatesFromLugar(timetemp, locationString));
                                        claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                        _estados.Add(claseEstado);

                                        // Clearing the buffer makes the next event start from the
                                        // tokens after this date.
                                        tempDeliverStrings.Clear();
                                    }
                                }
                            }
                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (System.Exception e)
                {
                    errorString = "ex:" + e.ToString() + System.Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else error = -2;

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is read from the inherited auxBool flag rather than from the state texts.
            return auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The first parsed event is taken as current. An empty list gives null.
            return (estados.Count > 0) ? estados.First() : null;
        }

        /// <summary>
        /// Matching is case-insensitive because the input is lowercased. For example, "Order
        /// Dispatched" becomes "Item Dispatched", and an unknown text is returned unchanged with
        /// its original casing.
        /// </summary>
        private string GetRealString(string nameEstado)
        {
            switch (nameEstado.ToLower())
            {
                case "dep from sorting hub":
                    return "Item departed from sorting hub";
                case "flight dep from or":
                    return "Item departed on flight from origin";
                case "order dispatched":
                    return "Item Dispatched";
                case "item rec for process":
                    return "Item received for processing";
                case "item p-a received":
                    return "Item pre-advice received";
            }

            return nameEstado;
        }
        #endregion
    }


    /// <summary>
    /// Holds a reply with item_events, where each event is a list of strings, and a status. The
    /// property names match the field names a JSON serializer binds by.
    /// </summary>
    public class PackageDirectLink
    {
        public List<List<string>> item_events { get; set; }
        public string status { get; set; }
    }
}
