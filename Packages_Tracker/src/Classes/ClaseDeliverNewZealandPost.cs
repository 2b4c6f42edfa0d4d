/*
 * Posts a form-encoded tracking request to a tracking API and trims the reply down to one JSON
 * object. It deserializes that object into PackageNewZealandPost and turns each event into a
 * ClaseEstado handed to CheckEstados. Both constructors call Initialize to set the browse URL,
 * name, icon and colours, and Update refreshes the URL through ChangeDataURL before the request.
 * Update reports through error (0 after a run that didn't throw, -1 on a caught exception, -2
 * without network) and clears isUpdating at the end. PackageNewZealandPost and
 * NewZealandPostEvents exist only to receive the JSON, so their property names match its keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Net;
using System.IO;
using System.Net.Http;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Globalization;

namespace Classes
{
    [DataContract]
    #region ClaseDeliverNewZealandPost
    public class ClaseDeliverNewZealandPost : ClaseDeliverParser
    {
        public ClaseDeliverNewZealandPost()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverNewZealandPost(String nombre, String numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // This page URL is for browsing; Update fetches its data from the API endpoint
            // instead.
            this.urlToNavigate = "https://www.nzpost.co.nz/tools/tracking?trackid=" + this.numSeguimiento + "&ref=nzpost-homepage";
            this.nombreProv = "New Zealand Post";
            this.pathImage = "ms-appx:///Assets/Icons/newzealandpost-icon.png";
            this.providerColorBackground = "#FFFE0000";
            this.providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://www.nzpost.co.nz/tools/tracking?trackid=" + this.numSeguimiento + "&ref=nzpost-homepage";
        }

        public override async Task Update(bool manualUpdate = false)
        {

            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Status is reset before any await, so isUpdating is true for the whole
                    // request.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    // gzip replies are unpacked by the handler, matching the Accept-Encoding
                    // header.
                    var httpClient = new HttpClient(new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip });
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", global::Packages_Tracker.App.agent);
                    httpClient.DefaultRequestHeaders.Add("Host", "api.nzpost.co.nz");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The form carries the tracking number and asks for JSON output; the other
                    // fields are sent as fixed values.
                    var content = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("license_key", "YOUR_NZPOST_LICENSE_KEY"),
                        new KeyValuePair<string, string>("user_ip_address", "192.168.2.103"),
                        new KeyValuePair<string, string>("tracking_code", this.numSeguimiento),
                        new KeyValuePair<string, string>("format", "json")
                    });
                    // The POST goes to the API host named in the Host header above.
                    HttpResponseMessage response = await httpClient.PostAsync("http://api.nzpost.co.nz/tracking/track", content);


                    // Create an HTTP content object to read the body of the response
                    HttpContent Peticion = response.Content;

                    // Read the string asynchronously
                    string html = null;
                    // Without an explicit encoding, StreamReader detects a byte order mark and
                    // otherwise reads UTF-8.
                    using (StreamReader reader = new StreamReader(await Peticion.ReadAsStreamAsync()))
                    {
                        html = await reader.ReadToEndAsync();
                    }

                    if (!String.IsNullOrEmpty(html))
                    {
                        // The raw reply is kept so that a caught exception's text is prepended to
                        // it.
                        errorString = html;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();


                        // get list

                        html = html.Substring(1);
                        // Unwraps the nested object. For {"key":{"events":[...]}}, dropping the
                        // first character and cutting to the next { gives {"events":[...]}}.
                        // Cutting before the last } then leaves {"events":[...]}.
                        html = html.Substring(html.IndexOf("{"));
                        html = html.Substring(0,html.LastIndexOf("}"));

                        PackageNewZealandPost package = JsonConvert.DeserializeObject<PackageNewZealandPost>(html);

                        // With no events, the empty list still goes to CheckEstados below.
                        if (package != null && package.events.Count > 0)
                        {
                            foreach (NewZealandPostEvents e in package.events)
                            {
                                
                                DateTime fecha = new DateTime();
                                // The timestamp is parsed with the device's current culture, and
                                // .DateTime drops any offset.
                                fecha = DateTimeOffset.Parse(e.datetime, CultureInfo.CurrentCulture).DateTime;
                                ClaseEstado c = new ClaseEstado(e.description, fecha, await GetCoordinatesFromLugar(fecha, e.location));
                                c.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                                _estados.Add(c);
                            }


                        }

                        // Statuses are passed in the order the events array lists them.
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

        /// <summary>
        /// Delivery is judged by the single word "delivered", with null as the second list.
        /// </summary>
        public override Boolean IsEntregado()
        {
            List<string> s1 = new List<string>() { "delivered" };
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
    }
    #endregion

    // Porque C# en Windows Phone no soporta dynamics se tiene ue usar el Json2Csharp
    #region PackageNewZealandPost
    public class PackageNewZealandPost
    {
        /// <summary>
        /// Filled by Json.NET from the events array of the unwrapped object.
        /// </summary>
        public List<NewZealandPostEvents> events { get; set; }
    }
    #endregion

    #region NewZealandPostEvents
    /// <summary>
    /// One tracking event; all three fields are kept as raw strings and converted in Update.
    /// </summary>
    public class NewZealandPostEvents
    {
        public string description { get; set; }
        public string datetime { get; set; }
        public string location { get; set; }
    }
    #endregion
}
