/*
 * Tracks CJ Logistics Singapore shipments by downloading the public HTML tracking page for
 * numSeguimiento and slicing status rows out of it with plain string searches. Initialize and
 * ChangeDataURL build the same page address, and Update calls ChangeDataURL first so that a
 * changed tracking number is used for the request. Update reads the cells of each table row in
 * place and turns each row into a ClaseEstado tagged with the provider's name, icon and colours.
 * It then hands the whole list to CheckEstados. The three small classes at the end describe a
 * nested packet, result and route structure whose fields are kept as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.Serialization;
using System.Net.Http;
using System.Globalization;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverCJLogisticsSG : ClaseDeliverParser
    {
        public ClaseDeliverCJLogisticsSG()
        : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverCJLogisticsSG(string nombre, string numSeguimiento)
        : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        /// <summary>
        /// Sets the display data shared by both constructors; it runs after the base constructor,
        /// so the URL picks up whatever numSeguimiento the base has set.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://b2bex2.cjlogistics-global.com/gnexs/Tracking/SG?slipno=" + numSeguimiento;
            nombreProv = "CJ Logistics (Singapore)";
            pathImage = "ms-appx:///Assets/Icons/cjlogistics-icon.png";
            providerColorBackground = "#FFFFFFFF";
            providerColorForeground = "#FF007DC3";
        }
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://b2bex2.cjlogistics-global.com/gnexs/Tracking/SG?slipno=" + numSeguimiento;
        }
        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network the fetch is skipped and error is set to -2; isUpdating is still
            // cleared at the end either way.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Flags are reset before the request; error stays 0 unless the catch below
                    // sets it to -1.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    var handler = new HttpClientHandler() { AutomaticDecompression = System.Net.DecompressionMethods.GZip };

                    HttpClient client = new HttpClient(handler)
                    {
                        DefaultRequestHeaders = {
                                    { "Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9"},
                                    { "Accept-Encoding", "gzip"},
                                    { "User-Agent", App.agent},
                                    { "Referer", "https://www.cjlogistics.com/"},
                                    { "Host", "b2bex2.cjlogistics-global.com"},
                                    { "Connection", "Keep-Alive"}
                                }
                    };

                    HttpResponseMessage response = await client.GetAsync("https://b2bex2.cjlogistics-global.com/gnexs/Tracking/SG?slipno=" + numSeguimiento);
                    string stringResult = await GetContent(response);
                    if (!string.IsNullOrEmpty(stringResult))
                    {
                        // The raw page is kept in errorString so that, if parsing fails, the catch
                        // block can put the exception text in front of it.
                        errorString = stringResult;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        string stringConsulta;
                        int estadoIndexHistorial;
                        // LastIndexOf takes the last 'Delivery Status Table' marker, and the
                        // search for '</tr' then skips past the first row end after it. If the
                        // marker is missing, -1 + 1 gives 0, so the whole page is searched.
                        stringConsulta = stringResult.Substring(stringResult.LastIndexOf("Delivery Status Table") + 1);
                        estadoIndexHistorial = stringConsulta.IndexOf("</tr");
                        while (estadoIndexHistorial != -1) //Encuentra otro estado
                        {
                            // Each row is consumed as three cells in order: place, date,
                            // description. Any missing tag makes Substring throw, which ends in
                            // the catch with error -1.
                            stringConsulta = stringConsulta.Substring(estadoIndexHistorial);
                            DateTime fecha = new DateTime { };
                            string lugar = string.Empty;
                            string descri = string.Empty;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The date cell is parsed with English culture; taking .DateTime keeps
                            // the clock time as written and drops any offset.
                            fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new System.Globalization.CultureInfo("en")).DateTime;
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            descri = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            ClaseEstado _estado = new ClaseEstado(descri, fecha);
                            _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(_estado);

                            // The loop ends when no further '<tr' exists or when '</table' comes
                            // before it. If no '</table' remains, IndexOf returns -1, which is
                            // below any found row index, so the loop also stops.
                            estadoIndexHistorial = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < estadoIndexHistorial)
                            {
                                estadoIndexHistorial = -1;
                            }
                        }
                        // CheckEstados gets the freshly built list, even an empty one, together
                        // with the manualUpdate flag.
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
            // Counts as delivered when IsDelivered matches the keyword 'delivered'; the second
            // argument is passed as null.
            return IsDelivered(new List<string> { "delivered"}, null);
        }
        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null for an empty history, otherwise the first stored status.
            if (estados.Count <= 0) { return null; }
            return estados.First();
        }
    }
    /// <summary>
    /// Data class with public setters: a result list, each entry holding route items that carry an
    /// accept time and a remark as strings.
    /// </summary>
    public class PackageCJPacket
    {
        public List<CJPacketResult> result { get; set; }
    }
    public class CJPacketResult
    {
        public List<CJPacketRoute> route { get; set; }
    }
    public class CJPacketRoute
    {
        public string acceptTime { get; set; }
        public string remark { get; set; }
    }
}
