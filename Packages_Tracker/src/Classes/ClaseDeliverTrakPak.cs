/*
 * Posts a tracking number straight to a courier's tracking page and parses the 'Shipment History'
 * table into ClaseEstado entries. There is no first GET: a single POST carries only the number and
 * the submit button's value. Each row gives a date from its first cell and a description from its
 * second, with an optional span unwrapped. No place is read, so lugar stays empty. Results go to
 * CheckEstados, and error (-1 on exception, -2 without network), errorString and isUpdating report
 * the outcome.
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
    public class ClaseDeliverTrakPak : ClaseDeliverParser
    {
        //PUBLIC METHODS

        public ClaseDeliverTrakPak()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverTrakPak(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The number appears here in the query string and, in Update, again in the form body.
            urlToNavigate = "http://www.trackmytrakpak.com/trakpak.aspx?mytrakpaknumber=" + numSeguimiento + "&mytrakpakid=GB";
            nombreProv = "TrakPak";
            pathImage = "ms-appx:///Assets/Icons/fedex-icon.png";
            providerColorBackground = "#FFFF0000";
            providerColorForeground = "#FF5A717C";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.trackmytrakpak.com/trakpak.aspx?mytrakpaknumber=" + numSeguimiento + "&mytrakpakid=GB";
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
                    CookieContainer cookies = new CookieContainer();
                    HttpClient client = new HttpClient(handler);
                    handler.CookieContainer = cookies;
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.trackmytrakpak.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The POST goes to the URL that already contains the number; the form repeats
                    // it in wwtrakpakno.
                    FormUrlEncodedContent form = new FormUrlEncodedContent(new[]
                    {
                        new KeyValuePair<string, string>("wwtrakpakno", numSeguimiento),
                        new KeyValuePair<string, string>("button", "Track My TrakPak")
                    });

                    HttpResponseMessage response = await client.PostAsync(urlToNavigate, form);
                    string result = null;
                    using (StreamReader reader = new StreamReader(await response.Content.ReadAsStreamAsync()))
                    {
                        result = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(result))
                    {
                        errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // LastIndexOf takes the final occurrence of the heading, so earlier text
                        // with the same words is skipped. If the heading is absent, -1 + 1 gives 0
                        // and the whole page is scanned.
                        string stringConsulta = result.Substring(result.LastIndexOf("Shipment History") + 1);
                        int index = stringConsulta.IndexOf("</tr");
                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);
                            DateTime fecha = default(DateTime);
                            string descripcion = "";
                            string lugar = "";

                            // No +1 here: a row without a cell makes Substring(-1) throw, which
                            // ends the update with error -1.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // German culture sets the expected order of day and month, and the
                            // offset is dropped by taking DateTime. A date that fails to parse
                            // throws and aborts the whole update, not just this row.
                            fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("de")).DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Paragraph tags are stripped before the span check below.
                            descripcion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("<p>", "").Replace("</p>", "").Trim();

                            // When the text contains 'span', the text between the first '>' and
                            // '</span>' replaces it, so '<span class=x>Delivered</span>' gives
                            // 'Delivered'. If '</span>' is missing, Substring throws, the empty
                            // catch swallows it, and the stripped text is kept.
                            if (descripcion.Contains("span"))
                            {
                                try
                                {
                                    string spanText = descripcion.Substring(descripcion.IndexOf(">") + 1);
                                    spanText = spanText.Substring(0, spanText.IndexOf("</span>"));
                                    descripcion = spanText;
                                }
                                catch
                                {
                                }
                            }

                            // lugar is never filled in this parser, so the lookup always gets an
                            // empty place.
                            ClaseLocation location = await GetCoordinatesFromLugar(fecha, lugar);
                            ClaseEstado estado = new ClaseEstado(descripcion, fecha, location);
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estado);

                            // The loop goes on only while the next '<tr' comes before '</table'. A
                            // missing '</table' gives -1, which ends the loop. A missing '<tr'
                            // leaves index at -1.
                            index = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < index)
                                index = -1;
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
            // Delivery is decided by the base IsDelivered from the keyword 'delivered' alone.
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
