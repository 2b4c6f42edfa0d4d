/*
 * Tracks an SP Express parcel by downloading the carrier's public tracking page for numSeguimiento
 * and cutting its HTML apart with IndexOf and Substring. Update fetches the page, reads the sender
 * and receiver countries, walks the history table row by row into ClaseEstado objects and hands
 * the list to CheckEstados. Failures are recorded in error (-2 without network, -1 on any
 * exception) and in errorString, which keeps the raw page so it can be logged with the exception.
 * The constructors only set display data, and ChangeDataURL keeps urlToNavigate in step with the
 * tracking number.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

#pragma warning disable 8618
namespace Classes
{
    [DataContract]
    public class ClaseDeliverSPExpress : ClaseDeliverParser
    {
        #region Constructores
        public ClaseDeliverSPExpress()
        : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSPExpress(string nombre, string numSeguimiento)
        : base(nombre, numSeguimiento)
        {
            Initialize();
        }


        /// <summary>
        /// Sets the browser URL and this provider's fixed name, icon and colours, and both
        /// constructors call it. If numSeguimiento is still null here, the concatenation leaves the
        /// URL as the bare prefix.
        /// </summary>
        void Initialize()
        {
            urlToNavigate = "https://en.sp.express/tt/" + numSeguimiento;

            nombreProv = "SP Express";
            pathImage = "ms-appx:///Assets/Icons/spexpress-icon.png";
            providerColorBackground = "#FF000000";
            providerColorForeground = "#FF327D00";
        }

        #endregion
        #region Metodos Publicos

        /// <summary>
        /// Rebuilds urlToNavigate from the current numSeguimiento. Update calls it first, so the
        /// link matches the number being fetched.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://en.sp.express/tt/" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // The network check runs before the try block. Without a network, error becomes -2 and
            // the earlier states are left untouched.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
                this.isUpdating = false;
                return;
            }
            try
            {
                // Resets the flags for this run. isUpdating stays true until the last line of the
                // method, which runs after the catch as well.
                error = 0;
                isUpdating = true;
                isUpdated = false;

                ChangeDataURL();

                // The headers imitate a browser's top-level page request. Only gzip is asked for,
                // which matches the handler's automatic decompression.
                var _client = new HttpClient(new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip })
                {
                    DefaultRequestHeaders =
                {
                    {"Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.7"},
                    {"Accept-Encoding", "gzip"},
                    {"User-Agent", App.agent},
                    {"Connection", "Keep-Alive"},
                    {"Sec-Fetch-Dest", "document"},
                    {"Sec-Fetch-Mode", "navigate"},
                    {"Sec-Fetch-Site", "none"}
                }
                };
                HttpResponseMessage response = await _client.GetAsync("https://en.sp.express/tt/" + numSeguimiento);

                string result = await GetContent(response, false, "UTF-8", false);

                // An empty body is turned into an exception, so the catch below sets error -1 as
                // it does for any other failure.
                if (string.IsNullOrEmpty(result))
                {
                    throw new Exception();
                }

                // The raw page is stored here so that a later parse failure is logged together
                // with the HTML that caused it.
                errorString = result;

                List<ClaseEstado> _estados = new();

                if (result.Contains("Sender country"))
                {
                    // Starts at the label, skips to the next "<td>", moves past its ">" and keeps
                    // the text up to "</td>". For example, "Sender country</th><td> Spain </td>"
                    // gives "Spain".
                    senderAddress = result.Substring(result.IndexOf("Sender country"));
                    senderAddress = senderAddress.Substring(senderAddress.IndexOf("<td>"));
                    senderAddress = senderAddress.Substring(senderAddress.IndexOf(">") + 1);
                    senderAddress = senderAddress.Substring(0, senderAddress.IndexOf("</td>")).Trim();
                }
                if (result.Contains("Receiver country"))
                {
                    receiverAddress = result.Substring(result.IndexOf("Receiver country"));
                    receiverAddress = receiverAddress.Substring(receiverAddress.IndexOf("<td>"));
                    receiverAddress = receiverAddress.Substring(receiverAddress.IndexOf(">") + 1);
                    receiverAddress = receiverAddress.Substring(0, receiverAddress.IndexOf("</td>")).Trim();
                }

                // The history is taken from the last "list hTop" marker. The first "</tr>" after
                // it closes the header row, so parsing starts at the first data row.
                string stringConsulta = result.Substring(result.LastIndexOf("list hTop") + 1);

                int indIniEntre1 = stringConsulta.IndexOf("</tr>");
                // Each pass reads one row: the first cell holds the date and the second the status
                // text. If a marker is missing, IndexOf returns -1 and Substring throws; the catch
                // then sets error -1, and no rows from this run reach CheckEstados.
                while (indIniEntre1 != -1)
                {
                    string lugar = string.Empty;

                    stringConsulta = stringConsulta.Substring(indIniEntre1);

                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    // The date is parsed with English culture rules. Taking DateTime then drops
                    // the offset and keeps the clock time shown on the page.
                    DateTimeOffset fechaOffset = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(),
                        new CultureInfo("en"));
                    DateTime fecha = fechaOffset.DateTime;

                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    string estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                    // A place in brackets is split off the status. For example, "Arrived at hub
                    // (Madrid)" gives lugar "Madrid" and estado "Arrived at hub"; without
                    // brackets, lugar stays empty.
                    if (estado.Contains("("))
                    {
                        lugar = estado.Substring(estado.IndexOf("(") + 1);
                        lugar = lugar.Substring(0, lugar.IndexOf(")"));
                        estado = estado.Replace("(" + lugar + ")", "").Trim();
                    }

                    // Each row awaits GetCoordinatesFromLugar before the next row is read, so the
                    // lookups run one after another.
                    ClaseEstado claseEstado = new(estado, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                    claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                    _estados.Add(claseEstado);

                    // The loop ends when no further "<tr>" exists, or when "</table" comes before
                    // the next "<tr>". This keeps rows of later tables out.
                    indIniEntre1 = stringConsulta.IndexOf("<tr>");
                    if (stringConsulta.IndexOf("</table") < indIniEntre1)
                    {
                        break;
                    }
                }

                // CheckEstados receives the rows in page order together with the manualUpdate
                // flag.
                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                errorString = $"ex: {ex}{Environment.NewLine}{errorString}";
                error = -1;
            }
            isUpdating = false;

        }

        /// <summary>
        /// Counts the parcel as delivered when IsDelivered finds "delivered", with null passed as
        /// the second argument.
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "delivered" }, null);
        }

        /// <summary>
        /// Returns the first entry of estados, or null when the list is null or empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            List<ClaseEstado> _estados = estados;
            if (_estados != null)
            {
                return _estados.FirstOrDefault();
            }
            return null;
        }

        public List<ClaseLocation> GetLocations()
        {
            return GetLocations(false);
        }

        #endregion
    }
}
