/*
 * Tracks a parcel through a postal carrier's ASP.NET web form and turns the events table it
 * returns into ClaseEstado entries. Update first sends a GET for the form page to collect its
 * hidden state fields. It then POSTs those fields back with the tracking number, using the same
 * HttpClient and cookie container, and scrapes the reply row by row with IndexOf and Substring.
 * Each row is geocoded from its place cells before the whole list is handed to CheckEstados. The
 * error field ends as 0 on success, -1 on any exception and -2 without network, and isUpdating is
 * reset to false at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverBHPosta : ClaseDeliverParser
    {
        public ClaseDeliverBHPosta() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverBHPosta(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Sets the display fields used by the base parser. The URL here does not depend on the
        /// tracking number, so ChangeDataURL only reassigns the same value.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://bhpwebout.posta.ba/trackwebapp/";
            nombreProv = "BH Po\u0161ta";
            pathImage = "ms-appx:///Assets/Icons/bhposta-icon.png";
            providerColorBackground = "#FF324489";
            providerColorForeground = "#FFE9C02D";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://bhpwebout.posta.ba/trackwebapp/";
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Status is reset before any request, so a code left by an earlier run does
                    // not survive this one. The catch below overwrites it with -1.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    var handler = new HttpClientHandler()
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip
                    };

                    // One CookieContainer serves both the GET and the POST. Any cookie the form
                    // page sets is sent back with the postback. It is attached to the handler
                    // before the first request is made.
                    var cookies = new System.Net.CookieContainer();
                    var client = new HttpClient(handler);
                    handler.CookieContainer = cookies;
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "bhpwebout.posta.ba");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    // This first GET only supplies the form markup; the hidden fields read from it
                    // below are what the POST needs.
                    HttpResponseMessage response = await client.GetAsync("https://bhpwebout.posta.ba/trackwebapp/");
                    HttpContent content = response.Content;

                    string responsestring = null;
                    using (var stream = await content.ReadAsStreamAsync())
                    {
                        using (var reader = new System.IO.StreamReader(stream))
                        {
                            responsestring = await reader.ReadToEndAsync();
                        }
                    }

                    // The postback echoes __VIEWSTATEGENERATOR, __VIEWSTATE and __EVENTVALIDATION,
                    // which GetValueFromInput reads from the first page. It adds the tracking
                    // number as the text box value and the button caption as the submitting
                    // control.
                    var contentValues = new PTFormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("__VIEWSTATEGENERATOR", GetValueFromInput(responsestring, "__VIEWSTATEGENERATOR")),
                        new KeyValuePair<string, string>("__VIEWSTATE", GetValueFromInput(responsestring, "__VIEWSTATE")),
                        new KeyValuePair<string, string>("__EVENTVALIDATION", GetValueFromInput(responsestring, "__EVENTVALIDATION")),
                        new KeyValuePair<string, string>("tbBrojPosiljke", numSeguimiento),
                        new KeyValuePair<string, string>("btnIzlistaj", "Prikaži")
                    });

                    HttpContent responseContent = (await client.PostAsync("https://bhpwebout.posta.ba/trackwebapp/", contentValues)).Content;
                    responsestring = null;
                    using (var stream = await responseContent.ReadAsStreamAsync())
                    {
                        using (var reader = new System.IO.StreamReader(stream))
                        {
                            responsestring = await reader.ReadToEndAsync();
                        }
                    }

                    // An empty reply skips parsing entirely. CheckEstados is not called and error
                    // stays 0.
                    if (!String.IsNullOrEmpty(responsestring))
                    {
                        // The raw page is kept so that, if parsing throws, the exception text can
                        // be put in front of the HTML that caused it.
                        errorString = responsestring;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // The scan starts one character past the first "Napomena". If that text is
                        // absent, IndexOf gives -1 and the scan starts at index 0.
                        string stringConsulta = responsestring.Substring(responsestring.IndexOf("Napomena") + 1);
                        int pos = stringConsulta.IndexOf("<tr");

                        // Each pass consumes one table row of five cells in order: a date, two
                        // place parts, the status text and a note.
                        while (pos != -1)
                        {
                            stringConsulta = stringConsulta.Substring(pos);

                            DateTime fecha = new DateTime();
                            string lugar = "";
                            string lugar_1 = "";
                            string observacion = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The first cell is parsed with French culture rules, so day comes
                            // before month. Text that does not parse throws and ends the whole
                            // update with error -1.
                            fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new System.Globalization.CultureInfo("fr")).DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar_1 = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The second cell went to lugar_1 and the third to lugar, and they are
                            // joined third-then-second for the geocoding query. For example, cells
                            // "A" and "B" give lugar "B, A"; if the second cell is empty, lugar
                            // stays "B".
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");
                            if (!String.IsNullOrEmpty(lugar_1))
                                lugar = lugar + ", " + lugar_1;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // lugar_1 is reused here: from now on it holds the fourth cell, which
                            // becomes the state's description.
                            lugar_1 = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // The coordinate lookup is awaited inside the loop, so rows are
                            // geocoded one after another.
                            ClaseEstado _estado = new ClaseEstado(lugar_1, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            _estado.observacion = observacion;
                            _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(_estado);

                            // The loop ends when no further "<tr" exists or when "</table" comes
                            // before it. A missing "</table" also ends it, because IndexOf returns
                            // -1, which is below any found position.
                            pos = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < pos)
                                pos = -1;
                        }

                        // The list, in page order, goes to CheckEstados together with the
                        // manualUpdate flag.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    // The exception text is placed in front of whatever errorString already held;
                    // once a body has been read, that is the fetched page.
                    errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
                error = -2;

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is judged by IsDelivered against this single keyword.
            return IsDelivered(new List<string>() { "isporučeno" });
        }

        /// <summary>
        /// Returns null when no states are stored, otherwise the last one in the list.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;

            return estados.Last();
        }

        /// <summary>
        /// Parameterless form that forwards false to the base GetLocations overload.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return GetLocations(false);
        }
    }
}
