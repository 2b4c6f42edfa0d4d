/*
 * Tracks Speedex parcels with two HTTP requests sharing one cookie container: the voucher search
 * page first, then the track-and-trace page, whose HTML timeline is parsed. Each timeline card
 * gives a status from its heading and a date from its span, and the list is passed to
 * CheckEstados. Delivery is not found by keyword; instead auxBool is set during parsing when a
 * delivered marker appears, and IsEntregado returns it.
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
    public class ClaseDeliverSpeedex : ClaseDeliverParser
    {
        

        #region constructores

        public ClaseDeliverSpeedex() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSpeedex(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        #endregion

        #region funciones

        /// <summary>
        /// The navigation URL carries the tracking number as voucher_code, so it is rebuilt by
        /// ChangeDataURL whenever Update runs.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "http://www.speedex.gr/isapohi.asp?voucher_code=" + numSeguimiento + "&searcggo=Submit";
            nombreProv = "Speedex";
            pathImage = "ms-appx:///Assets/Icons/speedex-icon.png";
            providerColorBackground = "#FF019848";
            providerColorForeground = "#FF2E3192";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.speedex.gr/isapohi.asp?voucher_code=" + numSeguimiento + "&searcggo=Submit";
        }

        /// <summary>
        /// Error codes: 0 while running, -1 on any exception, -2 without network; isUpdating is
        /// cleared at the end on every path.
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
                    // The container is attached to the handler after the client is built but
                    // before any request is sent, so cookies set by the first response go out with
                    // the second request.
                    CookieContainer cookieContainer = new CookieContainer();                    
                    HttpClient client = new HttpClient(handler);
                    handler.CookieContainer = cookieContainer;
                    client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.speedex.gr");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The response of this first request is not read; it only serves to receive
                    // cookies.
                    var response = await client.GetAsync("http://www.speedex.gr/isapohi.asp?voucher_code=" + numSeguimiento + "&searcggo=Submit");

                    // Added after the first request, so only the second request carries the
                    // Referer header.
                    client.DefaultRequestHeaders.Add("Referer", "http://www.speedex.gr/isapohi.asp?voucher_code=" + numSeguimiento + "&searcggo=Submit");
                    var content = (await client.GetAsync("http://www.speedex.gr/speedex/NewTrackAndTrace.aspx?number=" + numSeguimiento)).Content;

                    string html = null;
                    var stream = await content.ReadAsStreamAsync();

                    using (var reader = new StreamReader(stream))
                    {
                        html = await reader.ReadToEndAsync();
                    }

                    if (!String.IsNullOrEmpty(html))
                    {
                        errorString = html;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Reset before parsing so an earlier delivered result does not carry over
                        // into this pass.
                        auxBool = false;
                        // If no timeline card exists, IndexOf returns -1 and Substring throws,
                        // which is recorded as error -1.
                        var stringConsulta = html.Substring(html.IndexOf("div class=\"timeline-card"));

                        // Starting at 0 makes the first pass keep the text as it is, already
                        // positioned on the first card.
                        var index = 0;
                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);
                            // Contains scans all the remaining text, not just the current card, so
                            // the flag becomes true once the marker appears anywhere from this
                            // card onward.
                            auxBool = auxBool || stringConsulta.Contains("delivered-speedex");

                            DateTime fecha = new DateTime();
                            string lugar = "";                            
                            string estado = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<h4") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Status is the text of the card's h4 heading; paragraph tags inside
                            // it are dropped and each closing tag becomes ". ", so
                            // "<p>A</p><p>B</p>" reads "A. B.".
                            estado = stringConsulta.Substring(0,stringConsulta.IndexOf("</h4>")).Trim();
                            if (estado.Contains("<p"))
                            {
                                estado = estado.Replace("<p>", "").Replace("</p>", ". ").Trim();
                            }

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The span text has the literal word "στις" removed and is trimmed;
                            // the variable lugar holds this text but is only used to read the
                            // date.
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Replace("στις","").Trim();

                            // Only the part after the first comma is parsed, with Bulgarian
                            // culture rules; an empty span leaves fecha at the default DateTime.
                            if(!String.IsNullOrEmpty(lugar))
                                fecha = DateTimeOffset.Parse(lugar.Substring(lugar.IndexOf(",") + 1), new CultureInfo("bg")).DateTime;
                            
                            // Built without coordinates, unlike the other parsers.
                            var _estado = new ClaseEstado(estado, fecha);
                            _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                            _estados.Add(_estado);

                            // The next card start is searched in what remains after this card's
                            // span; -1 ends the loop.
                            index = stringConsulta.IndexOf("div class=\"timeline-card");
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
                error = -2;
            }
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Holds the result of the last successful parse; before any parse it is whatever the
            // base class holds.
            return auxBool;
        }

        /// <summary>
        /// Returns null when empty, otherwise the last stored state.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
            {
                return null;
            }
            return estados.Last();
        }

        #endregion
    }
}
