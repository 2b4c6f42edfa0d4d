/*
 * Tracks a Spring shipment by scraping the mailingtechnology.com tracking page for numSeguimiento.
 * Update first reads the carrier and destination in a guarded block whose failures are ignored. It
 * then walks the history table into ClaseEstado objects (date, status, place, observation) and
 * hands them to CheckEstados. When the page names CTT Express as the carrier, the object stores
 * that parser's class name and the same tracking number in AddNewParserProvider and
 * AddNewParserNumSeg. Errors follow the same pattern as the other parsers: -2 without a network,
 * and -1 with the exception added to errorString.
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
using System.Web;

#pragma warning disable 8618
namespace Classes
{
    [DataContract]
    public class ClaseDeliverSpring : ClaseDeliverParser
    {
        #region Construtores. 

        public ClaseDeliverSpring()
       : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSpring(string nombre, string numSeguimiento)
        : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Besides the URL and the display values, this provider also sets nombreProvFix to its own
        /// class name.
        /// </summary>
        void Initialize()
        {
            urlToNavigate = "https://www.mailingtechnology.com/tracking/?tn=" + numSeguimiento;
            nombreProv = "Spring";
            nombreProvFix = "ClaseDeliverSpring";
            pathImage = "ms-appx:///Assets/Icons/spring-icon.png";
            providerColorBackground = "#FF193495";
            providerColorForeground = "#FFEA8A00";
        }
        #endregion
        #region Metodos Publicos

        /// <summary>
        /// Rebuilds the link from numSeguimiento. Update calls it before fetching.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.mailingtechnology.com/tracking/?tn=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network, error becomes -2 and the method returns before any state is
            // touched.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
                this.isUpdating = false;
                return;
            }
            try
            {
                error = 0;
                isUpdating = true;
                isUpdated = false;

                ChangeDataURL();

                // Browser-like headers for a top-level page request. Only gzip is requested, which
                // the handler decompresses.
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
                HttpResponseMessage response = await _client.GetAsync("https://www.mailingtechnology.com/tracking/?tn=" + numSeguimiento);

                string result = await GetContent(response, false, "UTF-8", false);

                // An empty page is turned into an exception, so the catch records error -1.
                if (string.IsNullOrEmpty(result))
                {

                    throw new Exception();

                }

                errorString = result;

                List<ClaseEstado> _estados = new();


                // Carrier and destination are optional extras. If a "<" or ">" is missing after a
                // label, Substring throws here and the exception is swallowed, so the history
                // below is still parsed.
                try
                {
                    if (result.Contains("data-title=\"Carrier\""))
                    {
                        // The value is the text between the label's next ">" and the following
                        // "<". For example, data-title="Carrier">CTT Express< gives "CTT Express".
                        string carrier = result.Substring(result.IndexOf("data-title=\"Carrier\""));
                        carrier = carrier.Substring(carrier.IndexOf(">") + 1);
                        carrier = carrier.Substring(0, carrier.IndexOf("<"));

                        // This is a substring test, so any carrier text that contains "CTT
                        // Express" sets both fields. The rest of this update is unchanged.
                        if (carrier.Contains("CTT Express"))
                        {
                            AddNewParserProvider = "ClaseDeliverCTTExpress";
                            AddNewParserNumSeg = numSeguimiento;
                        }
                    }

                    if (result.Contains("data-title=\"Destination\""))
                    {
                        receiverAddress = result.Substring(result.IndexOf("data-title=\"Destination\""));
                        receiverAddress = receiverAddress.Substring(receiverAddress.IndexOf(">") + 1);
                        receiverAddress = receiverAddress.Substring(0, receiverAddress.IndexOf("<"));
                    }
                }
                catch { }

                // The history starts after "BodyBlockHistory", and its first "</tr>" closes the
                // header row.
                string stringConsulta = result.Substring(result.IndexOf("BodyBlockHistory") + 1);

                int indIniEntre1 = stringConsulta.IndexOf("</tr>");
                // Each row has four cells in order: date, status inside a span, place and
                // observation. The loop ends only when no later "<tr" is found. A missing marker
                // inside a row throws, and the outer catch sets error -1.
                while (indIniEntre1 != -1)
                {
                    stringConsulta = stringConsulta.Substring(indIniEntre1);

                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    // Dates are parsed with English culture rules, and the offset is dropped when
                    // DateTime is taken.
                    DateTimeOffset fechaOffset = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(),
                          new CultureInfo("en"));
                    DateTime fecha = fechaOffset.DateTime;


                    // The status cell is entered through its "<span", so the text read is the
                    // span's content up to "</span>", not the whole cell.
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    string estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    // "&nbsp;" is removed here, not turned into a space, so an empty cell becomes
                    // an empty place.
                    string lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", "");
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    // The observation cell gets the same "&nbsp;" removal as the place cell, so an
                    // empty cell becomes an empty observation.
                    string observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim()
                        .Replace("&nbsp;", "");

                    ClaseEstado claseEstado = new(estado, fecha,
                        await GetCoordinatesFromLugar(fecha, lugar));
                    claseEstado.observacion = observacion;
                    claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                    _estados.Add(claseEstado);

                    indIniEntre1 = stringConsulta.IndexOf("<tr");

                }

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
