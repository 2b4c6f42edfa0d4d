/*
 * Tracks a shipment for one carrier by downloading a French-language event page and cutting each
 * table row into date, service, place, status and remark with string searches. Update resets the
 * flags, rebuilds the browser link and fetches the page with gzip decompression. It builds a fresh
 * ClaseEstado list and passes it to CheckEstados; error ends as 0, as -1 after any exception or as
 * -2 when no network is reported. GetClaseEstadoActual takes the last stored status as current,
 * and GetLocations forwards to the base overload with false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    [System.Runtime.Serialization.DataContract]
    public class ClaseDeliverRapidPoste : ClaseDeliverParser
    {
        #region Constructores

        /// <summary>
        /// Both constructors end with Initialize, so provider fields and the link are set whichever
        /// one runs.
        /// </summary>
        public ClaseDeliverRapidPoste() : base(false, false, false, false, false, false) { Initialize(); }
        public ClaseDeliverRapidPoste(string nombre, string numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

        private void Initialize()
        {
            urlToNavigate = "http://www.rapidposte.poste.tn/fr/Item_Events.asp?ItemId=" + numSeguimiento + "&submit22.x=13&submit22.y=8";
            nombreProv = "Rapid Poste";
            pathImage = "ms-appx:///Assets/Icons/rapidposte-icon.png";
            providerColorBackground = "#FF333366";
            providerColorForeground = "#FFF68713";
        }

        #endregion

        #region Metodos

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.rapidposte.poste.tn/fr/Item_Events.asp?ItemId=" + numSeguimiento + "&submit22.x=13&submit22.y=8";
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

                    // The headers are set through a collection initializer on
                    // DefaultRequestHeaders, so they go with the request this client sends.
                    var handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    HttpClient client = new HttpClient(handler)
                    {
                        DefaultRequestHeaders = {
                            { "Accept-Encoding", "gzip" },
                            { "User-Agent", Packages_Tracker.App.agent },
                            { "Host", "www.rapidposte.poste.tn" },
                            { "Connection", "Keep-Alive" }
                        }
                    };
                    // The fetched address is the same one ChangeDataURL stores in urlToNavigate.
                    HttpContent httpResponse = (await client.GetAsync("http://www.rapidposte.poste.tn/fr/Item_Events.asp?ItemId=" + numSeguimiento + "&submit22.x=13&submit22.y=8")).Content;
                    string responseFirstString = null;
                    var streamPage = await httpResponse.ReadAsStreamAsync();
                    using (var reader = new System.IO.StreamReader(streamPage))
                    {
                        responseFirstString = await reader.ReadToEndAsync();
                    }

                    if (!String.IsNullOrEmpty(responseFirstString))
                    {
                        errorString = responseFirstString;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Parsing starts just after the first 'tabmen'; if it is absent, -1 plus 1
                        // makes the search start at the whole page.
                        string stringConsulta = responseFirstString.Substring(responseFirstString.IndexOf("tabmen") + 1);

                        // The first pass starts at the first '</tr>' after that marker, and later
                        // passes start at the next '<tr'.
                        var counterConsultas = stringConsulta.IndexOf("</tr>");

                        while (counterConsultas != -1)
                        {
                            stringConsulta = stringConsulta.Substring(counterConsultas);

                            DateTime fechaLocal = new DateTime();
                            string estado = "";
                            string lugar = "";
                            string servicio = "";
                            string observacion = "";
                            string fechaHora = "";

                            // The date is the first cell read; this cut keeps '<td', and the next
                            // line moves past its '>'.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            fechaHora = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            if (!String.IsNullOrEmpty(fechaHora))
                            {
                                // Parsed with French culture, keeping only the DateTime part; an
                                // empty cell leaves default(DateTime), and an unparseable one
                                // throws into the catch.
                                fechaLocal = DateTimeOffset.Parse(fechaHora, new System.Globalization.CultureInfo("fr")).DateTime;
                            }

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            servicio = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // '&nbsp;' entities in the place become spaces before the place is
                            // used for geocoding.
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The replacement turns a mis-decoded form of the accented 'Livré'
                            // back into the proper word; IsEntregado passes 'livré' as its
                            // keyword.
                            estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("LivrÃ©", "Livré");

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // '<br>' tags are removed from the remark before it is passed to
                            // EncodeHTML.
                            observacion = EncodeHTML(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("<br>", ""));

                            // The service is appended to the place only when it is non-empty:
                            // place 'A' with service 'B' gives 'A, B', and with an empty service
                            // just 'A'.
                            ClaseEstado estadoT = new ClaseEstado(estado, fechaLocal, await GetCoordinatesFromLugar(fechaLocal, lugar + (String.IsNullOrEmpty(servicio) ? "" : ", " + servicio)));
                            estadoT.AddCaracteristics(nombreProv, this.pathImage, providerColorBackground, providerColorForeground, this.numSeguimiento);
                            estadoT.observacion = observacion;
                            _estados.Add(estadoT);

                            // Another row is read only when '</table' comes after the next '<tr';
                            // a missing '</table' gives -1, which also ends the loop.
                            counterConsultas = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < counterConsultas) counterConsultas = -1;
                        }

                        // CheckEstados runs only for a non-empty body; an empty body leaves the
                        // stored statuses untouched and error at 0.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    // The exception text goes in front of whatever errorString held, which is the
                    // raw page if the download had finished.
                    errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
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
            // The delivery check passes the single keyword 'livré' and null to the base
            // IsDelivered.
            return IsDelivered(new List<string>() { "livré" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null when no statuses are stored; otherwise the last entry is taken as
            // current.
            if (estados.Count <= 0) return null;
            return estados.Last();
        }

        /// <summary>
        /// Parameterless entry point that always passes false to the base GetLocations overload.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(false);
        }

        #endregion
    }
}
