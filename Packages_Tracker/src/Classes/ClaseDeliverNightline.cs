/*
 * Fetches a tracking details page and walks its event table row by row. Each row gives status
 * text, a place, a date read with German culture, and a remark. Before reading up to </td>, each
 * cell goes through CheckIfTableAndDelete so that a table nested in the cell cannot end it early.
 * The cell text is then stripped of span, i and b tags and passed through DecodeFromUnicode and
 * DeleteBlankSpaces. The events become ClaseEstado values handed to CheckEstados. Update reports
 * through error (0, -1 on a caught exception, -2 without network) and clears isUpdating at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO;
using System.Net.Http;
using System.Runtime.Serialization;

namespace Classes
{
    [DataContract]
    #region ClaseDeliverNightline
    public class ClaseDeliverNightline : ClaseDeliverParser
    {
        public ClaseDeliverNightline()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverNightline(String nombre, String numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The same URL serves as the browse link and as the GET target in Update.
            this.urlToNavigate = "http://www.nightline-delivers.com/SmartShip.Online/Tracking/Actions/TrackingDetails?trackingNumber=" + this.numSeguimiento;
            this.nombreProv = "Nightline Delivers";
            this.pathImage = "ms-appx:///Assets/Icons/nightline-icon.png";
            this.providerColorBackground = "#FFB1BF2A";
            this.providerColorForeground = "#FF184879";
        }

        public override void ChangeDataURL()
        {
            this.urlToNavigate = "http://www.nightline-delivers.com/SmartShip.Online/Tracking/Actions/TrackingDetails?trackingNumber=" + this.numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {

            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Status is reset before any await, so isUpdating holds for the whole request.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();
                    
                    // A plain client is used, with no custom headers or automatic decompression.
                    var httpClient = new HttpClient();
                    HttpResponseMessage response = await httpClient.GetAsync("http://www.nightline-delivers.com/SmartShip.Online/Tracking/Actions/TrackingDetails?trackingNumber=" + this.numSeguimiento);


                    // Create an HTTP content object to read the body of the response
                    HttpContent Peticion = response.Content;

                    // Read the string asynchronously
                    string html = null;
                    using (StreamReader reader = new StreamReader(await Peticion.ReadAsStreamAsync()))
                    {
                        html = await reader.ReadToEndAsync();
                    }

                    if (!String.IsNullOrEmpty(html))
                    {
                        // The raw HTML is kept so that an exception's text is prepended to it.
                        errorString = html;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // get list

                        string stringConsulta = html.Substring(html.IndexOf("Report") + 1);

                        // Parsing starts one character past the first "Report". The first </tr
                        // ends the header row, so each pass starts at a row end.
                        int index = stringConsulta.IndexOf("</tr");

                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);

                            DateTime fecha = new DateTime();
                            string lugar = "";
                            string texto = "";
                            string observacion = "";
                            string fechastring;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // A table nested in the cell is removed first; otherwise its own </td>
                            // would cut the cell text short.
                            stringConsulta = CheckIfTableAndDelete(stringConsulta);
                            texto = DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim()); // Cadena "Pick up"

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            stringConsulta = CheckIfTableAndDelete(stringConsulta);
                            // The second cell's cleaned text replaces the value taken from the
                            // first cell, so the second cell becomes the status text.
                            texto = DeleteBlankSpaces(DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("<span>", "").Replace("</span>", "").Replace("<i>", "").Replace("</i>", "").Replace("<b>", "").Replace("</b>", "").Trim())); // Cadena "Pick up"

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            stringConsulta = CheckIfTableAndDelete(stringConsulta);
                            // The third cell is the place, with inline tags stripped and &nbsp;
                            // turned into spaces.
                            lugar = DeleteBlankSpaces(DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("<span>", "").Replace("</span>", "").Replace("<i>", "").Replace("</i>", "").Replace("<b>", "").Replace("</b>", "").Trim().Replace("&nbsp;", " "))); // Cadena "Cleveland"

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            stringConsulta = CheckIfTableAndDelete(stringConsulta);
                            fechastring = DeleteBlankSpaces(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("<span>", "").Replace("</span>", "").Replace("<i>", "").Replace("</i>", "").Replace("<b>", "").Replace("</b>", "").Trim()); // Cadena "2013-08-15 11:07:00 -5:00"
                            // German culture reads numeric dates day first; .DateTime keeps the
                            // clock time and drops the offset.
                            fecha = DateTimeOffset.Parse(fechastring, new System.Globalization.CultureInfo("de")).DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            stringConsulta = CheckIfTableAndDelete(stringConsulta);
                            // The fifth cell is stored as the event's remark.
                            observacion = DeleteBlankSpaces(DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("<span>", "").Replace("</span>", "").Replace("<i>", "").Replace("</i>", "").Replace("<b>", "").Replace("</b>", "").Trim().Replace("&nbsp;", " "))); // Cadena "Cleveland Delivery Terminal Picked Up"

                            // Coordinates for each row are awaited before the next row is read.
                            ClaseEstado c = new ClaseEstado(texto, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            c.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            c.observacion = observacion;
                            _estados.Add(c);

                            // The loop goes on while any further <tr follows in the remaining
                            // text.
                            index = stringConsulta.IndexOf("<tr");
                        }

                        // All rows read are passed together with the manualUpdate flag.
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

        /// <summary>
        /// Removes only a table that starts before the current cell's first &lt;/td. The +8 is the
        /// length of "&lt;/table&gt;", so the cut includes the closing tag. For
        /// x&lt;table&gt;…&lt;/table&gt;y&lt;/td&gt;, the result is xy&lt;/td&gt;. Replace drops
        /// every identical copy of that table text.
        /// </summary>
        private string CheckIfTableAndDelete(string stringConsulta)
        {
            int indextable = stringConsulta.IndexOf("<table");
            int indextd = stringConsulta.IndexOf("</td");
            if (indextable != -1 && indextable < indextd)
            {
                string varstring = stringConsulta.Substring(indextable);
                varstring = varstring.Substring(0, varstring.IndexOf("</table>") + 8);

                return stringConsulta.Replace(varstring, "");
            }
            else
            {
                return stringConsulta;
            }
        }
       
        public override Boolean IsEntregado()
        {
            // Delivery is judged by the single word "delivered", with null as the second list.
            List<string> s1 = new List<string>() { "delivered" };
            return IsDelivered(s1, null);
        }

        /// <summary>
        /// Returns the first stored status, or null when none are stored.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
            {
                return null;
            }

            return this.estados.First();
        }
    }
    #endregion
}
