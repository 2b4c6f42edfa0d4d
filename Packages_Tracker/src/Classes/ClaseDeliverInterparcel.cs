/*
 * Scrapes a parcel's tracking history from the carrier's HTML tracking page and turns each row of
 * its events table into a ClaseEstado. Update downloads the page and cuts it to start at the last
 * "toggleEvents" marker. It then walks the rows by repeatedly trimming the string past each <td>
 * cell, reading date, time, description and location in that order. Date and time are parsed
 * separately with English culture and then merged. The resulting list goes to CheckEstados, and
 * error, isUpdating and isUpdated report the outcome.
 */
using System;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Globalization;
using System.Text;
using System.IO;
using Packages_Tracker;
using System.IO.Compression;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverInterparcel : ClaseDeliverParser
    {
        public ClaseDeliverInterparcel() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverInterparcel(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Sets the web tracking link and the provider name, icon and colours for display. It is
        /// called by both constructors.
        /// </summary>
        void Initialize()
        {
            urlToNavigate = "https://uk.interparcel.com/tracking/" + numSeguimiento;
            nombreProv = "Interparcel";
            pathImage = "ms-appx:///Assets/Icons/interparcel-icon.png";
            providerColorBackground = "#FF007DC6";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://uk.interparcel.com/tracking/" + numSeguimiento;
        }

        /// <summary>
        /// Error codes are the same as in the JSON trackers: 0 after a finished request, -1 on any
        /// exception, -2 with no network.
        /// </summary>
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
                    var CurrentCulture = App.currentCulture.Substring(0, 2);
                    var aHandler = new System.Net.Http.HttpClientHandler();
                    aHandler.AutomaticDecompression = DecompressionMethods.GZip;
                    var client = new HttpClient(aHandler)
                    {
                        DefaultRequestHeaders = {
                        {"Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9" },
                        {"Accept-Encoding", "gzip" },
                        {"User-Agent", App.agent},
                        {"Host", "uk.interparcel.com" },
                        {"Connection", "Keep-Alive" },
                        }
                    };
                    var response = await client.GetAsync("https://uk.interparcel.com/tracking/" + numSeguimiento);

                    var content = response.Content;
                    var allcontent = "";
                    // The body is read directly as a stream. The handler's GZip decompression has
                    // already unpacked it.
                    using (var stream = await content.ReadAsStreamAsync())
                    using (var reader = new StreamReader(stream))
                    {
                        allcontent = await reader.ReadToEndAsync();
                    }


                    if (!String.IsNullOrEmpty(allcontent))
                    {
                        errorString = allcontent;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // Parsing starts at the last "toggleEvents" occurrence, so any earlier
                        // matches in the page are ignored.
                        var stringConsulta = allcontent.Substring(allcontent.LastIndexOf("toggleEvents"));
                        var indice = stringConsulta.IndexOf("</tr");
                        // Each pass consumes one row and moves stringConsulta past it. The loop
                        // stops when no further "<tr" exists or the table closes first.
                        while (indice != -1)
                        {
                            stringConsulta = stringConsulta.Substring(indice);
                            DateTime fecha = new DateTime();
                            var observacion = "";
                            var lugar = "";
                            // Skips to the next cell's opening tag, then past its ">", so the text
                            // that follows is the cell content.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The first three characters of the trimmed date cell are dropped, and
                            // ordinal suffixes are stripped so the date will parse: "1st" becomes
                            // "1" and "22nd" becomes "22".
                            var date = System.Text.RegularExpressions.Regex.Replace(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Substring(3), @"(\d)(st|nd|rd|th)", "$1");
                            DateTimeOffset dt = DateTimeOffset.Parse(date, new CultureInfo("en"));
                            fecha = dt.DateTime;
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Only the clock part of this second cell is used. A time of exactly
                            // 00:00 is stored as 00:01, so for example 00:00:30 becomes 00:01:30,
                            // while 00:05 is kept as is.
                            DateTimeOffset dt2 = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("en"));
                            TimeSpan ts = new TimeSpan(dt2.Hour, (dt2.Hour == 0 && dt2.Minute == 0) ? 1 : dt2.Minute, dt2.Second);
                            fecha = fecha.Date + ts;

                            // Starting one character past "<td" still lands before the tag's ">",
                            // which the next line skips.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Newlines and extra spacing inside the location cell are removed
                            // before geocoding.
                            lugar = DeleteBlankSpaces(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("\n", ""));
                            ClaseEstado est = new ClaseEstado(observacion, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            est.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(est);
                            // If "</table" comes before the next "<tr", or is not found at all,
                            // its index is lower than indice and parsing ends.
                            indice = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < indice)
                            {
                                indice = -1;
                            }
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
                error = -2; //no hay conexion a Internet
            }
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Both "delivered" and "secure delivery" count as delivered for the base IsDelivered
            // check.
            return IsDelivered(new List<string>() { "delivered", "secure delivery" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first entry of estados, or null when there are none yet.
            if (estados.Count > 0)
            {
                return estados.First();
            }
            return null;
        }

    }

}
