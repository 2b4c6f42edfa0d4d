/*
 * Tracks OCS Worldwide shipments by downloading the carrier's tracking web page and cutting rows
 * out of its HTML with string searches. Update first reads an optional current-status block found
 * after "Status". It then walks the history rows after "Tracking" until the table ends. Each row
 * gives a date cell, a time cell and a status cell, which may carry a place in parentheses. Every
 * row becomes a ClaseEstado with looked-up coordinates, the status row first. A missing cell or an
 * unparsable date or time throws and is recorded as error -1.
 */
namespace Classes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using Packages_Tracker;
    using System.Linq;
    using System.Runtime.Serialization;

    #region Packages_Tracker

    [DataContract]
    public class ClaseDeliverOCSWorldwide : ClaseDeliverParser
    {
        #region Initialization

        public ClaseDeliverOCSWorldwide() : base(false, false, false, false, false, false)
        {
            this.Initialize();
        }

        public ClaseDeliverOCSWorldwide(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            this.Initialize();
        }

        /// <summary>
        /// Both constructors call this; the link is the same page Update downloads.
        /// </summary>
        private void Initialize()
        {
            this.urlToNavigate = "https://www.ocsworldwide.co.uk/Tracking.aspx?cwb=" + this.numSeguimiento + "&Language=en";
            this.nombreProv = "OCS Worldwide";
            this.pathImage = "ms-appx:///Assets/Icons/ocsworldwide-icon.png";
            this.providerColorBackground = "#FF0F59B0";
            this.providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Rebuilds the link from the current numSeguimiento; Update calls it before each download.
        /// </summary>
        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://www.ocsworldwide.co.uk/Tracking.aspx?cwb=" + this.numSeguimiento + "&Language=en";
        }
        #endregion Initialization

        #region Update
        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Reset first so the final code reflects only this run.
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;

                    this.ChangeDataURL();

                    // Fetches the same URL the user is sent to, as plain HTML.
                    var httpClient = new HttpClient();
                    var response = await httpClient.GetAsync("https://www.ocsworldwide.co.uk/Tracking.aspx?cwb=" + this.numSeguimiento + "&Language=en");
                    var responseContent = response.Content;

                    string consulta = null;
                    using (var stream = await responseContent.ReadAsStreamAsync())
                    using (var reader = new StreamReader(stream))
                    {
                        consulta = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(consulta))
                    {
                        // The whole page is kept so a parse exception is reported together with
                        // the HTML it failed on.
                        this.errorString = consulta;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Cuts from just past the start of the content marker; if the marker is
                        // absent, IndexOf gives -1, the start becomes 0 and the whole page is
                        // searched.
                        String stringConsulta = consulta.Substring(consulta.IndexOf("ctl00_MainContent_content") + 1);

                        // The status block is optional; without it only the history rows are read.
                        if (stringConsulta.Contains("Status"))
                        {
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("Status"));

                            DateTime date = new DateTime();
                            string entregado = "";
                            string lugar = "";
                            string fecha = "";

                            // Each cell is read the same way: jump to the next "<td", step past
                            // its ">", and take text up to "</td>". This first cell is the date.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            fecha = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            // An empty date cell leaves date at DateTime's default of year 1, and
                            // the time below is still added to it.
                            if (!String.IsNullOrEmpty(fecha))
                            {
                                date = DateTimeOffset.Parse(fecha, new CultureInfo("en")).DateTime;
                            }

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The second cell is the time; only its hour, minute and second are
                            // used, and the day it parses to is discarded.
                            DateTimeOffset offset = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("en"));
                            // A time of exactly midnight is moved one minute later: 00:00 gives
                            // 00:01:00, while 00:30 stays 00:30.
                            TimeSpan timeDay = new TimeSpan(offset.Hour, offset.Hour == 0 && offset.Minute == 0 ? 1 : offset.Minute, offset.Second);
                            // The date cell's day plus the time cell's time of day, e.g. a date
                            // cell for some day and 14:05 give that day at 14:05.
                            date = date.Date + timeDay;

                            // Third cell, the status text; the +1 steps over "<" before ">" is
                            // searched for, ending up at the same cell content.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            entregado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // Get location in case there is available info
                            if (entregado.Contains("("))
                            {
                                // For "Delivered (LONDON)" this yields lugar "LONDON" and
                                // entregado "Delivered ", keeping the space before the
                                // parenthesis.
                                lugar = entregado.Substring(entregado.IndexOf("(") + 1);
                                entregado = entregado.Substring(0, entregado.IndexOf("("));
                                lugar = lugar.Replace(")", "");
                            }

                            var estado = entregado;
                            // With no parentheses, lugar stays empty and is still passed to the
                            // coordinate lookup.
                            ClaseEstado claseEstado = new ClaseEstado(estado, date, await GetCoordinatesFromLugar(date, lugar));
                            claseEstado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                            _estados.Add(claseEstado);
                        }

                        // Searches from where the status block ended, or from the content marker
                        // when there was none; -1 means no history rows and the loop is skipped.
                        int i = stringConsulta.IndexOf("Tracking");
                        while (i != -1)
                        {
                            // The first pass starts at the "Tracking" marker; later passes start
                            // at the next "<tr".
                            stringConsulta = stringConsulta.Substring(i);

                            DateTime date = new DateTime();
                            string entregado = "";
                            string lugar = "";
                            string fecha = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Same three-cell layout as the status block: date, then time, then
                            // status with an optional place.
                            fecha = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            if (!String.IsNullOrEmpty(fecha))
                            {
                                date = DateTimeOffset.Parse(fecha, new CultureInfo("en")).DateTime;
                            }

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            DateTimeOffset offset = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("en"));
                            TimeSpan timeDay = new TimeSpan(offset.Hour, offset.Hour == 0 && offset.Minute == 0 ? 1 : offset.Minute, offset.Second);
                            date = date.Date + timeDay;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            entregado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // Get location in case there is available info
                            if (entregado.Contains("("))
                            {
                                lugar = entregado.Substring(entregado.IndexOf("(") + 1);
                                entregado = entregado.Substring(0, entregado.IndexOf("("));
                                lugar = lugar.Replace(")", "");
                            }

                            var estado = entregado;
                            ClaseEstado claseEstado = new ClaseEstado(estado, date, await GetCoordinatesFromLugar(date, lugar));
                            claseEstado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                            _estados.Add(claseEstado);

                            // The loop goes on only while a next "<tr" exists before "</table>".
                            // When no "</table>" remains, IndexOf returns -1, which is less than
                            // any found row index, so the loop also ends.
                            i = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table>") < i)
                            {
                                i = -1;
                            }
                        }

                        // Called even when nothing was parsed, with an empty list; the status row,
                        // if present, comes before the history rows.
                        this.CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
            {
                this.error = -2;
            }
            // After both branches, so the flag is cleared whatever the outcome.
            this.isUpdating = false;
        }

        #endregion Update

        /// <summary>
        /// Hands the single key "delivered" to IsDelivered, matching against the stored states.
        /// </summary>
        public override bool IsEntregado()
        {
            List<string> _claves = new List<string> { "delivered" };
            return this.IsDelivered(_claves);
        }

        /// <summary>
        /// Null for an empty estados list, otherwise its first element.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if(this.estados.Count <= 0)
            {
                return null;
            }

            return this.estados.First();
        }
    }
    #endregion Packages_Tracker
}
