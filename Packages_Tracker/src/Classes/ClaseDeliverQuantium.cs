/*
 * Tracks a shipment for one carrier by downloading an HTML status list and cutting each status row
 * out of it with string searches. Initialize and ChangeDataURL build the same browser link from
 * numSeguimiento, and Update rebuilds it before each fetch so it reflects the current number.
 * Update sets error to 0, to -1 after any exception (parse failures included) or to -2 when no
 * network is reported. It builds a fresh ClaseEstado list, passes it to CheckEstados and clears
 * isUpdating on every path. GetClaseEstadoActual takes the first stored status as the current one.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Classes
{
    [System.Runtime.Serialization.DataContract]
    public class ClaseDeliverQuantium : ClaseDeliverParser
    {
        #region Constructores

        /// <summary>
        /// Both constructors end with Initialize, so name, icon, colours and link are set whichever
        /// one runs.
        /// </summary>
        public ClaseDeliverQuantium() : base(false, false, false, false, false, false) { Initialize(); }
        public ClaseDeliverQuantium(string nombre, string numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

        private void Initialize()
        {
            urlToNavigate = "http://track.quantiumsolutions.com/?TrackNo=%2C" + this.numSeguimiento;
            nombreProv = "Quantium Solutions";
            pathImage = "ms-appx:///Assets/Icons/quantium-icon.png";
            providerColorBackground = "#FF004650";
            providerColorForeground = "#FFADC435";
        }

        #endregion

        #region Metodos

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://track.quantiumsolutions.com/?TrackNo=%2C" + this.numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // The flags are reset before the request; isUpdating is cleared after the
                    // try/catch, so it returns to false even when an exception lands in the catch.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    HttpClient client = new HttpClient();
                    // The status list comes from a different endpoint than the browser link, with
                    // the tracking number appended as is; whatever body comes back is read,
                    // whatever the status code.
                    HttpContent httpResponse = (await client.GetAsync("http://track.quantiumsolutions.com/CentralTrackNTrace/GetStatusList?trackingNumber=" + numSeguimiento)).Content;
                    string responseFirstString = null;
                    var streamPage = await httpResponse.ReadAsStreamAsync();
                    using (var reader = new System.IO.StreamReader(streamPage))
                    {
                        responseFirstString = await reader.ReadToEndAsync();
                    }

                    if (!String.IsNullOrEmpty(responseFirstString))
                    {
                        // The raw page is kept in errorString so that, if parsing throws, the
                        // catch can put the exception text in front of it.
                        errorString = responseFirstString;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        
                        // Parsing starts after the last 'trackSummary'; if it is absent,
                        // LastIndexOf gives -1 and the +1 makes the search start at the whole
                        // page.
                        string stringConsulta = responseFirstString.Substring(responseFirstString.LastIndexOf("trackSummary") + 1);

                        // The loop runs only if a '<tbody' follows; each later pass starts at the
                        // index of the next '<tr'.
                        var counterConsultas = stringConsulta.IndexOf("<tbody");

                        while (counterConsultas != -1)
                        {
                            stringConsulta = stringConsulta.Substring(counterConsultas);

                            DateTime fechaLocal = new DateTime();
                            string estado = "";
                            string lugar = "";
                            string observacion = "";
                            string fechaHora = "";

                            // Each field is read the same way: jump past the opening tag's name,
                            // then past its '>', then take the text up to the closing tag. A
                            // missing closing tag passes -1 as the length to Substring, which
                            // throws and ends the update with error -1.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // observacion is written here and again from the last two cells below;
                            // only the last cell's text ends up on the status.
                            observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // This cut keeps the '<' of '<td', but the next line moves past the
                            // tag's '>' just the same.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            fechaHora = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            if (!String.IsNullOrEmpty(fechaHora))
                            {
                                // Dates are parsed with English culture and only the DateTime part
                                // is kept, dropping any offset. An empty cell leaves fechaLocal at
                                // default(DateTime), and an unparseable one throws into the catch.
                                fechaLocal = DateTimeOffset.Parse(fechaHora, new System.Globalization.CultureInfo("en")).DateTime;
                            }

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // GetCoordinatesFromLugar is awaited once per row, so rows are
                            // resolved one after another in page order.
                            ClaseEstado estadoT = new ClaseEstado(estado, fechaLocal, await GetCoordinatesFromLugar(fechaLocal, lugar));
                            estadoT.AddCaracteristics(nombreProv, this.pathImage, providerColorBackground, providerColorForeground, this.numSeguimiento);
                            estadoT.observacion = observacion;
                            _estados.Add(estadoT);

                            // Another pass runs only when '</table>' lies after the next '<tr'.
                            // For example, '<tr' at 40 with '</table>' at 900 reads one more row,
                            // and '</table>' at 12 stops the loop. A missing '</table>' gives -1,
                            // which is below any found index, so that also stops it.
                            counterConsultas = stringConsulta.IndexOf("<tr");

                            if (stringConsulta.IndexOf("</table>") < counterConsultas) counterConsultas = -1;
                        }

                        // CheckEstados runs only for a non-empty body; an empty body leaves the
                        // stored statuses untouched and error at 0.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    // The exception text goes in front of whatever errorString held, which is the
                    // raw page if the download had already finished.
                    errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                // -2 marks an update skipped because no network was reported; nothing is fetched
                // and errorString is left as it was.
                error = -2;
            }
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // The delivery check passes the single keyword 'delivered' and null to the base
            // IsDelivered.
            return IsDelivered(new List<string>() { "delivered" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null when no statuses are stored; otherwise the first entry is taken as
            // current.
            if (estados.Count <= 0) return null;
            return estados.First();
        }

        #endregion
    }
}
