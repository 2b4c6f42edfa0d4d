/*
 * Tracks a freight shipment by its PRO number by scraping the carrier's mobile tracing site.
 * Update first sends a GET with a cookie container attached, then POSTs a JSON body with the
 * number on the same client, and cuts each result row of the returned HTML into a date, a time and
 * a status that become ClaseEstado entries passed to CheckEstados. Around the requests it sets
 * error to 0 at the start, -1 on any exception and -2 when there is no network, and isUpdating
 * brackets the work. IsEntregado looks for the word "delivered", and GetClaseEstadoActual treats
 * the last stored state as the current one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.IO;
using System.Threading.Tasks;
using System.Runtime.Serialization;
using System.Globalization;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverRLCarriers : ClaseDeliverParser
    {

        /// <summary>
        /// Both constructors end in Initialize, so the display fields are set whichever one creates
        /// the object; only the base arguments differ.
        /// </summary>
        public ClaseDeliverRLCarriers() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverRLCarriers(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        void Initialize()
        {
            urlToNavigate = "https://m.rlcarriers.com/ShipmentTracing/";
            nombreProv = "R+L Carriers";
            pathImage = "ms-appx:///Assets/Icons/rlcarriers-icon.png";
            providerColorBackground = "#FF3E6E53";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://m.rlcarriers.com/ShipmentTracing/";
        }

        public async override Task Update(bool manualUpdate = false)
        {
            // Without a network no request is made; error becomes -2 and estados keeps its
            // previous content.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // The status flags are reset before any request; isUpdating is cleared after
                    // the try/catch on every path, failures included.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();
                    // The cookie container is attached to the handler before the first request, so
                    // cookies set by the GET go out with the later POST.
                    System.Net.Http.HttpClientHandler handler = new System.Net.Http.HttpClientHandler() { AutomaticDecompression = System.Net.DecompressionMethods.GZip };
                    CookieContainer cookieJar = new CookieContainer();
                    System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(handler);

                    // set the cookie container for the client's handler
                    handler.CookieContainer = cookieJar;
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    httpClient.DefaultRequestHeaders.Add("Host", "m.rlcarriers.com");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The body of this GET is never read; its visible effect here is to fill
                    // cookieJar before the POST.
                    await httpClient.GetAsync("https://m.rlcarriers.com/ShipmentTracing/");

                    StringContent postData = new StringContent("{\"type\":\"PRO\",\"number\":\"" + numSeguimiento + "\"}", Encoding.UTF8, "application/json");
                    // Referer and Origin are added only after the GET, so only the POST carries
                    // them.
                    httpClient.DefaultRequestHeaders.Add("Referer", "https://m.rlcarriers.com/ShipmentTracing/?AspxAutoDetectCookieSupport=1");
                    httpClient.DefaultRequestHeaders.Add("Origin", "https://m.rlcarriers.com");

                    HttpContent httpContent = (await httpClient.PostAsync("https://m.rlcarriers.com/ShipmentTracing/Results/", postData)).Content;
                    string dataString = null;
                    using (Stream stream = await httpContent.ReadAsStreamAsync())
                    using (var reader = new StreamReader(stream))
                    {
                        dataString = await reader.ReadToEndAsync();
                    }

                    // An empty body leaves estados untouched and error at 0.
                    if (!string.IsNullOrEmpty(dataString))
                    {
                        // The raw HTML is kept in errorString so that any parsing exception below
                        // is written in front of the page that caused it.
                        errorString = dataString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // If the table marker is missing, IndexOf returns -1 and Substring throws,
                        // which the catch turns into error -1.
                        string stringConsulta = dataString.Substring(dataString.IndexOf("stShipResults-table"));

                        int stShipResults = stringConsulta.IndexOf("stShipResults-table-row");
                        // Each pass cuts the text at a row marker and reads three divs in order:
                        // date, time and status text.
                        while (stShipResults != -1)
                        {
                            stringConsulta = stringConsulta.Substring(stShipResults);
                            DateTime dTime = new DateTime();

                            //TD DATE
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            DateTimeOffset dt = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim(), new CultureInfo("en"));
                            dTime = dt.DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            DateTimeOffset time = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim(), new CultureInfo("en"));
                            // A time of exactly midnight is moved on by one minute: 12:00 AM gives
                            // 00:01:00, while 3:05 PM stays 15:05:00. Only the day part of the
                            // first div is used.
                            TimeSpan timeSend = new TimeSpan(time.Hour, time.Hour == 0 && time.Minute == 0 ? 1 : time.Minute, time.Second);
                            dTime = dTime.Date + timeSend;

                            //TD STATE
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            ClaseEstado ce = new ClaseEstado(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim(), dTime);
                            ce.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(ce);
                            // The search runs on the text after the status div, so the row just
                            // read is not found again; -1 ends the loop.
                            stShipResults = stringConsulta.IndexOf("stShipResults-table-row");
                        }
                        // CheckEstados receives the whole parsed list together with manualUpdate.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    // The exception text goes before whatever errorString already held, such as
                    // the raw page.
                    errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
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
            // Delivery is decided by the shared IsDelivered with the single keyword "delivered"
            // and null as its second argument.
            return IsDelivered(new List<string>() { "delivered" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the last stored state, or null when estados is empty.
            if (estados.Count > 0)
                return estados.Last();
            return null;
        }
    }
}
