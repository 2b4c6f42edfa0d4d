/*
 * Tracks a shipment for one carrier through the JSON action endpoint of its web app, in three
 * steps over one HttpClient. A GET of the shipment page comes first, then a get_session_data POST
 * whose text yields FormGuid and csrftoken, then a retrieve_by_xpath POST that returns the status
 * history as JSON. The history is deserialized into PackageRaben, each entry becomes a
 * ClaseEstado, and the list goes to CheckEstados. GetRealString swaps raw status keys for display
 * text found in the session data, and GetClaseEstadoActual takes the first stored status, while
 * the history request asks for descending TimeStamp order. error ends as 0, as -1 after any
 * exception or as -2 when no network is reported.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    [System.Runtime.Serialization.DataContract]
    public class ClaseDeliverRaben : ClaseDeliverParser
    {
        #region Constructores

        /// <summary>
        /// Both constructors end with Initialize, so provider fields and the link are set whichever
        /// one runs.
        /// </summary>
        public ClaseDeliverRaben() : base(false, false, false, false, false, false) { Initialize(); }
        public ClaseDeliverRaben(string nombre, string numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

        private void Initialize()
        {
            urlToNavigate = "https://myraben.com/link/ShipmentInformation?ShipmentNumber=" + numSeguimiento + "&Language=EN";
            nombreProv = "Raben";
            pathImage = "ms-appx:///Assets/Icons/raben-icon.png";
            providerColorBackground = "#FFC31325";
            providerColorForeground = "#FFFFFFFF";
        }

        #endregion

        #region Metodos

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://myraben.com/link/ShipmentInformation?ShipmentNumber=" + numSeguimiento + "&Language=EN";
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

                    var idiomaSimple = Packages_Tracker.App.currentCulture.Substring(0, 2);

                    // The handler decompresses gzip responses, which matches the Accept-Encoding
                    // header added below.
                    var handler = new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip,
                    };

                    HttpClient client = new HttpClient(handler);
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                    client.DefaultRequestHeaders.Add("Referer", "https://myraben.com/index3.html");
                    client.DefaultRequestHeaders.Add("Host", "oftc.myraben.com");

                    var url = "https://oftc.myraben.com/link/ShipmentInformation?ShipmentNumber=" + numSeguimiento + "&Language=E01_ENGLISH";
                    // The body of this first GET is never read; the request goes out before the
                    // session POSTs, and the headers set so far carry over to them.
                    var firstResponse = (await client.GetAsync(url)).Content;

                    // tsNow is computed once and reused for both request tokens, so both POSTs
                    // carry the same base value, with suffixes -0 and -11.
                    long tsNow = Packages_Tracker.Converters.GetTimeStampFromDateTime(DateTime.UtcNow, false);


                    // HttpHeaders.Add appends a value rather than replacing it, so the old Referer
                    // here, and the old x-mx-reqtoken later, are removed before the new values go
                    // in.
                    client.DefaultRequestHeaders.Remove("Referer");
                    client.DefaultRequestHeaders.Add("Referer", "https://oftc.myraben.com/index.html");
                    client.DefaultRequestHeaders.Add("Origin", "https://oftc.myraben.com");
                    client.DefaultRequestHeaders.Add("x-mx-reqtoken", tsNow.ToString() + "-0");
                    // The session request body is a fixed JSON literal; nothing in it depends on
                    // the tracking number.
                    StringContent content = new StringContent("{\"action\":\"get_session_data\", \"params\":{ \"hybrid\":false,\"offline\":false,\"referrer\":null,\"profile\":\"\", \"timezoneoffset\":-120}}", Encoding.UTF8, "application/json");

                    HttpContent httpResponse = (await client.PostAsync("https://oftc.myraben.com/xas/", content)).Content;
                    string responseFirstString = null;
                    var streamPage = await httpResponse.ReadAsStreamAsync();
                    using (var reader = new System.IO.StreamReader(streamPage))
                    {
                        responseFirstString = await reader.ReadToEndAsync();
                    }

                    string token = "";
                    string formGuid = "";
                    if (!String.IsNullOrEmpty(responseFirstString))
                    {
                        // Both values are cut from the session text by plain search: from the key,
                        // skip the colon and the opening quote (+2), then stop at the next quote.
                        // For '"FormGuid":"abc"' the steps give 'FormGuid":"abc"', then 'abc"',
                        // then 'abc'. A key missing from the text makes Substring receive -1 and
                        // throw.
                        var stringGuid = responseFirstString.Substring(responseFirstString.IndexOf("FormGuid"));
                        formGuid = stringGuid.Substring(stringGuid.IndexOf(":") + 2);
                        formGuid = formGuid.Substring(0, formGuid.IndexOf("\""));

                        var stringToken = responseFirstString.Substring(responseFirstString.IndexOf("csrftoken"));
                        stringToken = stringToken.Substring(stringToken.IndexOf(":") + 2);
                        token = stringToken.Substring(0, stringToken.IndexOf("\""));

                    }
                    else
                    {
                        // An empty session response is turned into an exception so that the catch
                        // records error -1.
                        throw new Exception();
                    }

                    client.DefaultRequestHeaders.Remove("x-mx-reqtoken");
                    client.DefaultRequestHeaders.Add("x-mx-reqtoken", tsNow.ToString() + "-11");
                    // The csrftoken value is sent as x-csrf-token, and the x-mx-reqtoken suffix
                    // changes from -0 to -11 for this call.
                    client.DefaultRequestHeaders.Add("x-csrf-token", token);

                    // The xpath selects status-history entries linked to formGuid and asks for at
                    // most 40 of them, sorted by TimeStamp descending, with a count.
                    StringContent secondContent = new StringContent("{\"action\":\"retrieve_by_xpath\", \"params\":{ \"xpath\":\"//Shipment.StatusHistory[Shipment.StatusHistory_Shipment=\\\"" + formGuid + "\\\"]\", \"schema\":{ \"id\":\"6a6be41e-eb86-46b9-9adc-0f61813432f9\", \"offset\":0,\"sort\":[[\"TimeStamp\", \"desc\"]],\"amount\":40},\"count\":true}}", Encoding.UTF8, "application/json");
                    HttpContent httpResponse2 = (await client.PostAsync("https://oftc.myraben.com/xas/", secondContent)).Content;
                    string responseSecondString = null;
                    streamPage = await httpResponse2.ReadAsStreamAsync();
                    using (var reader = new System.IO.StreamReader(streamPage))
                    {
                        responseSecondString = await reader.ReadToEndAsync();
                    }

                    if (!String.IsNullOrEmpty(responseSecondString))
                    {
                        // The history JSON is kept in errorString so that a later exception is
                        // logged together with it.
                        errorString = responseSecondString;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        PackageRaben package = JsonConvert.DeserializeObject<PackageRaben>(responseSecondString);
                        // A null package or an empty mxobjects list still sends an empty list to
                        // CheckEstados; a response without mxobjects makes the Count access throw
                        // and ends in error -1.
                        if (package != null && package.mxobjects.Count > 0)
                        {
                            foreach (var item in package.mxobjects)
                            {
                                // TimeStamp.value is scaled down by 1000 with integer division
                                // before conversion, e.g. 1500000000123 becomes 1500000000.
                                DateTime fechaLocal = Packages_Tracker.Converters.GetDateTimeFromTimeStamp(item.attributes.TimeStamp.value / 1000L, false);
                                // The display text is looked up in the session response, not in
                                // the history response.
                                string estado = GetRealString(item.attributes.DisplayShipmentStatus.value, responseFirstString);

                                // The place passed for geocoding is 'City, Country'; a null City
                                // or Country attribute throws on .value.
                                ClaseEstado estadoT = new ClaseEstado(estado, fechaLocal, await GetCoordinatesFromLugar(fechaLocal, item.attributes.City.value + ", " + item.attributes.Country.value));
                                estadoT.AddCaracteristics(nombreProv, this.pathImage, providerColorBackground, providerColorForeground, this.numSeguimiento);
                                _estados.Add(estadoT);
                            }
                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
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

        /// <summary>
        /// Finds the first occurrence of nameEstado in allText, skips the next colon and quote,
        /// takes the text up to the closing quote and upper-cases its first letter. Example: with
        /// '"in_transit":"in transit"' in allText and nameEstado 'in_transit', the steps give 'in
        /// transit' and then 'In transit'. When nameEstado does not occur, it comes back unchanged.
        /// </summary>
        private string GetRealString(string nameEstado, string allText)
        {
            string realString = nameEstado;
            if (allText.Contains(nameEstado))
            {
                realString = allText.Substring(allText.IndexOf(nameEstado));
                realString = realString.Substring(realString.IndexOf(":") + 2);
                realString = realString.Substring(0, realString.IndexOf("\""));
                realString = realString.Substring(0, 1).ToUpper() + realString.Substring(1);
            }
            return realString;
        }

        #endregion
    }
}
