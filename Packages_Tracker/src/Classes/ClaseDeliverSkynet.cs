/*
 * Scrapes the SkyNet Worldwide Express single-shipment page and reads its results table into
 * ClaseEstado entries. Update downloads the page for the tracking number and starts scanning after
 * the "gridHeading" marker. For each table row it reads four cells in order (date, time, status
 * and location), passing each through DeleteHeader to strip a bold wrapper. Rows are consumed
 * until no further row comes before the closing table tag, and then the list goes to CheckEstados.
 * The error field ends at 0, -1 after any exception, or -2 without network.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSkynet : ClaseDeliverParser
    {
        public ClaseDeliverSkynet() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSkynet(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The browser URL embeds numSeguimiento, and Update calls ChangeDataURL to rebuild it
            // before each request.
            urlToNavigate = "https://iskynettrack.skynetwwe.info/ShipmentTrackSingle.aspx?textfield=" + numSeguimiento + "&radiobutton=SB";
            nombreProv = "SkyNet Worldwide Express";
            pathImage = "ms-appx:///Assets/Icons/skynet-icon.png";
            providerColorBackground = "#FFFF0000";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://iskynettrack.skynetwwe.info/ShipmentTrackSingle.aspx?textfield=" + numSeguimiento + "&radiobutton=SB";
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

                    // A plain HttpClient with no custom headers or decompression settings is used
                    // for this provider.
                    var httpClient1 = new HttpClient();
                    var response1 = await httpClient1.GetAsync("https://iskynettrack.skynetwwe.info/ShipmentTrackSingle.aspx?textfield=" + numSeguimiento + "&radiobutton=SB");
                    HttpContent content1 = response1.Content;

                    string respString = null;

                    var stream = await content1.ReadAsStreamAsync();
                    using (var reader = new StreamReader(stream))
                    {
                        respString = await reader.ReadToEndAsync();
                    }

                    if (!String.IsNullOrEmpty(respString))
                    {
                        errorString = respString;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // If "gridHeading" is absent, IndexOf gives -1 and the +1 makes scanning
                        // start at the beginning of the page.
                        string stringConsulta = respString.Substring(respString.IndexOf("gridHeading") + 1);

                        // The first pass starts at the end of the heading row; later passes start
                        // at the next "<tr".
                        int iSeparator = stringConsulta.IndexOf("</tr>");
                        while (iSeparator != -1)
                        {
                            stringConsulta = stringConsulta.Substring(iSeparator);
                            DateTime fecha = new DateTime();
                            string estado = "";
                            string lugar = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The first cell holds the date, parsed with English culture with only
                            // its DateTime part kept.
                            DateTimeOffset dateTimeOffset = DateTimeOffset.Parse(DeleteHeader(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim()), new System.Globalization.CultureInfo("en"));
                            fecha = dateTimeOffset.DateTime;
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The second cell holds the time, and a time of 00:00 becomes 00:01.
                            // fecha.Date drops any time from the date cell, so a date cell plus a
                            // time of 09:15 gives that day at 09:15.
                            dateTimeOffset = DateTimeOffset.Parse(DeleteHeader(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim()), new System.Globalization.CultureInfo("en"));
                            TimeSpan timeSpan = new TimeSpan(dateTimeOffset.Hour, (dateTimeOffset.Hour == 0 && dateTimeOffset.Minute == 0 ? 1 : dateTimeOffset.Minute), dateTimeOffset.Second);
                            fecha = fecha.Date + timeSpan;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The third cell holds the status text.
                            estado = DeleteHeader(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim());

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The fourth cell holds the location, which is passed to
                            // GetCoordinatesFromLugar below.
                            lugar = DeleteHeader(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim());

                            _estados.Add(new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, lugar)));
                            _estados[_estados.Count - 1].AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                            // The loop goes on only if another "<tr" exists before "</table>". If
                            // no "</table>" remains, its index of -1 makes any row found count as
                            // past it, and the loop stops after this row.
                            iSeparator = stringConsulta.IndexOf("<tr");
                            int highestLockIndex = stringConsulta.IndexOf("</table>");

                            if (iSeparator > highestLockIndex)
                            {
                                iSeparator = -1;
                            }
                        }

                        // The page yields an empty list when no row follows the heading.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception exe)
                {
                    errorString = "ex:" + exe.ToString() + System.Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            // isUpdating is cleared on every path.
            isUpdating = false;
        }

        /// <summary>
        /// When a cell's text contains "font", only the text between the first "&lt;b&gt;" and the
        /// next "&lt;/b&gt;" is kept, so "&lt;font
        /// color=red&gt;&lt;b&gt;Delivered&lt;/b&gt;&lt;/font&gt;" becomes "Delivered"; other text
        /// is returned unchanged.
        /// </summary>
        private string DeleteHeader(string text)
        {
            if (text.Contains("font"))
            {
                text = text.Substring(text.IndexOf("<b>") + 3);
                text = text.Substring(0, text.IndexOf("</b>"));
            }

            return text;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first stored entry, or null when estados is empty.
            return estados.Count > 0 ? estados.First() : null;
        }
    }
}
