/*
 * Scrapes a carrier's tracking page, fetched by one GET with the tracking number in the query,
 * into an estimated delivery date and a list of events. The estimate comes from the
 * "shipment-status" block, where words such as today, tomorrow or a weekday name are turned into a
 * date. Events are then read block by block; each block has an optional date heading, a time, a
 * message and an optional place. A date heading carries over to later blocks that lack one. The
 * list goes to CheckEstados, and GetClaseEstadoActual reads the first stored state rather than the
 * last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverBluecareExpress : ClaseDeliverParser
    {
        public ClaseDeliverBluecareExpress() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverBluecareExpress(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            var lang_code = App.currentCulture.Substring(0, 2);
            // The URL embeds numSeguimiento as it stands now; ChangeDataURL rebuilds it at the
            // start of Update.
            urlToNavigate = "https://www.bluecare.express/Tracking?trackingReference=" + numSeguimiento;
            nombreProv = "Bluecare Express";
            pathImage = "ms-appx:///Assets/Icons/bluecareexpress-icon.png";
            providerColorBackground = "#FF353A3E";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.bluecare.express/Tracking?trackingReference=" + numSeguimiento;
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Status is reset before the request; the catch sets -1 and the network check
                    // sets -2.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    var handler = new HttpClientHandler()
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip
                    };

                    var cookies = new System.Net.CookieContainer();
                    var client = new HttpClient(handler);
                    handler.CookieContainer = cookies;
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.bluecare.express");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    HttpResponseMessage response = await client.GetAsync("https://www.bluecare.express/Tracking?trackingReference=" + numSeguimiento);
                    HttpContent content = response.Content;

                    string responsestring = null;
                    using (var stream = await content.ReadAsStreamAsync())
                    {
                        using (var reader = new System.IO.StreamReader(stream))
                        {
                            responsestring = await reader.ReadToEndAsync();
                        }
                    }

                    if (!String.IsNullOrEmpty(responsestring))
                    {
                        errorString = responsestring;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        string stringConsulta = "";

                        // The estimate is optional. If the marker is absent or anything inside the
                        // try fails, timeEstimated keeps its earlier value and event parsing still
                        // runs.
                        if (responsestring.Contains("shipment-status"))
                        {
                            stringConsulta = responsestring.Substring(responsestring.IndexOf("shipment-status"));

                            try
                            {
                                // The estimate text is the first span after the marker.
                                string date = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                                date = date.Substring(date.IndexOf(">") + 1);
                                date = date.Substring(0, date.IndexOf("</span>"));
                                int dow = -1;

                                // Words are checked in this order, so text containing both "today"
                                // and a weekday resolves to today. A weekday becomes the days
                                // ahead of today with wraparound, (target − today + 7) % 7. For
                                // example, on a Wednesday (3) the text Friday (5) gives (5 − 3 +
                                // 7) % 7 = 2. The same weekday as today gives 0.
                                if (date.ToLower().Contains("today"))
                                    dow = 0;
                                else if (date.ToLower().Contains("tomorrow"))
                                    dow = 1;
                                else if (date.ToLower().Contains("monday"))
                                    dow = ((int)(DayOfWeek.Monday) - (int)(DateTime.Today.DayOfWeek) + 7) % 7;
                                else if (date.ToLower().Contains("tuesday"))
                                    dow = ((int)(DayOfWeek.Tuesday) - (int)(DateTime.Today.DayOfWeek) + 7) % 7;
                                else if (date.ToLower().Contains("wednesday"))
                                    dow = ((int)(DayOfWeek.Wednesday) - (int)(DateTime.Today.DayOfWeek) + 7) % 7;
                                else if (date.ToLower().Contains("thursday"))
                                    dow = ((int)(DayOfWeek.Thursday) - (int)(DateTime.Today.DayOfWeek) + 7) % 7;
                                else if (date.ToLower().Contains("friday"))
                                    dow = ((int)(DayOfWeek.Friday) - (int)(DateTime.Today.DayOfWeek) + 7) % 7;
                                else if (date.ToLower().Contains("saturday"))
                                    dow = ((int)(DayOfWeek.Saturday) - (int)(DateTime.Today.DayOfWeek) + 7) % 7;
                                else if (date.ToLower().Contains("sunday"))
                                    dow = ((int)(DayOfWeek.Sunday) - (int)(DateTime.Today.DayOfWeek) + 7) % 7;

                                // Without a recognised word, "Expected by" is removed and the rest
                                // is parsed as an English date. Empty text leaves timeEstimated
                                // unchanged.
                                if (dow != -1)
                                    timeEstimated = DateTime.Today.Date.AddDays(dow);
                                else if (!String.IsNullOrEmpty(date))
                                    timeEstimated = DateTimeOffset.Parse(date.Replace("Expected by", ""), new System.Globalization.CultureInfo("en")).DateTime;
                            }
                            catch { }
                        }

                        // Event parsing starts one character past the latest-event wrapper class,
                        // or at index 0 if that class is absent.
                        stringConsulta = responsestring.Substring(responsestring.IndexOf("a-box-group ship-track-latest-event-wrapper") + 1);
                        // Adding 1 puts the first cut one character into the first block's class
                        // text; if that class is absent, pos becomes 0.
                        int pos = stringConsulta.IndexOf("a-box-inner a-padding-base") + 1;
                        // fecha is declared outside the loop, so a block without its own date
                        // heading reuses the date from the previous block.
                        DateTime fecha = new DateTime();

                        while (pos != -1)
                        {
                            stringConsulta = stringConsulta.Substring(pos);
                            string dateString = "";

                            // A span counts as the block's date heading only when it starts within
                            // the first 120 characters of the block.
                            if (stringConsulta.IndexOf("<span") < 120)
                            {
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                dateString = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                                if (!String.IsNullOrEmpty(dateString))
                                {
                                    try
                                    {
                                        // Text up to and including the first comma is dropped, so
                                        // "Weekday, rest" is parsed from " rest". A failed parse
                                        // keeps the previous fecha.
                                        if (dateString.Contains(","))
                                            dateString = dateString.Substring(dateString.IndexOf(",") + 1);

                                        fecha = DateTimeOffset.Parse(dateString, new System.Globalization.CultureInfo("en")).DateTime;
                                    }
                                    catch { }
                                }
                            }

                            // Each event's time, message and place follow the
                            // "ship-track-time-grid" marker.
                            int auxPos1 = stringConsulta.IndexOf("ship-track-time-grid");
                            string mensaje = "";
                            string lugar = "";

                            stringConsulta = stringConsulta.Substring(auxPos1);

                            try
                            {
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                // The time is parsed with US English rules and added to fecha's
                                // date. A time of 00:00 is stored with minute 1, so a parsed
                                // midnight differs from the date-only value the catch assigns.
                                var hora = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim(), new System.Globalization.CultureInfo("en-us"));
                                TimeSpan time = new TimeSpan(hora.Hour, ((hora.Hour == 0) && (hora.Minute == 0) ? 1 : hora.Minute), hora.Second);
                                fecha = fecha.Date + time;
                            }
                            catch
                            {
                                // An unparsable time keeps only the date, at midnight.
                                fecha = fecha.Date;
                            }

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            mensaje = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                            // A place span is read only when both markers are found and the span
                            // comes before the right-hand column marker. Otherwise lugar stays
                            // empty and the lookup receives an empty string.
                            int auxPos2 = stringConsulta.IndexOf("<span");
                            int auxPos3 = stringConsulta.IndexOf("ship-track-fixed-column-right a-span-last");
                            if ((auxPos2 != -1) && (auxPos2 < auxPos3))
                            {
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();
                            }

                            // The message becomes the description, and the place drives the
                            // awaited coordinate lookup.
                            ClaseEstado _estado = new ClaseEstado(mensaje, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(_estado);

                            // The loop ends when no further event block follows in the remaining
                            // text.
                            pos = stringConsulta.IndexOf("a-box-inner a-padding-base");
                        }

                        // The list is handed to CheckEstados in the order the blocks appear on the
                        // page.
                        CheckEstados(_estados, manualUpdate);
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
            // Delivery is judged by IsDelivered against this single keyword.
            return IsDelivered(new List<string>() { "delivered" });
        }

        /// <summary>
        /// Returns null with no stored states, otherwise the first one in the list.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;

            return estados.First();
        }
    }
}
