/*
 * Tracks a Deltec International consignment by posting the tracking number as JSON to a page
 * method and scraping the HTML carried inside its escaped response. Update first reads the latest
 * status cell into auxBool. It then walks the rows of the history table, combining each row's
 * separate date and time cells into one timestamp. Because auxBool is set before the table is
 * read, IsEntregado can change even when a later row fails to parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDeltec : ClaseDeliverParser
    {
        public ClaseDeliverDeltec()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDeltec(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://ws01.ffdx.net/v4/etrack_blank.aspx?stid=deltec&sty=m&cn=" + numSeguimiento;
            nombreProv = "Deltec International";
            pathImage = "ms-appx:///Assets/Icons/deltec-icon.png";
            providerColorBackground = "#FF5AA65A";
            providerColorForeground = "#FFFFD400";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://ws01.ffdx.net/v4/etrack_blank.aspx?stid=deltec&sty=m&cn=" + numSeguimiento;
        }

        /// <summary>
        /// Verifica actualizacion y da formato al estado. Por defecto no lo guarda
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

                    // Each update builds a fresh handler with a new cookie container and GZip
                    // decompression, matching the Accept-Encoding header added below, so no
                    // cookies carry over between updates.
                    HttpClientHandler handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    CookieContainer cookiesContainer = new CookieContainer();
                    HttpClient client = new HttpClient(handler);
                    handler.CookieContainer = cookiesContainer;

                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                    client.DefaultRequestHeaders.Add("Host", "ws01.ffdx.net");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    client.DefaultRequestHeaders.Add("Origin", "https://ws01.ffdx.net");
                    client.DefaultRequestHeaders.Add("Referer", "https://ws01.ffdx.net/v4/etrack_blank.aspx?stid=deltec&sty=m");
                    client.DefaultRequestHeaders.Add("Accept", "*/*");
                    client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");

                    // The body is built by concatenation, with the tracking number as trackconnote
                    // and fixed values for the other fields.
                    StringContent postContent = new StringContent("{\"trackconnote\":\"" + numSeguimiento + "\",\"viewtype\":\"aview\",\"stid\":\"deltec\",\"OptionalField\":\"\",\"ignoreref\":0}", Encoding.UTF8, "application/json");
                    HttpContent contentPage = (await client.PostAsync("https://ws01.ffdx.net/v4/etrack_blank.aspx/WS_Header_SearchTrack_Extended2", postContent)).Content;
                    string content = null;
                    Stream stream = await contentPage.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(stream)) {
                        content = await reader.ReadToEndAsync();
                    }

                    int index;
                    if (!string.IsNullOrEmpty(content))
                    {
                        errorString = content;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        content = content.Replace("\\u003c", "<").Replace("\\u003e", ">").Replace("\\u0027", "'");
                        // The last status is the second cell after the last "Status" on the page,
                        // read from its ">" to "</td>". auxBool is true when that text contains
                        // "delivered" in any letter case.
                        string stringConsulta = content.Substring(content.LastIndexOf("Status") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        string lastStatus = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        lastStatus = lastStatus.Substring(0, lastStatus.IndexOf("</td>"));
                        auxBool = lastStatus.ToLower().Contains("delivered");
                        // There is no +1 here, so a missing section marker makes IndexOf return -1
                        // and Substring throw. The update then ends with error -1 after auxBool
                        // has already been set.
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("form-customs-clearance-track minimize"));
                        index = stringConsulta.IndexOf("</tr");
                        // Rows are found from the header's "</tr" and then from each later "<tr".
                        // Each pass reads four cells in order: date, time, location and
                        // description.
                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);
                            DateTime fecha = new DateTime();
                            string descripcion = "";
                            string lugar = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("en")).DateTime;
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Only the hour, minute and second of this parse are used. A time of
                            // exactly midnight gets one minute, so "00:00" gives 00:01:00, while
                            // "14:30" gives 14:30:00 unchanged.
                            DateTimeOffset hours = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("en"));
                            TimeSpan timeOfDay = new TimeSpan(hours.Hour, hours.Hour == 0 && hours.Minute == 0 ? 1 : hours.Minute, hours.Second);
                            // Taking .Date from the first cell drops any time it carried, so the
                            // time cell alone sets the time of day.
                            fecha = fecha.Date + timeOfDay;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Non-breaking space entities become plain spaces before the location
                            // is geocoded.
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Only paragraph tags are stripped from the description, and any other
                            // inner markup stays as it is.
                            descripcion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("<p>", "").Replace("</p>", "").Trim();
                            ClaseEstado estado = new ClaseEstado(descripcion, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                            _estados.Add(estado);

                            // The loop continues only while the next "<tr" comes before the next
                            // "</table". With no "</table" left, IndexOf gives -1, which is below
                            // any found row, so the loop also stops. With no "<tr" left, index
                            // stays -1.
                            index = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < index)
                            {
                                index = -1;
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
                // With no network, error is -2 and auxBool keeps its last value.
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
            // The first stored state is current, and the method returns null when there are none.
            return estados.Count > 0 ? estados.First() : null;
        }
    }
}
