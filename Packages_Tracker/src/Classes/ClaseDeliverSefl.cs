/*
 * Scrapes SouthEastern Freight Lines tracing results from HTML. Update first GETs the tracing
 * page, then posts the trace form with the tracking number as RefNum and reads the HTML reply.
 * From that page it takes an optional estimated delivery date. It then walks the rows after
 * detailsTable, reading date, place and remark from the first three cells of each row and
 * resolving a location with GetCoordinatesFromLugar. The list goes to CheckEstados, and error ends
 * as 0, as -1 after any exception, or as -2 without a network.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{

    [DataContract]
    public class ClaseDeliverSefl : ClaseDeliverParser
	{
        public ClaseDeliverSefl() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSefl(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.sefl.com/Tracing/index.jsp";
            nombreProv = "SouthEastern Freight Lines (Sefl)";
            pathImage = "ms-appx:///Assets/Icons/sefl-icon.png";
			providerColorBackground = "#FF231F20";
			providerColorForeground = "#FFEE293D";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.sefl.com/Tracing/index.jsp";
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;

                    ChangeDataURL();
                    // The handler decompresses gzip responses, which matches the Accept-Encoding
                    // header added below.
                    var httpClientHandler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    HttpClient client = new HttpClient(httpClientHandler);
					client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
					client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.sefl.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // Opens the tracing page before posting; the handler's default cookie
                    // container keeps any cookies this response sets and sends them with the POST
                    // that follows.
                    HttpResponseMessage response1 = await client.GetAsync("https://www.sefl.com/Tracing/index.jsp");
					// Added after the first GET, so only the POST carries this Referer.
					client.DefaultRequestHeaders.Add("Referer", "https://www.sefl.com/Tracing/index.jsp");

                    // Fields of the trace form; every value except RefNum, which carries the
                    // tracking number, is a fixed string.
                    FormUrlEncodedContent urlEncodedContent = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("seflMenuUsername", ""),
                        new KeyValuePair<string, string>("seflMenuEmployeeID", ""),
                        new KeyValuePair<string, string>("seflMenuEmployeeLocation", ""),
                        new KeyValuePair<string, string>("GUID", ""),
                        new KeyValuePair<string, string>("EMP_GUID", "null"),
                        new KeyValuePair<string, string>("login", "null"),
                        new KeyValuePair<string, string>("externalMenu", "true"),
                        new KeyValuePair<string, string>("IntranetAcctCallId", ""),
                        new KeyValuePair<string, string>("action", ""),
                        new KeyValuePair<string, string>("account", ""),
                        new KeyValuePair<string, string>("returnX", "N"),
                        new KeyValuePair<string, string>("output", "FORWARD"),
                        new KeyValuePair<string, string>("Username", ""),
                        new KeyValuePair<string, string>("Password", ""),
                        new KeyValuePair<string, string>("ignoreSecure", ""),
                        new KeyValuePair<string, string>("printChargesID", ""),
                        new KeyValuePair<string, string>("Type", "PN"),
                        new KeyValuePair<string, string>("ZipCode", ""),
                        new KeyValuePair<string, string>("RefNum", numSeguimiento),
                        new KeyValuePair<string, string>("Submit", "Submit Trace")
                    });
                    HttpResponseMessage response = await client.PostAsync("https://www.sefl.com/Tracing/servlet/TRACING_TRACE_BY_PRO", urlEncodedContent);
                    HttpContent Content = response.Content;
                    string? responseString = null;
                    // The body is read as a raw stream; StreamReader picks the encoding from a
                    // byte order mark and otherwise uses UTF-8.
                    Stream s = await Content.ReadAsStreamAsync();

                    using (StreamReader reader = new StreamReader(s))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }

					// An empty body skips parsing and CheckEstados, leaving error at 0.
					if (!string.IsNullOrEmpty(responseString))
                    {
                        this.errorString = responseString;
						List<ClaseEstado> _estados = new List<ClaseEstado>();

						// The estimate is optional. When it is present, its value is the text of
						// the first td cell after the label, so Estimated Delivery:</th><td
						// class=x>03/14/2024</td> yields 03/14/2024. A value that fails to parse
						// reaches the catch and ends the update with error -1.
						if (responseString.Contains("Estimated Delivery:"))
						{
							string fechaEstimada = responseString.Substring(responseString.IndexOf("Estimated Delivery:"));
							fechaEstimada = fechaEstimada.Substring(fechaEstimada.IndexOf("<td"));
							fechaEstimada = fechaEstimada.Substring(fechaEstimada.IndexOf(">") + 1);
							fechaEstimada = fechaEstimada.Substring(0, fechaEstimada.IndexOf("</td"));
							DateTimeOffset dtEstimated = DateTimeOffset.Parse(fechaEstimada, new System.Globalization.CultureInfo("en"));
							timeEstimated = dtEstimated.DateTime;
						}

                        // The text after detailsTable is the source of the rows, and the first
                        // index only tests whether any </tr exists. If detailsTable is missing, -1
                        // + 1 = 0 and the whole page is searched.
                        string stringConsulta = responseString.Substring(responseString.IndexOf("detailsTable") + 1);
                        int index = stringConsulta.IndexOf("</tr");
                        while (index != -1)
                        {
                            DateTime fecha = new DateTime();
                            string observacion = "";
                            string lugar = "";

                            // Each row is read cell by cell: the first td holds the date, the
                            // second the place and the third the remark. Every step cuts
                            // stringConsulta past the tag it just read, so the next search starts
                            // at the following cell.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Trimmed and parsed with the English culture; a date that does not
                            // parse throws and ends the update with error -1.
                            fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new System.Globalization.CultureInfo("en")).DateTime;
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // Coordinates are looked up from the place text together with the
                            // event date.
                            ClaseEstado estado = new ClaseEstado(observacion, fecha, await GetCoordinatesFromLugar(fecha, lugar));
							estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
							_estados.Add(estado);

                            // The loop continues only while another <tr starts before the next
                            // </table>, so rows of later tables are not read; if no </table>
                            // remains, IndexOf gives -1 and the loop also stops.
                            index = stringConsulta.IndexOf("<tr");
                            if (index > stringConsulta.IndexOf("</table>")) 
                            {
                                index = -1;
                            }
                        }

						CheckEstados(_estados, manualUpdate);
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
            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Matches delivered, with no second list.
            return IsDelivered(new List<string> { "delivered" }, null);
        }

        public override ClaseEstado? GetClaseEstadoActual()
        {
            // Returns the last entry of estados, or null when there are none.
            if (estados.Count > 0)
            {
                return estados.Last();
            }

            return null;
        }


	}
}
