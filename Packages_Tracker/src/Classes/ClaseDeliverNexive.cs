/*
 * Downloads a tracking page with the number in the query and cuts out the history panel. It reads
 * each state detail block in turn: the title text, an optional orange subtitle stored as
 * observacion, a place and a date. Month names are Italian and go through TranslateMonth before
 * English parsing. The loop moves forward by cutting stringConsultaOrig just past each stateDetail
 * marker, and each block is bounded by the next stateBlock or else by "dettagli". Update reports
 * through error (0, -1 on a caught exception, -2 without network) and clears isUpdating at the
 * end. Delivery is judged by the word "consegnato".
 */
using System;
using System.Collections.Generic;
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
    #region ClaseDeliverNexive
    public class ClaseDeliverNexive : ClaseDeliverParser
    {
        public ClaseDeliverNexive()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverNexive(String nombre, String numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The tracking number goes into the b query parameter.
            this.urlToNavigate = "https://tracking.nexive.it/?&b=" + this.numSeguimiento;
            this.nombreProv = "Nexive";
            this.pathImage = "ms-appx:///Assets/Icons/nexive-icon.png";
            this.providerColorBackground = "#FFF17D14";
            this.providerColorForeground = "#FF232D66";
        }

        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://tracking.nexive.it/?&b=" + this.numSeguimiento;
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

                    var httpClient = new HttpClient(new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip });
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", global::Packages_Tracker.App.agent);
                    httpClient.DefaultRequestHeaders.Add("Host", "tracking.nexive.it");
                    // A Referer pointing at the site's own root is sent along with the request.
                    httpClient.DefaultRequestHeaders.Add("Referer", "https://tracking.nexive.it/");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    
                    HttpResponseMessage response = await httpClient.GetAsync("https://tracking.nexive.it/?&b=" + this.numSeguimiento);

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

                        string stringConsultaOrig = html.Substring(html.LastIndexOf("pnlTrackingState pnlHistory") + 1);
                        // index is IndexOf plus one, so a missing marker yields 0, the loop's end
                        // condition, and a found one points one character into the marker.
                        int index = stringConsultaOrig.IndexOf("stateDetail") + 1;

                        while (index != 0)
                        {
                            // Starting one character inside the marker means the next search
                            // cannot find this same stateDetail again.
                            stringConsultaOrig = stringConsultaOrig.Substring(index);

                            string stringConsulta = stringConsultaOrig;
                            // The block ends at the next stateBlock; if neither stateBlock nor
                            // "dettagli" is present, Substring(0, -1) throws into the catch.
                            if (stringConsulta.Contains("stateBlock"))
                                stringConsulta = stringConsulta.Substring(0, stringConsulta.IndexOf("stateBlock"));
                            else // Tiene desculdo aceptado. No tiene fecha
                                stringConsulta = stringConsulta.Substring(0, stringConsulta.IndexOf("dettagli")); // cadena "Dettagli Spedizioni"

                            DateTime fecha = new DateTime();
                            string texto = "";
                            string observacion = "";
                            string fechastring;
                            string lugar;

                            // The blue title div holds the event text.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("nx_title nx_blue") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            texto = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();

                            // The orange subtitle is optional; without it observacion stays empty.
                            if (stringConsulta.Contains("nx_subTitle nx_orange"))
                            {
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("nx_subTitle nx_orange") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();
                            }

                            // The first grey text div is the place and the second the date; each
                            // search resumes just after the previous match, so the second finds
                            // the next one.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("nx_text nx_grey") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("nx_text nx_grey") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            fechastring = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();

                            // Months are mapped to English first so the English culture can read
                            // them.
                            fecha = DateTimeOffset.Parse(TranslateMonth(fechastring), new System.Globalization.CultureInfo("en")).DateTime;

                            ClaseEstado c = new ClaseEstado(texto, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            c.observacion = observacion;
                            c.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(c);

                            // With no further stateDetail marker, index becomes 0 and the loop
                            // ends.
                            index = stringConsultaOrig.IndexOf("stateDetail") + 1;

                        }

                        // The statuses are passed in page order with the manualUpdate flag.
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

        public override Boolean IsEntregado()
        {
            // Delivery is judged by the single Italian word "consegnato", with null as the second
            // list.
            List<string> s1 = new List<string>() { "consegnato" };
            return IsDelivered(s1, null);
        }

        /// <summary>
        /// Returns the first stored status, or null when the list is empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
            {
                return null;
            }

            return this.estados.First();
        }


        /// <summary>
        /// Plain, case-sensitive substring replacement anywhere in the text, so "mag" becomes "may"
        /// but "Mag" does not. feb, mar, apr and nov are spelled the same in both languages and
        /// need no entry.
        /// </summary>
        private string TranslateMonth(string month)
        {
            month = month.Replace("gen", "jan");
            month = month.Replace("mag", "may");
            month = month.Replace("giu", "jun");
            month = month.Replace("lug", "jul");
            month = month.Replace("ago", "aug");
            month = month.Replace("set", "sep");
            month = month.Replace("ott", "oct");
            month = month.Replace("dic", "dec");
            return month;
        }
    }
    #endregion
}
