/*
 * Tracks a Go! General Overnight shipment by scraping the German tracking page for a reference
 * number. Update fetches the page with browser-style headers and reads the sender and receiver
 * addresses from the "parcel-start" and "parcel-end" blocks. It then walks the rows of the
 * tracking table, taking title, date, time and place from four consecutive cells and resolving
 * each place to coordinates, and hands the list to CheckEstados. The error field ends as -1 after
 * any exception and as -2 without network, and isUpdating is cleared on every path. The current
 * state is the first entry of estados.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using System.Globalization;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Web;
using System.Collections.Generic;
using System.Linq;
using Packages_Tracker;

namespace Classes
{
    /// <summary>
    /// Scraper for one Go! shipment, identified only by its reference number.
    /// </summary>
    [DataContract]
    public class ClaseDeliverGo : ClaseDeliverParser
    {
        #region startClasses

        /// <summary>
        /// Parameterless constructor; all six base flags are false.
        /// </summary>
        public ClaseDeliverGo() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

		public ClaseDeliverGo(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        //Completar datos adicionales
        private void Initialize()
        {
			// The reference number is placed in the query string without encoding.
			urlToNavigate = "https://www.general-overnight.com/deu_de/sendungsverfolgung.html?reference=" + numSeguimiento;
			nombreProv = "Go! (General Overnight)";
			pathImage = "ms-appx:///Assets/Icons/go-icon.png";
            providerColorBackground = "#FF972228";
            providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Builds the same URL as Initialize; Update does not call this method and builds its
        /// request URL separately.
        /// </summary>
        public override void ChangeDataURL()
		{
			urlToNavigate = "https://www.general-overnight.com/deu_de/sendungsverfolgung.html?reference=" + numSeguimiento;
		}

        #endregion

        public override async Task Update(Boolean manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    //Conectar a Go
                    var httpClient = new HttpClient(new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    })
                    {
                        // The browser-like Accept and Sec-Fetch headers describe a top-level page
                        // navigation rather than a script request.
                        DefaultRequestHeaders =
                        {
                            { "Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.7" },
                            { "Accept-Encoding", "gzip" },
                            { "User-Agent", App.agent },
                            { "Connection", "Keep-Alive" },
                            { "Sec-Fetch-Dest", "document" },
                            { "Sec-Fetch-Mode", "navigate" },
                            { "Sec-Fetch-Site", "none" },
                        }
                    };
                    var response = await httpClient.GetAsync(
                        "https://www.general-overnight.com/deu_de/sendungsverfolgung.html?reference=" + numSeguimiento);

                    // The body is read through GetContent with the UTF-8 encoding name.
                    String result = await GetContent(response, false, "UTF-8");

                    // Empty content skips all parsing and keeps the existing states.
                    if (!String.IsNullOrEmpty(result))
                    {
                        this.errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        //Addresses
                        try
                        {
                            // The sender is the text between the first "</svg>" after
                            // "parcel-start" (six characters, hence +6) and the next "</div>". The
                            // receiver is the text after the tag holding "parcel-end", up to the
                            // next "<svg". A missing marker throws into the empty catch; a sender
                            // already read is kept even if the receiver fails.
                            String stringConsulta = result.Substring(result.IndexOf("parcel-start"));
                            
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("</svg>") + 6);
                            senderAddress = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("parcel-end"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            receiverAddress = stringConsulta.Substring(0, stringConsulta.IndexOf("<svg")).Trim();
                        }
                        catch { }


                        //Estados
                        String stringConsulta2 = result.Substring(result.IndexOf("table-wrapper") + 1);
                        // Rows are located by their closing "</tr>": each pass starts at a row
                        // end, so the next "<td" belongs to the following row.
                        int index = stringConsulta2.IndexOf("</tr>");

                        while (index != -1)
                        {
                            stringConsulta2 = stringConsulta2.Substring(index);

                            DateTime fecha = new DateTime();
                            String titulo = "";
                            String lugar = "";

                            //Title
                            stringConsulta2 = stringConsulta2.Substring(stringConsulta2.IndexOf("<td") + 1);
                            // The first cell is the title, with &nbsp; turned into spaces.
                            stringConsulta2 = stringConsulta2.Substring(stringConsulta2.IndexOf(">") + 1);
                            titulo = stringConsulta2.Substring(0, stringConsulta2.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");

                            //Date
                            stringConsulta2 = stringConsulta2.Substring(stringConsulta2.IndexOf("<td"));
                            // The second cell is the date, parsed with German culture, which reads
                            // the day before the month.
                            stringConsulta2 = stringConsulta2.Substring(stringConsulta2.IndexOf(">") + 1);
                            fecha = DateTimeOffset.Parse(stringConsulta2.Substring(0, stringConsulta2.IndexOf("</td>")).Trim(), new CultureInfo("de")).DateTime;

                            //Hour
                            stringConsulta2 = stringConsulta2.Substring(stringConsulta2.IndexOf("<td"));
                            stringConsulta2 = stringConsulta2.Substring(stringConsulta2.IndexOf(">") + 1);
                            // The third cell is parsed in full, but only its time of day is used.
                            DateTimeOffset datehour = DateTimeOffset.Parse(stringConsulta2.Substring(0, stringConsulta2.IndexOf("</td>")).Trim(), new CultureInfo("de"));
                            // A time of exactly 00:00 is stored as 00:01, e.g. "00:00" gives
                            // 00:01:00 while "13:45" stays 13:45:00; seconds are kept in both
                            // cases.
                            TimeSpan tsTime = new TimeSpan(datehour.Hour, datehour.Hour == 0 && datehour.Minute == 0 ? 1 : datehour.Minute, datehour.Second);
                            // fecha.Date drops any time already present before the parsed time is
                            // added.
                            fecha = fecha.Date + tsTime;

                            //Location
                            stringConsulta2 = stringConsulta2.Substring(stringConsulta2.IndexOf("<td") + 1);
                            // The fourth cell is the place name, which is used to look up
                            // coordinates.
                            stringConsulta2 = stringConsulta2.Substring(stringConsulta2.IndexOf(">") + 1);
                            lugar = stringConsulta2.Substring(0, stringConsulta2.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");

                            //Crear estado
                            ClaseEstado estado;
                            // Coordinates are looked up one row at a time; each lookup is awaited
                            // before the next row is parsed.
                            estado = new ClaseEstado(
                                estado: titulo,
                                fecha: fecha,
                                location: await GetCoordinatesFromLugar(fecha, lugar)
                            );

                            estado.AddCaracteristics(
                                nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                            _estados.Add(estado);

                            //Siguiente estado
                            index = stringConsulta2.IndexOf("<tr");
                            // Parsing stops when the next "<tr" lies past "</table>". If the page
                            // has no "</table>" at all, IndexOf returns -1, which is below any
                            // found index, so the loop ends after the first row.
                            if (stringConsulta2.IndexOf("</table>") < index) index = -1;
                        }

                        //Comprobar si hay nuevos estados
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text goes first, followed by the stored page text.
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
            {
                this.error = -2;
            }
            isUpdating = false;
        }

        /// <summary>
        /// Delivery is matched on the German phrase "zustellung empfänger", given in lower case.
        /// </summary>
        public override Boolean IsEntregado()
        {
            return IsDelivered(new List<String> { "zustellung empfänger" });
        }

        /// <summary>
        /// Unlike the GLS and Gollog parsers, the current state is the first entry; the method
        /// returns null when there is none.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0) return null;

            return estados.First();
        }
    }
}
