/*
 * Tracks a Cyprus Post item by downloading the public item-events HTML page for numSeguimiento and
 * cutting its table apart with plain string searches. Initialize and ChangeDataURL build the same
 * page address, and Update rebuilds it before fetching. Update walks the data rows after the
 * header row and turns the four cells of each row into a ClaseEstado with a date, a combined place
 * text and a message. It then hands the list to CheckEstados. The error field ends as 0 after a
 * normal run, -1 after any exception and -2 without network; isUpdating is set while the fetch
 * runs and cleared at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverCyprusPost : ClaseDeliverParser
    {
        public ClaseDeliverCyprusPost() : base(false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverCyprusPost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Sets the page address from the current numSeguimiento. It also sets the display name,
        /// icon and colour strings that Update later attaches to every status through
        /// AddCaracteristics.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "http://ips.cypruspost.gov.cy/ipswebtrack/IPSWeb_item_events.aspx?itemid=" + numSeguimiento;
            nombreProv = "Cyprus Post";
            pathImage = "ms-appx:///Assets/Icons/cypruspost-icon.png";
            providerColorBackground = "#FFFECD67";
            providerColorForeground = "#FF000000";
        }

        /// <summary>
        /// Rebuilds urlToNavigate with the same address as Initialize, so the link follows
        /// numSeguimiento after the number changes.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "http://ips.cypruspost.gov.cy/ipswebtrack/IPSWeb_item_events.aspx?itemid=" + numSeguimiento;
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

                    HttpClient httpClient = new();
                    // The body is read whatever the HTTP status code is; only a null or empty body
                    // skips the parsing below.
                    HttpContent content = (await httpClient.GetAsync("http://ips.cypruspost.gov.cy/ipswebtrack/IPSWeb_item_events.aspx?itemid=" + numSeguimiento)).Content;
                    string res = null;
                    using (StreamReader reader = new(await content.ReadAsStreamAsync()))
                    {
                        res = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(res))
                    {
                        // The raw page is kept in errorString so that the catch block can put the
                        // exception text in front of it.
                        errorString = res;

                        List<ClaseEstado> _estados = new();

                        // Read Web Data
                        string stringConsulta = res.Substring(res.IndexOf("table-striped") + 1);

                        // Skips past the first "</tr>" after the table marker, which drops the
                        // header row, so the next "<tr" starts a data row. If "table-striped" is
                        // absent, IndexOf gives -1 and the +1 makes the text start at the page
                        // beginning.
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("</tr>") + 1);
                        int num = stringConsulta.IndexOf("<tr");

                        // Loop Table Rows
                        while (num != -1)
                        {
                            // Each row is parsed by moving stringConsulta forward. For every cell
                            // it jumps to the next "<td", moves past its ">" and reads up to
                            // "</td>", so the cells must come in the order date, first message,
                            // location, second message. A missing tag makes Substring throw, and
                            // the catch then sets error to -1.
                            stringConsulta = stringConsulta.Substring(num);
                            DateTime date = new();
                            string observacion = "", lugar = "", auxLugar = "", stringDate = "";

                            // Date
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            stringDate = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            // An empty date cell leaves date at the default DateTime value instead
                            // of parsing it.
                            if (!string.IsNullOrEmpty(stringDate))
                            {
                                DateTimeOffset? dto = DateTimeOffset.Parse(stringDate, new CultureInfo("en"));
                                date = ((DateTimeOffset)dto).DateTime;
                            }

                            // First Message
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            auxLugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");

                            // Location
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");
                            // The first message is appended to the location. For example, location
                            // "Nicosia" with first message "Arrived" gives "Nicosia, Arrived",
                            // while an empty first message leaves "Nicosia".
                            if (!string.IsNullOrEmpty(auxLugar))
                            {
                                lugar = lugar + ", " + auxLugar;
                            }

                            // Second Message
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // The combined location text is geocoded for each event through
                            // GetCoordinatesFromLugar with the event date, and the row's second
                            // message is the first constructor argument.
                            ClaseEstado estado = new(observacion, date, await GetCoordinatesFromLugar(date, lugar));
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estado);

                            num = stringConsulta.IndexOf("<tr");
                            // Stops when no further "<tr" exists or when "</table>" comes before
                            // it, so rows of later tables are not read. Example: with the next
                            // "<tr" at 40 and "</table>" at 12, 12 < 40 and the loop ends. With
                            // "</table>" missing, -1 is below any found index and also ends it.
                            if (stringConsulta.IndexOf("</table>") < num)
                            {
                                num = -1;
                            }
                        }

                        // CheckEstados receives the whole list together with manualUpdate; this
                        // call is reached only when the body was non-empty and every row parsed.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text goes before the saved page, so errorString holds both.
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
            return IsDelivered(["delivered"]);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null for an empty list; otherwise the last stored state counts as the
            // current one.
            if (estados.Count <= 0)
            {
                return null;
            }

            return estados.Last();
        }

        /// <summary>
        /// Forwards to the base overload, passing false.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(false);
        }
    }
}
