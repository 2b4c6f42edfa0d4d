/*
 * Tracks a Gollog shipment through the carrier's tracking form, using two requests on one
 * HttpClient: a GET of the form page, then a form POST that carries the tracking number split into
 * a three-character prefix and the remaining digits. The returned HTML is scanned paragraph by
 * paragraph after the "row_tabela" marker. Each paragraph's text is split into a date-time before
 * " -" and a description after it, and the description is searched for origin and destination
 * places. The origin is resolved to coordinates, the destination is stored in lugarTo, and the
 * list goes to CheckEstados. The error field ends as -1 after any exception and as -2 without
 * network.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Http;
using System.IO;
using Newtonsoft.Json;
using System.Globalization;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Packages_Tracker;

namespace Classes
{
    /// <summary>
    /// Scraper for one Gollog shipment; the tracking number needs at least three characters because
    /// the POST splits it.
    /// </summary>
    [DataContract]
    public class ClaseDeliverGollog : ClaseDeliverParser
    {
        #region startClasses

        /// <summary>
        /// Parameterless constructor; all six base flags are false.
        /// </summary>
        public ClaseDeliverGollog() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverGollog(String nombre, String numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        //Completar datos adicionales
        private void Initialize()
        {
            // The navigation URL is the form page and does not include the tracking number, which
            // is sent only in the POST.
            urlToNavigate = "https://servicos.gollog.com.br/Rastreamento";
            nombreProv = "Gollog";
            pathImage = "ms-appx:///Assets/Icons/gollog-icon.png";
            providerColorBackground = "#FFF56331";
            providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Sets the same fixed URL as Initialize.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://servicos.gollog.com.br/Rastreamento";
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
                    ChangeDataURL();

                    //Conectar a Gollog
                    var httpClientHandler = new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    };

                    // One client and one handler serve both requests; HttpClientHandler keeps
                    // cookies by default, so any cookie set by the first GET is sent with the
                    // POST.
                    var httpClient = new HttpClient(httpClientHandler);

                    //HTTP REQUEST 1
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    // These default headers are added once and apply to both requests.
                    httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    httpClient.DefaultRequestHeaders.Add("Host", "servicos.gollog.com.br");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The response to this GET is not read; only its effect on the shared handler
                    // carries over.
                    await httpClient.GetAsync("https://servicos.gollog.com.br/Rastreamento");

                    //HTTP REQUEST 2
                    httpClient.DefaultRequestHeaders.Add("Referer", "https://servicos.gollog.com.br/Rastreamento/Consultar");

                    // The Referer header, added after the GET, is sent with the POST only. Slot 0
                    // carries the number, e.g. "12345678" becomes prefix "123" and number "45678";
                    // the other nine slots and the invoice fields are sent empty. A number shorter
                    // than three characters makes Substring throw and ends the update with -1.
                    var postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("TipoBusca", "1"),
                        new KeyValuePair<string, string>("CampoPrefixoConhecimentoAerio[0]", numSeguimiento.Substring(0, 3)),
                        new KeyValuePair<string, string>("CampoConhecimentoAerio[0]", numSeguimiento.Substring(3)),
                        new KeyValuePair<string, string>("CampoPrefixoConhecimentoAerio[1]", ""),
                        new KeyValuePair<string, string>("CampoConhecimentoAerio[1]", ""),
                        new KeyValuePair<string, string>("CampoPrefixoConhecimentoAerio[2]", ""),
                        new KeyValuePair<string, string>("CampoConhecimentoAerio[2]", ""),
                        new KeyValuePair<string, string>("CampoPrefixoConhecimentoAerio[3]", ""),
                        new KeyValuePair<string, string>("CampoConhecimentoAerio[3]", ""),
                        new KeyValuePair<string, string>("CampoPrefixoConhecimentoAerio[4]", ""),
                        new KeyValuePair<string, string>("CampoConhecimentoAerio[4]", ""),
                        new KeyValuePair<string, string>("CampoPrefixoConhecimentoAerio[5]", ""),
                        new KeyValuePair<string, string>("CampoConhecimentoAerio[5]", ""),
                        new KeyValuePair<string, string>("CampoPrefixoConhecimentoAerio[6]", ""),
                        new KeyValuePair<string, string>("CampoConhecimentoAerio[6]", ""),
                        new KeyValuePair<string, string>("CampoPrefixoConhecimentoAerio[7]", ""),
                        new KeyValuePair<string, string>("CampoConhecimentoAerio[7]", ""),
                        new KeyValuePair<string, string>("CampoPrefixoConhecimentoAerio[8]", ""),
                        new KeyValuePair<string, string>("CampoConhecimentoAerio[8]", ""),
                        new KeyValuePair<string, string>("CampoPrefixoConhecimentoAerio[9]", ""),
                        new KeyValuePair<string, string>("CampoConhecimentoAerio[9]", ""),
                        new KeyValuePair<string, string>("NumReferencia", ""),
                        new KeyValuePair<string, string>("BuscarNotaFiscalEscolhido", "0"),
                        new KeyValuePair<string, string>("NumeroDoDocument", ""),
                        new KeyValuePair<string, string>("BuscaNotaFiscal[0]", ""),
                        new KeyValuePair<string, string>("BuscaNotaFiscal[1]", ""),
                        new KeyValuePair<string, string>("BuscaNotaFiscal[2]", ""),
                        new KeyValuePair<string, string>("BuscaNotaFiscal[3]", ""),
                        new KeyValuePair<string, string>("BuscaNotaFiscal[4]", ""),
                        new KeyValuePair<string, string>("BuscaNotaFiscal[5]", ""),
                        new KeyValuePair<string, string>("BuscaNotaFiscal[6]", ""),
                        new KeyValuePair<string, string>("BuscaNotaFiscal[7]", ""),
                        new KeyValuePair<string, string>("BuscaNotaFiscal[8]", ""),
                        new KeyValuePair<string, string>("BuscaNotaFiscal[9]", ""),
                    });
                    // The form is posted to the Consultar endpoint, and its HTML answer is read as
                    // text below.
                    var response = await httpClient.PostAsync("https://servicos.gollog.com.br/Rastreamento/Consultar ", postData);
                    var contenido = response.Content;

                    String result = null;
                    var responseStream = await contenido.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(responseStream))
                    {
                        result = await reader.ReadToEndAsync();
                    }

                    // Empty content skips parsing and keeps the existing states.
                    if (!String.IsNullOrEmpty(result))
                    {
                        this.errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        //Estados
                        String stringConsulta = result.Substring(result.IndexOf("row_tabela") + 1);
                        // Scanning starts at the first "</table" after "row_tabela", and each pass
                        // then reads the next "<p" paragraph. If "row_tabela" is missing, the
                        // search starts at position 0.
                        int index = stringConsulta.IndexOf("</table");
                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);

                            DateTime fecha = new DateTime();
                            String titulo = "";
                            String lugarFrom = "";
                            String lugarTo = "";
                            String hora = "";

                            //Title & Date
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<p"));
                            // The paragraph text holds the date-time and the description,
                            // separated by " - ".
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            titulo = stringConsulta.Substring(0, stringConsulta.IndexOf("</p>")).Trim();

                            //Date
                            hora = titulo.Substring(0, titulo.IndexOf(" -"));
                            // The text before " -" is the date-time; a paragraph without " -"
                            // makes Substring throw and fails the whole update with -1. An empty
                            // prefix leaves fecha at default(DateTime).
                            if (!String.IsNullOrEmpty(hora))
                            {
                                // Trace for a prefix shaped like "12MAI2020 AS 1430hs": a space
                                // after the first two characters gives "12 MAI2020 AS 1430hs", the
                                // minutes part becomes "1430" and then "14:30", and the part
                                // before "AS" is "12 MAI2020 ". The joined, lower-cased text "12
                                // mai2020 14:30" is then parsed.
                                hora = hora.Insert(2, " "); //Insert space between hh and mm
                                // This needs "AS" in upper case; without it, the later cut of hora
                                // at "AS" gets -1 and throws.
                                String minutes = hora.Substring(hora.IndexOf("AS") + 2).Trim();
                                minutes = minutes.Replace("hs", "").Trim();
                                // Insert(2) needs at least two characters left after "hs" is
                                // removed, otherwise it throws.
                                minutes = minutes.Insert(2, ":"); //Insert : between hh and mm

                                hora = hora.Substring(0, hora.IndexOf("AS"));
                                // Lower-casing happens only after the case-sensitive "AS" searches
                                // are done.
                                hora = (hora + minutes).ToLower();

                                // The Portuguese culture determines how month names and day-first
                                // order are read.
                                fecha = DateTimeOffset.Parse(hora, new CultureInfo("pt")).DateTime; //Parse to culture pt
                            }

                            //Title
                            titulo = titulo.Substring(titulo.IndexOf("- ") + 2);
                            // Everything after the first "- " is the description, which is decoded
                            // before the place search.
                            titulo = DecodeFromUnicode(titulo);

                            //Location
                            if (titulo.Contains(" em "))
                            {
                                // Counts every "para" substring, including ones inside longer
                                // words; the count decides whether a destination is read.
                                int instances = System.Text.RegularExpressions.Regex.Matches(titulo, "para").Count;

                                // The origin is the text after " em ", up to "no voo" if present
                                // and otherwise up to "para". If neither follows, Substring gets
                                // -1 and the update fails with -1.
                                lugarFrom = titulo.Substring(titulo.IndexOf(" em ") + 4).Trim();
                                if (lugarFrom.Contains("no voo"))
                                {
                                    lugarFrom = lugarFrom.Substring(0, lugarFrom.IndexOf("no voo")).Trim();
                                }
                                else
                                {
                                    lugarFrom = lugarFrom.Substring(0, lugarFrom.IndexOf("para")).Trim();
                                }

                                // With two or more "para", the destination is the text after the
                                // last one; with a single one, lugarTo stays empty.
                                if (instances > 1)
                                {
                                    lugarTo = titulo.Substring(titulo.LastIndexOf("para") + 4).Trim();
                                }
                            }

                            //Crear estado
                            ClaseEstado estado;
                            // Only the origin is geocoded; lugarTo is kept as plain text on the
                            // state.
                            estado = new ClaseEstado(
                                estado: titulo,
                                fecha: fecha,
                                location: await GetCoordinatesFromLugar(fecha, lugarFrom)
                            );

                            estado.AddCaracteristics(
                                nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            estado.lugarTo = lugarTo;

                            // The next pass restarts at the following "<p"; the loop ends only
                            // when no "<p" remains after the paragraph just read.
                            _estados.Add(estado);

                            //Siguiente estado
                            index = stringConsulta.IndexOf("<p");
                        }

                        //Comprobar si hay nuevos estados
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text goes first, followed by the stored response.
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
        /// Matches either of the two spellings.
        /// </summary>
        public override Boolean IsEntregado()
        {
            return IsDelivered(new List<String> { "entregado", "entregue" });
        }

        /// <summary>
        /// The current state is the one parsed last; the method returns null when none exist.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0) return null;

            return estados.Last();
        }
    }
}
