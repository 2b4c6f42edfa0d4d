/*
 * Tracks Speedpak parcels through the OrangeConnex tracking service. Update posts the tracking
 * number as JSON and deserializes the reply into the PackageSpeedpak classes at the end of the
 * file. It then turns each trace of the first waybill into a ClaseEstado with a date and a place,
 * which CheckEstados in the base class receives. The current state is the first one stored, and
 * delivery is found by the keyword "delivered".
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
using Newtonsoft.Json;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSpeedpak : ClaseDeliverParser
    {

        #region constructores

        public ClaseDeliverSpeedpak() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSpeedpak(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        #endregion

        #region funciones

        /// <summary>
        /// urlToNavigate is the public tracking page, while Update posts to a separate API host;
        /// neither address contains the tracking number.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "http://www.orangeconnex.com.cn/tracking";
            nombreProv = "Speedpak";
            pathImage = "ms-appx:///Assets/Icons/orangeconnex-icon.png";
            providerColorBackground = "#FFfE6A2A";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.orangeconnex.com.cn/tracking";
        }

        /// <summary>
        /// Error codes: 0 while running, -1 on any exception, including malformed JSON or dates,
        /// and -2 without network.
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
                    CookieContainer cookieContainer = new CookieContainer();
                    HttpClient client = new HttpClient(handler);
                    handler.CookieContainer = cookieContainer;
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    // Host, Referer and Origin name the API host and the public tracking site, in
                    // the form a browser request from that page would carry.
                    client.DefaultRequestHeaders.Add("Host", "azure-cn.orangeconnex.com.cn");
                    client.DefaultRequestHeaders.Add("Referer", "http://www.orangeconnex.com.cn/tracking");
                    client.DefaultRequestHeaders.Add("Origin", "http://www.orangeconnex.com.cn");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    // Body is a JSON object holding a one-element trackingNumbers array, for
                    // example {"trackingNumbers":["ABC123"]} for the number ABC123.
                    var httpContent = new StringContent("{\"trackingNumbers\":[\"" + numSeguimiento + "\"]}", Encoding.UTF8, "application/json");
                    
                    var content = (await client.PostAsync("http://azure-cn.orangeconnex.com.cn/oc/capricorn-website/website/v1/tracking/traces", httpContent)).Content;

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

                        // Field names of PackageSpeedpak match the JSON keys, so Json.NET fills
                        // them by name.
                        PackageSpeedpak package = JsonConvert.DeserializeObject<PackageSpeedpak>(html);

                        // Only the first waybill is read, since a single tracking number is sent;
                        // an empty waybills list leaves _estados empty, which is still passed to
                        // CheckEstados.
                        if(package != null && package.result.waybills.Count > 0)
                        {
                            foreach(var evento in package.result.waybills[0].traces)
                            {
                                DateTime fecha = new DateTime();
                                // oprTime is parsed with Chinese culture rules.
                                fecha = DateTimeOffset.Parse(evento.oprTime, new CultureInfo("zh")).DateTime;

                                // Place is "city, country" when a city is given and the country
                                // alone otherwise, so city "Shenzhen" with country "CN" gives
                                // "Shenzhen, CN" and an empty city gives "CN".
                                var _estado = new ClaseEstado(evento.eventDesc, fecha, await GetCoordinatesFromLugar(fecha, (String.IsNullOrEmpty(evento.oprCity) ? evento.oprCountry : evento.oprCity + ", " + evento.oprCountry)));
                                _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                                _estados.Add(_estado);
                            }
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
            return IsDelivered(new List<string> { "delivered" });
        }

        /// <summary>
        /// Returns null when empty, otherwise the first stored state.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
            {
                return null;
            }
            return estados.First();
        }

        #endregion
    }

    /// <summary>
    /// Root of the traces response; the property names are lower case to match the JSON keys.
    /// </summary>
    public class PackageSpeedpak
    {
        public SpeedpakResult result { get; set; }
    }

    public class SpeedpakResult
    {
        public List<SpeedpakWaybills> waybills { get; set; }
    }

    public class SpeedpakWaybills
    {
        public List<SpeedpakTraces> traces { get; set; }
    }
    
    /// <summary>
    /// One tracking event; all four fields are kept as strings, and oprTime is parsed later in
    /// Update.
    /// </summary>
    public class SpeedpakTraces
    {
        public string eventDesc { get; set; }
        public string oprCity { get; set; }
        public string oprCountry { get; set; }
        public string oprTime { get; set; }
    }

}
