/*
 * Scrapes a courier's ASP.NET tracking form and turns each row of the result table into a
 * ClaseEstado. Update GETs the fixed form page for its hidden state fields, then POSTs them with
 * the tracking number and an image-button click to get the results. Each row is read as five
 * cells: origin place, destination place, description, date and time. The date and time are parsed
 * separately and joined into one value. The list goes to CheckEstados, and error (-1 on exception,
 * -2 without network), errorString and isUpdating report the outcome.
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
    public class ClaseDeliverTrackon : ClaseDeliverParser
    {
        //PUBLIC METHODS

        public ClaseDeliverTrackon()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverTrackon(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// The URL is a fixed page and does not contain the tracking number. The number travels in
        /// the POST body, so ChangeDataURL sets the same constant.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "http://trackoncourier.com/track1.aspx";
            nombreProv = "Trackon";
            pathImage = "ms-appx:///Assets/Icons/trackon-icon.png";
            providerColorBackground = "#FF8F2927";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://trackoncourier.com/track1.aspx";
        }

        public override async System.Threading.Tasks.Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    HttpClientHandler handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    HttpClient client = new HttpClient(handler);
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                    client.DefaultRequestHeaders.Add("Host", "trackoncourier.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // This GET supplies the __VIEWSTATE, __VIEWSTATEGENERATOR and
                    // __EVENTVALIDATION values that GetValueFromInput reads back for the POST.
                    HttpResponseMessage firstResponse = await client.GetAsync("http://trackoncourier.com/track1.aspx");
                    string firstPage = null;
                    using (StreamReader reader = new StreamReader(await firstResponse.Content.ReadAsStreamAsync()))
                    {
                        firstPage = await reader.ReadToEndAsync();
                    }

                    // Default headers apply to every later request of this client. Adding Referer
                    // and Origin after the GET means only the POST carries them.
                    client.DefaultRequestHeaders.Add("Referer", "http://trackoncourier.com/track1.aspx");
                    client.DefaultRequestHeaders.Add("Origin", "http://trackoncourier.com");

                    // The login fields are sent empty and the tracking number goes in
                    // ctl00$txtTrack. The .x and .y pair is how an HTML image button reports a
                    // click, and its presence tells the server which button submitted the form.
                    FormUrlEncodedContent form = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("__VIEWSTATE", GetValueFromInput(firstPage, "__VIEWSTATE")),
                        new KeyValuePair<string, string>("__VIEWSTATEGENERATOR", GetValueFromInput(firstPage, "__VIEWSTATEGENERATOR")),
                        new KeyValuePair<string, string>("__EVENTVALIDATION", GetValueFromInput(firstPage, "__EVENTVALIDATION")),
                        new KeyValuePair<string, string>("ctl00$txtUsername", ""),
                        new KeyValuePair<string, string>("ctl00$txtPassword", ""),
                        new KeyValuePair<string, string>("ctl00$ddl", "India"),
                        new KeyValuePair<string, string>("ctl00$txtTrack", numSeguimiento),
                        new KeyValuePair<string, string>("ctl00$btnTrackMaster.x", "36"),
                        new KeyValuePair<string, string>("ctl00$btnTrackMaster.y", "15")
                    });

                    HttpResponseMessage trackResponse = await client.PostAsync("http://trackoncourier.com/track1.aspx", form);
                    string result = null;
                    using (StreamReader reader = new StreamReader(await trackResponse.Content.ReadAsStreamAsync()))
                    {
                        result = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(result))
                    {
                        errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // Each search here adds 1, so a missing marker gives index 0 and the scan
                        // goes on from the start of the current text. The text is cut first at the
                        // content placeholder and then past the 'TIME' header. The next '</tr'
                        // closes the header row.
                        string stringConsulta = result.Substring(result.IndexOf("ctl00_ContentPlaceHolder1") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("TIME") + 1);
                        int index = stringConsulta.IndexOf("</tr");
                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);
                            DateTime fecha = default(DateTime);
                            string descripcion = "";
                            string lugar = "";
                            string lugarTo = "";

                            // Cells are read in column order. This first cell is the origin place,
                            // which later drives the coordinate lookup; the second cell only goes
                            // into estado.lugarTo.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // DecodeFromUnicode runs before &nbsp; is replaced here, but after it
                            // for the description; the order differs between the two fields.
                            lugar = DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " "));

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugarTo = DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " "));

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            descripcion = DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim()).Replace("&nbsp;", " ");

                            // Unlike the earlier cells, this search has no +1. A row missing its
                            // date or time cell makes Substring(-1) throw and ends the update with
                            // error -1.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Bold tags are removed before parsing. French culture reads a
                            // slash-separated value day first, then month.
                            DateTimeOffset fechaDia = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("<b>", "").Replace("</b>", "").Trim(), new CultureInfo("fr"));
                            fecha = fechaDia.DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Only the time of day is kept from this cell; any date part it parses
                            // to is dropped when it is added to fecha.Date.
                            DateTimeOffset hora = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("fr"));
                            // When both hour and minute are 0, the minute is forced to 1, so
                            // '00:00' becomes 00:01. Values such as '00:30' or '12:00' are kept as
                            // given, and seconds always pass through.
                            TimeSpan time = new TimeSpan(hora.Hour, hora.Hour == 0 && hora.Minute == 0 ? 1 : hora.Minute, hora.Second);
                            fecha = fecha.Date + time;

                            // Coordinates come from the origin cell only; the destination is
                            // stored just as text.
                            ClaseLocation location = await GetCoordinatesFromLugar(fecha, lugar);
                            ClaseEstado estado = new ClaseEstado(descripcion, fecha, location);
                            estado.lugarTo = lugarTo;
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estado);

                            // The next '<tr' must come before '</table'. If it does not, or if
                            // either tag is missing, index ends as -1 and the loop stops.
                            index = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < index)
                                index = -1;
                        }
                        // An empty response skips this block, leaving estados as it was and error
                        // at 0.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text goes before the saved page, so the cause is read first.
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
            // The base IsDelivered decides delivery from the single keyword 'delivered' and a null
            // second argument.
            return IsDelivered(new List<string>() { "delivered" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null for an empty list, otherwise the first stored event.
            if (estados.Count <= 0)
                return null;
            return estados.First();
        }
    }
}
