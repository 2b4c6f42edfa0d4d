/*
 * Tracks a parcel by POSTing its number as a form to a tracking page and reading the HTML table
 * after the "tit_tbl" marker. Each row gives four cells: date, action, place and an observation.
 * The place is turned into coordinates through GetCoordinatesFromLugar before the ClaseEstado is
 * built. The loop stops when the next row would lie past the end of the table. The list goes to
 * CheckEstados, and the first stored state is treated as the current one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Runtime.Serialization;
using System.Globalization;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverRincos : ClaseDeliverParser
    {

        public ClaseDeliverRincos() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverRincos(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        void Initialize()
        {
            urlToNavigate = "http://www.rincos.co.kr/tracking/TrackingInfo?lang=en";
            nombreProv = "Rincos";
            pathImage = "ms-appx:///Assets/Icons/rincos-icon.png";
            providerColorBackground = "#FF606058";
            providerColorForeground = "#FFE38C25";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.rincos.co.kr/tracking/TrackingInfo?lang=en";
        }

        public async override Task Update(bool manualUpdate = false)
        {
            // Without a network no request is made and error becomes -2; isUpdating is cleared
            // afterwards in every case.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    var baseAddress = new Uri("http://www.rincos.co.kr/tracking/TrackingInfo?lang=en");

                    var handlerPost = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    var httpClientPost = new HttpClient(handlerPost);

                    // These browser-like headers, Referer included, are defaults on the client and
                    // go with the POST.
                    httpClientPost.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClientPost.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                    httpClientPost.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    httpClientPost.DefaultRequestHeaders.Add("Referer", "http://www.rincos.co.kr/tracking/TrackingInfo?lang=en");
                    httpClientPost.DefaultRequestHeaders.Add("Host", "www.rincos.co.kr");
                    httpClientPost.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    List<KeyValuePair<string, string>> postData = new List<KeyValuePair<string, string>>
              {
                            new KeyValuePair<string, string>("schTrackings", numSeguimiento)
              };

                    HttpContent httpContent1 = new FormUrlEncodedContent(postData);
                    HttpResponseMessage httpContentPOST = await httpClientPost.PostAsync(baseAddress.ToString(), httpContent1);
                    // The body is read through the shared GetContent helper with false as its
                    // second argument.
                    string dataString = await GetContent(httpContentPOST, false);

                    if (!string.IsNullOrEmpty(dataString))
                    {
                        // The raw page is kept so that a later exception is written in front of
                        // it.
                        errorString = dataString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // The "+1" only steps past the first character of the marker. The first
                        // "</tr" after it closes the header row, so the first "<td" found lies in
                        // the first data row.
                        string stringConsulta = dataString.Substring(dataString.IndexOf("tit_tbl") + 1);

                        int TR = stringConsulta.IndexOf("</tr");
                        // The first pass is located by "</tr" and later passes by "<tr"; either
                        // way the next "<td" begins a data row.
                        while (TR != -1)
                        {
                            stringConsulta = stringConsulta.Substring(TR);
                            DateTime dTime = new DateTime();
                            string Accion = string.Empty;
                            string Lugar = "";
                            string observacion = string.Empty;
                            //TD DATE
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The date cell is parsed untrimmed, with English culture.
                            DateTimeOffset dt = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td")), new CultureInfo("en"));
                            dTime = dt.DateTime;

                            //TD STATE
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            Accion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td"));

                            //TD Place
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            Lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td"));

                            //TD Observacion
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td"));

                            // Coordinates are awaited row by row, so rows are resolved one after
                            // another.
                            ClaseEstado ce = new ClaseEstado(Accion, dTime, await GetCoordinatesFromLugar(dTime, Lugar));
                            // The observation cell is kept on the state separately from the action
                            // text.
                            ce.observacion = observacion;
                            ce.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(ce);

                            // When "</table>" is missing, table_end is -1, any found "<tr" is
                            // greater, and the loop stops; the same happens for the first row
                            // beyond the table.
                            TR = stringConsulta.IndexOf("<tr");
                            int table_end = stringConsulta.IndexOf("</table>");
                            if (TR > table_end)
                                TR = -1;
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
            // Delivery is decided by the keyword "delivered".
            return IsDelivered(new List<string>() { "delivered" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first stored state, or null when estados is empty.
            if (estados.Count > 0)
                return estados.First();
            return null;
        }
    }
}
