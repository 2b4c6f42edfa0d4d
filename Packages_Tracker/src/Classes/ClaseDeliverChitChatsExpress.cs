/*
 * Tracks Chit Chats Express parcels by fetching the public HTML tracking page and pulling history
 * rows out of it with string searches. Alongside the history, Update looks for a partner-carrier
 * block. For Canada Post, USPS or Asendia it stores the name of the matching parser class in
 * AddNewParserProvider and the partner's tracking number in AddNewParserNumSeg. Each history row
 * yields a date, a time, a description and a place, and the place is passed to
 * GetCoordinatesFromLugar before the ClaseEstado is built. The collected list goes to
 * CheckEstados, and the delivery and current-status checks read the stored estados.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.Serialization;
using System.Net;
using System.Net.Http;
using System.Web;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverChitChatsExpress : ClaseDeliverParser
    {
        public ClaseDeliverChitChatsExpress()
        : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverChitChatsExpress(string nombre, string numSeguimiento)
        : base(nombre, numSeguimiento)
        {
            Initialize();

        }
        private void Initialize()
        {
            urlToNavigate = "https://chitchats.com/tracking/" + numSeguimiento;
            nombreProv = "Chit Chats Express";
            pathImage = "ms-appx:///Assets/Icons/chitchatsexpress-icon.png";
            providerColorBackground = "#FF152342";
            providerColorForeground = "#FFD12A37";
        }
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://chitchats.com/tracking/" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network nothing is fetched and error becomes -2; isUpdating is still
            // cleared at the end.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Flags are reset before the request; error stays 0 unless the catch sets it
                    // to -1.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    var handler = new HttpClientHandler() { AutomaticDecompression = System.Net.DecompressionMethods.GZip };

                    HttpClient client = new HttpClient(handler)
                    {
                        DefaultRequestHeaders = {
                                    { "Accept", "text/html, application/xhtml+xml"},
                                    { "Accept-Encoding", "gzip"},
                                    { "User-Agent", App.agent},
                                    { "Connection", "Keep-Alive"},
                                    { "Host", "chitchats.com"},
                                    { "Referer", "https://chitchats.com/tracking"}
                                }
                    };

                    HttpResponseMessage response = await client.GetAsync("https://chitchats.com/tracking/" + numSeguimiento);
                    string stringResult = await GetContent(response);
                    if (!string.IsNullOrEmpty(stringResult))
                    {
                        // The raw page is kept in errorString so that, when parsing fails, the
                        // catch can put the exception text in front of it.
                        errorString = stringResult;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // The partner-carrier block is optional. Its own try/catch discards a
                        // malformed block so that the history below is still parsed.
                        if (stringResult.Contains(">Partner carrier"))
                        {
                            try
                            {
                                // The carrier name is the text after the first self-closing tag in
                                // the block's paragraph, up to the next tag. The partner tracking
                                // number is the text of the anchor that follows.
                                string carrierPartner = stringResult.Substring(stringResult.IndexOf(">Partner carrier"));
                                carrierPartner = carrierPartner.Substring(carrierPartner.IndexOf("<p>") + 1);
                                carrierPartner = carrierPartner.Substring(carrierPartner.IndexOf("/>") + 2);
                                var carrier = carrierPartner.Substring(0, carrierPartner.IndexOf("<")).Trim();
                                carrierPartner = carrierPartner.Substring(carrierPartner.IndexOf("<a") + 1);
                                carrierPartner = carrierPartner.Substring(carrierPartner.IndexOf(">") + 1);
                                carrierPartner = carrierPartner.Substring(0, carrierPartner.IndexOf("</a>"));
                                // Matching is case-insensitive through ToLower, e.g. 'USPS Ground'
                                // contains 'usps' and selects ClaseDeliverUSPS. Any other carrier
                                // leaves both AddNewParser fields unchanged.
                                if (carrier.ToLower().Contains("canada post"))
                                {
                                    AddNewParserProvider = "ClaseDeliverCanadaPost";
                                    AddNewParserNumSeg = carrierPartner;
                                }
                                else if (carrier.ToLower().Contains("usps"))
                                {
                                    AddNewParserProvider = "ClaseDeliverUSPS";
                                    AddNewParserNumSeg = carrierPartner;
                                }
                                else if (carrier.ToLower().Contains("asendia"))
                                {
                                    AddNewParserProvider = "ClaseDeliverAsendia";
                                    AddNewParserNumSeg = carrierPartner;
                                }
                            }
                            catch { }

                        }

                        string stringConsulta;
                        int estadoIndexHistorial;
                        // The search starts just past 'tracking-history'. If that marker is
                        // missing, -1 + 1 gives 0 and the whole page is searched.
                        stringConsulta = stringResult.Substring(stringResult.IndexOf("tracking-history") + 1);

                        estadoIndexHistorial = stringConsulta.IndexOf("<tr");
                        // fechaStr is declared outside the loop, so a row whose first cell is
                        // empty reuses the date from the previous row; only the time is read fresh
                        // for every row.
                        string fechaStr = string.Empty;
                        while (estadoIndexHistorial != -1) //Encuentra otro estado
                        {
                            stringConsulta = stringConsulta.Substring(estadoIndexHistorial);
                            DateTime fecha = new DateTime { };
                            string lugar = string.Empty;
                            string descri = string.Empty;
                            string horaStr = string.Empty;
                            string fechaCompleta = string.Empty;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // A non-empty first cell holds the date inside a span. Whichever span
                            // comes next holds the time.
                            if (!string.IsNullOrEmpty(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim()))
                            {
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                fechaStr = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();
                            }
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            horaStr = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();
                            // Date and time are joined with a space, e.g. 'Mar 4, 2021' and '3:15
                            // PM' give 'Mar 4, 2021 3:15 PM'. This is parsed with English culture,
                            // and .DateTime keeps the clock time as written.
                            fechaCompleta = fechaStr + " " + horaStr;
                            if (!string.IsNullOrEmpty(fechaCompleta))
                            {
                                fecha = DateTimeOffset.Parse(fechaCompleta, new System.Globalization.CultureInfo("en")).DateTime;
                            }
                            // After the date cell come the description cell and then the place
                            // cell, in that order.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            descri = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // The coordinate lookup is awaited for each row, so rows are processed
                            // one after another.
                            ClaseEstado _estado = new ClaseEstado(descri, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(_estado);

                            // The loop stops when no further '<tr' exists or when '</table>'
                            // appears before it. A missing '</table>' yields -1, which also stops
                            // the loop.
                            estadoIndexHistorial = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table>") < estadoIndexHistorial)
                            {
                                estadoIndexHistorial = -1;
                            }
                        }
                        // CheckEstados gets the new list, even an empty one, along with the
                        // manualUpdate flag.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception f) { errorString = "ex:" + f.ToString() + System.Environment.NewLine + errorString; error = -1; }
            }
            else { error = -2; }
            isUpdating = false;
        }
        public override bool IsEntregado()
        {
            // Counts as delivered when IsDelivered matches 'delivered'; the second argument is
            // null.
            return IsDelivered(new List<string> { "delivered"}, null);
        }
        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null for an empty history, otherwise the first stored status.
            if (estados.Count <= 0) { return null; }
            return estados.First();
        }
    }
}
