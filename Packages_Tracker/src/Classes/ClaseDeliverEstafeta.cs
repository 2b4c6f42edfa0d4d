/*
 * Scrapes the tracking history of one waybill from the provider's tracking site using three
 * requests on one HttpClient. First comes a GET of the start page, then a form post whose HTML
 * supplies an anti-forgery token, then a second post carrying that token, which returns the
 * results page. String searches cut the rows of the history table into date, location, event and
 * observation. Each row becomes a ClaseEstado with coordinates from GetCoordinatesFromLugar, and
 * the list goes to CheckEstados. Error is -2 without network, -1 after any exception, 0 otherwise.
 */
using Newtonsoft.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverEstafeta : ClaseDeliverParser
    {
        /// <summary>
        /// Passes six false flags to the base constructor before the shared provider setup.
        /// </summary>
        public ClaseDeliverEstafeta()
              : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverEstafeta(String nombre, String numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The link is a fixed start page, not specific to the tracking number.
            this.urlToNavigate = "https://rastreositecorecms.azurewebsites.net/?lang=0";
            this.nombreProv = "Estafeta";
            this.pathImage = "ms-appx:///Assets/Icons/estafeta-icon.png";
            this.providerColorBackground = "#FFC23C2F";
            this.providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            // Resets the same fixed link; numSeguimiento plays no part.
            this.urlToNavigate = "https://rastreositecorecms.azurewebsites.net/?lang=0";
        }

        public override async Task Update(Boolean manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;

                    this.ChangeDataURL();

                    var handler = new HttpClientHandler() { AutomaticDecompression = System.Net.DecompressionMethods.GZip };
                    var httpClient = new HttpClient(handler);
                    // The waybill type is 1 only for a 22-character number. A 10-character number,
                    // and any other length, gives 0; a 15-character number, for instance, also
                    // sends 0.
                    String wayBillType = numSeguimiento.Length == 10 ? "0" : numSeguimiento.Length == 22 ? "1" : "0";
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    httpClient.DefaultRequestHeaders.Add("Host", "rastreositecorecms.azurewebsites.net");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    httpClient.DefaultRequestHeaders.Add("Referer", "https://www.estafeta.com/Herramientas/Rastreo");
                    // The body of this response is discarded. The handler's default cookie
                    // container keeps any cookies it sets, and they go out with the posts that
                    // follow.
                    await httpClient.GetAsync("https://rastreositecorecms.azurewebsites.net/?lang=0");
                    // Referer is replaced before each step so that it names the page the previous
                    // step loaded.
                    httpClient.DefaultRequestHeaders.Remove("Referer");
                    httpClient.DefaultRequestHeaders.Add("Referer", "https://rastreositecorecms.azurewebsites.net/?lang=0");

                    // Only the waybill and its type are filled in. Client number, reference and
                    // date range are sent empty.
                    var formContent = new FormUrlEncodedContent(new[]
                    {
                                new KeyValuePair<string, string>("wayBill", numSeguimiento),
                                new KeyValuePair<string, string>("waybillType", wayBillType),
                                new KeyValuePair<string, string>("numClient", ""),
                                new KeyValuePair<string, string>("reference", ""),
                                new KeyValuePair<string, string>("dateIni", ""),
                                new KeyValuePair<string, string>("dateFin", "")
                            });
                    HttpResponseMessage response = await httpClient.PostAsync("https://rastreositecorecms.azurewebsites.net/Rastreo/Resultados/", formContent);
                    HttpContent content = response.Content;
                    String result = null;
                    // This first response is searched only for the token used below, never for
                    // events.
                    var stream = await content.ReadAsStreamAsync();
                    using (var reader = new StreamReader(stream))
                    {
                        result = await reader.ReadToEndAsync();
                    }

                    // The same fields as the first post, plus the token that GetValueFromInput
                    // takes from the first response.
                    var formContent2 = new FormUrlEncodedContent(new[]
                    {
                                new KeyValuePair<string, string>("wayBill", numSeguimiento),
                                new KeyValuePair<string, string>("waybillType", wayBillType),
                                new KeyValuePair<string, string>("numClient", ""),
                                new KeyValuePair<string, string>("reference", ""),
                                new KeyValuePair<string, string>("dateIni", ""),
                                new KeyValuePair<string, string>("dateFin", ""),
                                new KeyValuePair<string, string>("__RequestVerificationToken", this.GetValueFromInput(result, "RequestVerificationToken"))
                            });
                    httpClient.DefaultRequestHeaders.Remove("Referer");
                    httpClient.DefaultRequestHeaders.Add("Referer", "https://rastreositecorecms.azurewebsites.net/Rastreo/Resultados/");
                    // Origin is added only for the second post, alongside the updated Referer.
                    httpClient.DefaultRequestHeaders.Add("Origin", "https://rastreositecorecms.azurewebsites.net");
                    HttpResponseMessage response2 = await httpClient.PostAsync("https://rastreositecorecms.azurewebsites.net/Tracking/searchWayBill/", formContent2);
                    HttpContent content2 = response2.Content;
                    String result2 = null;
                    var stream2 = await content2.ReadAsStreamAsync();
                    using (var reader = new StreamReader(stream2))
                    {
                        result2 = await reader.ReadToEndAsync();
                    }

                    // An empty results page skips both parsing and CheckEstados, and error stays
                    // 0.
                    if (!String.IsNullOrEmpty(result2))
                    {
                        this.errorString = result2;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Skips past the first estatus text, then moves to the tablaIconografica2
                        // table. The first </tr closes its header row, so the first <td after it
                        // opens the first data row.
                        string stringConsulta = result2.Substring(result2.IndexOf("estatus") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("tablaIconografica2"));
                        int posElement = stringConsulta.IndexOf("</tr");
                        while (posElement != -1)
                        {
                            stringConsulta = stringConsulta.Substring(posElement);

                            DateTime timeDate = default(DateTime);
                            String eventTranslation = "";
                            String lugarEvent = "";
                            String observacion = "";
                            String eventDate = "";

                            // First cell holds the date. A. M. and P. M. become AM and PM before
                            // parsing with Spanish culture, so 03:15 P. M. becomes 03:15 PM. An
                            // empty cell leaves timeDate at default(DateTime).
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            eventDate = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            if (!String.IsNullOrEmpty(eventDate))
                                timeDate = DateTimeOffset.Parse(eventDate.Replace("A. M.", "AM").Replace("P. M.", "PM"), new CultureInfo("es")).DateTime;

                            // Searching from one character past each <td keeps the next search
                            // from finding the same tag.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Second cell: the text goes through DeleteBlankSpaces and then
                            // DecodeFromUnicode.
                            eventTranslation = this.DecodeFromUnicode(this.DeleteBlankSpaces(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim()));
                            // Text up to and including the first ) becomes the location and the
                            // rest the event. For example, CITY (XY) IN ROUTE gives CITY (XY) and
                            // IN ROUTE. Without a ), the whole text is the event and the location
                            // stays empty.
                            if (eventTranslation.Contains(")"))
                            {
                                lugarEvent = eventTranslation.Substring(0, eventTranslation.IndexOf(")") + 1).Trim();
                                eventTranslation = eventTranslation.Substring(eventTranslation.IndexOf(")") + 1).Trim();
                            }

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Third cell holds the observation, with &nbsp; turned into spaces
                            // before decoding.
                            observacion = this.DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " "));


                            // Location and date go to GetCoordinatesFromLugar, which is awaited
                            // once per row.
                            ClaseEstado claseEstado = new ClaseEstado(eventTranslation, timeDate, await this.GetCoordinatesFromLugar(timeDate, lugarEvent));
                            claseEstado.observacion = observacion;
                            claseEstado.AddCaracteristics(this.nombreProv, this.pathImage, providerColorBackground, providerColorForeground, this.numSeguimiento);
                            _estados.Add(claseEstado);
                            // The next row is searched for from the end of the third cell. If
                            // </table> comes before it, the loop stops. A missing </table> gives
                            // -1, which is below any row found, so the loop stops then too; so
                            // does finding no further <tr.
                            posElement = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table>") < posElement)
                            {
                                posElement = -1;
                            }
                        }


                        // Rows are passed in table order, together with the manualUpdate flag.
                        this.CheckEstados(_estados, manualUpdate);

                    }
                }
                catch (Exception ex)
                {
                    // Any marker that is not found, so that Substring receives -1, ends here as
                    // error -1. The exception text goes before the saved page.
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
            {
                this.error = -2;
            }
            // Cleared whether the call succeeded, failed or was skipped.
            this.isUpdating = false;
        }

        public override Boolean IsEntregado()
        {
            // Passes entregado as the only phrase, and null as the second list, to IsDelivered.
            return this.IsDelivered(new List<string>() { "entregado" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first stored event, or null when there are none.
            if (estados.Count > 0)
            {
                return estados.First();
            }
            return null;
        }
    }
}
