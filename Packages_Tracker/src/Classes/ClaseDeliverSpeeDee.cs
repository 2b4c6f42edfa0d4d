/*
 * Tracks Spee-Dee parcels by downloading the carrier's package progress page over HTTP and cutting
 * each table row into date, location and status cells with plain string searches. Update sets the
 * shared status fields (error, isUpdating, isUpdated, errorString) and fetches the page. It then
 * builds a fresh list of ClaseEstado objects and passes the whole list to CheckEstados in the base
 * class. IsEntregado and GetClaseEstadoActual then read the stored states, and the first stored
 * state counts as the current one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net;
using System.Text;
using PCLCrypto;
using System.Dynamic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Linq;
using System.Threading.Tasks;
using System.Globalization;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSpeeDee : ClaseDeliverParser
    {

        #region constructores

        /// <summary>
        /// Passes six false flags to the base and still runs Initialize, so a bare instance also
        /// gets the provider name, icon, colours and a URL built from whatever tracking number it
        /// holds at that moment.
        /// </summary>
        public ClaseDeliverSpeeDee() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSpeeDee(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        #endregion

        #region funciones

        /// <summary>
        /// Sets the provider identity that AddCaracteristics later copies onto every parsed state;
        /// the URL embeds numSeguimiento, which is why ChangeDataURL rebuilds it at the start of
        /// each Update.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "http://packages.speedeedelivery.com/package_progress.php?v=detail&barcode=" + numSeguimiento;
            nombreProv = "Spee-Dee";
            pathImage = "ms-appx:///Assets/Icons/speedee-icon.png";
            providerColorBackground = "#FF000000";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://packages.speedeedelivery.com/package_progress.php?v=detail&barcode=" + numSeguimiento;
        }

        /// <summary>
        /// Error codes: 0 while running, -1 when any step inside the try throws, -2 when no network
        /// is reported; isUpdating is cleared at the end on every path.
        /// </summary>
        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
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
                    client.DefaultRequestHeaders.Add("Host", "packages.speedeedelivery.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    var content = (await client.GetAsync("http://packages.speedeedelivery.com/package_progress.php?v=detail&barcode=" + numSeguimiento)).Content;

                    string html = null;
                    var stream = await content.ReadAsStreamAsync();

                    using (var reader = new StreamReader(stream))
                    {
                        html = await reader.ReadToEndAsync();
                    }

                    if (!String.IsNullOrEmpty(html))
                    {
                        // Keeps the raw page in errorString so that, if parsing then throws, the
                        // exception text is prepended to the very HTML that failed.
                        errorString = html;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Starts just past the "Package Progress" heading; if the marker is absent
                        // IndexOf gives -1, the +1 turns it into 0, and the whole page is searched
                        // instead.
                        string stringConsulta = html.Substring(html.IndexOf("Package Progress") + 1);
                        // The first "</tr" after the heading closes the header row, so the first
                        // pass of the loop begins at the first data row.
                        int index = stringConsulta.IndexOf("</tr");
                        while (index != -1)
                        {
                            ClaseEstado _estado;
                            stringConsulta = stringConsulta.Substring(index);

                            DateTime fecha = new DateTime();
                            string lugar = "";
                            string estado = "";

                            // Each cell is reached by jumping to the next "<td", then past its
                            // ">", and reading up to "</td>"; the first cell is the date, parsed
                            // with English culture rules.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("en")).DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Second cell is the location; "&nbsp;" entities become plain spaces
                            // before the text is sent for coordinates.
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");

                            // Third cell holds the status text stored in the ClaseEstado.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // GetCoordinatesFromLugar is awaited once per row, one row after
                            // another.
                            _estado = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            
                            _estados.Add(_estado);

                            // Looks for the next row start and the end of the table. A "<tr" found
                            // after "</table>" belongs to other markup and ends the loop. If no
                            // "</table>" follows, indexTable is -1, so any found row ends the loop
                            // as well.
                            index = stringConsulta.IndexOf("<tr");
                            int indexTable = stringConsulta.IndexOf("</table>");
                            if (index > indexTable)
                            {
                                index = -1;
                            }
                        }

                        // Runs only after every row has parsed; a failing row throws first, so
                        // CheckEstados never sees a partial list.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // Produces "ex:" plus the exception text, a newline, then the previously
                    // stored page.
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
            // Delivery is decided by the base IsDelivered with the single keyword "delivered".
            return IsDelivered(new List<string> { "delivered" });
        }

        /// <summary>
        /// Returns null when no states are stored, otherwise the first state in the list.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
            {
                return null;
            }
            return estados.First();
        }

        #endregion
    }
}
