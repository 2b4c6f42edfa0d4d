/*
 * Fetches a shipment's tracking history from a courier's ASP.NET page and turns each table row
 * into a ClaseEstado. Update first GETs the tracking page to get a session cookie and the page's
 * hidden form fields. It then POSTs those fields back with the 'View all details' button to get
 * the full table. The HTML is cut apart by plain string searches, taking three font cells per row
 * (date, place, description), and the built list goes to CheckEstados. The base fields error,
 * errorString and isUpdating report the outcome: error is -1 after any exception and -2 when there
 * is no network.
 */
using Android.App;
using Android.Content;
using Android.Views.InputMethods;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Net;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.Text;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverTPC : ClaseDeliverParser
    {
        //PUBLIC METHODS

        public ClaseDeliverTPC()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverTPC(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Both constructors call this after the base constructor, so the URL is built from
        /// whatever numSeguimiento holds at that point.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "http://www.tpcindia.com/Tracking2014.aspx?id=" + numSeguimiento + "&type=0&service=0";
            nombreProv = "The Professional Couriers";
            pathImage = "ms-appx:///Assets/Icons/tpc-icon.png";
            providerColorBackground = "#FFF2CE0E";
            providerColorForeground = "#FFE65523";
        }

        /// <summary>
        /// Update calls this first, so a tracking number changed since construction is used before
        /// any request is made.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.tpcindia.com/Tracking2014.aspx?id=" + numSeguimiento + "&type=0&service=0";
        }

        /// <summary>
        /// No exception escapes this method: each failure inside the try ends with error = -1 and
        /// the exception text placed ahead of errorString. isUpdating is cleared at the end on
        /// every path, including the no-network path where it was never set.
        /// </summary>
        public override async System.Threading.Tasks.Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // error is reset here so that a failure code from an earlier run does not
                    // outlive a run that succeeds.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    // The cookie container is assigned before the first request is sent, because
                    // HttpClientHandler rejects property changes once it has started sending.
                    HttpClientHandler handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    CookieContainer cookies = new CookieContainer();
                    HttpClient client = new HttpClient(handler);
                    handler.CookieContainer = cookies;
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.tpcindia.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // This GET only supplies the session cookie and the __VIEWSTATE,
                    // __VIEWSTATEGENERATOR and __EVENTVALIDATION values that the POST must send
                    // back.
                    HttpResponseMessage firstResponse = await client.GetAsync(urlToNavigate);

                    // If no ASP.NET_SessionId cookie is set, sessionId stays empty and the header
                    // goes out as 'ASP.NET_SessionId=' with no value. If several cookies match,
                    // the last one wins.
                    string sessionId = "";
                    foreach (Cookie cookie in cookies.GetCookies(new Uri(urlToNavigate)).Cast<Cookie>())
                    {
                        if (cookie.Name == "ASP.NET_SessionId")
                            sessionId = cookie.Value;
                    }
                    client.DefaultRequestHeaders.Add("Cookie", "ASP.NET_SessionId=" + sessionId);

                    string firstPage = null;
                    using (StreamReader reader = new StreamReader(await firstResponse.Content.ReadAsStreamAsync()))
                    {
                        firstPage = await reader.ReadToEndAsync();
                    }

                    // Sending the hidden state fields with the button's name and value replays the
                    // page's postback for 'View all details'. GetValueFromInput pulls each value
                    // out of the first page.
                    FormUrlEncodedContent form = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("__VIEWSTATE", GetValueFromInput(firstPage, "__VIEWSTATE")),
                        new KeyValuePair<string, string>("__VIEWSTATEGENERATOR", GetValueFromInput(firstPage, "__VIEWSTATEGENERATOR")),
                        new KeyValuePair<string, string>("__EVENTVALIDATION", GetValueFromInput(firstPage, "__EVENTVALIDATION")),
                        new KeyValuePair<string, string>("ctl00$ContentPlaceHolder1$Button8", "View all details")
                    });

                    HttpResponseMessage detailResponse = await client.PostAsync(urlToNavigate, form);

                    string result = null;
                    using (StreamReader reader = new StreamReader(await detailResponse.Content.ReadAsStreamAsync()))
                    {
                        result = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(result))
                    {
                        // The raw page is kept so that, if parsing throws, the catch block writes
                        // the exception in front of the page that failed.
                        errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // If the panel id is missing, IndexOf gives -1, the +1 makes it 0, and the
                        // whole page is scanned.
                        string stringConsulta = result.Substring(result.IndexOf("ctl00_ContentPlaceHolder1_Panel3") + 1);
                        // The first '</tr' after the panel closes the header row. Each later pass
                        // starts at a '<tr' and reads the next three font elements.
                        int index = stringConsulta.IndexOf("</tr");
                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);
                            DateTime fecha = default(DateTime);
                            string descripcion = "";
                            string lugar = "";
                            string fechaTexto = "";

                            // This search has no +1, so a row without a font element makes
                            // Substring(-1) throw and the update ends with error -1.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<font"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            fechaTexto = stringConsulta.Substring(0, stringConsulta.IndexOf("</font>")).Trim();
                            // An empty date cell leaves fecha at default(DateTime). Otherwise the
                            // text is parsed with English culture, and the offset is dropped by
                            // taking DateTime.
                            if (!string.IsNullOrEmpty(fechaTexto))
                                fecha = DateTimeOffset.Parse(fechaTexto, new CultureInfo("en")).DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<font") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</font>")).Trim().Replace("&nbsp;", " ");

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<font") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            descripcion = stringConsulta.Substring(0, stringConsulta.IndexOf("</font>")).Trim();

                            // Only the place text is used for the coordinate lookup; the date is
                            // passed along with it.
                            ClaseLocation location = await GetCoordinatesFromLugar(fecha, lugar);
                            ClaseEstado estado = new ClaseEstado(descripcion, fecha, location);
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estado);

                            // The loop goes on only while the next '<tr' comes before '</table>'.
                            // With '</table>' at 5 and '<tr' at 13, 5 < 13 ends it. With no
                            // '</table>' left, -1 is below any found index and also ends it. With
                            // no '<tr', index is already -1.
                            index = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table>") < index)
                                index = -1;
                        }
                        // The list is in page order. When the response body is empty this call is
                        // skipped, so estados is left unchanged.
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
        /// The base IsDelivered decides delivery from the single keyword 'delivered' and a null
        /// second argument.
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" }, null);
        }

        /// <summary>
        /// Returns null for an empty list, otherwise the first stored event; which event that is
        /// depends on how estados was filled.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;
            return estados.First();
        }
    }
}
