/*
 * Fetches the SMSA tracking page for the stored tracking number and turns its HTML into a list of
 * ClaseEstado entries by plain string scanning, with no HTML parser. Update resets the error and
 * update flags and refreshes urlToNavigate. It then downloads the page, walks each dated group and
 * each event inside it, and hands the collected list to CheckEstados. Both constructors run
 * Initialize, which fills the provider name, icon, colours and browser URL held by the base class.
 * The inherited error field ends at 0 on success, -1 when any step throws, or -2 when the network
 * is reported unavailable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSMSA : ClaseDeliverParser
    {
        public ClaseDeliverSMSA() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSMSA(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The browser URL embeds numSeguimiento, so it goes stale if the number changes;
            // Update calls ChangeDataURL before each request to rebuild it.
            urlToNavigate = "http://www.smsaexpress.com/Track.aspx?tracknumbers=" + numSeguimiento;
            nombreProv = "SMSA";
            pathImage = "ms-appx:///Assets/Icons/smsa-icon.png";
            providerColorBackground = "#FF660099";
            providerColorForeground = "#FFFF6600";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.smsaexpress.com/Track.aspx?tracknumbers=" + numSeguimiento;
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

                    // A new HttpClient is built on every call, with gzip and deflate decompression
                    // so that the compressed responses allowed by the Accept-Encoding header are
                    // unpacked before reading.
                    var httpClient = new HttpClient(new HttpClientHandler()
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate
                    })
                    {
                        DefaultRequestHeaders =
                            {
                                { "Accept",                     "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8" },
                                { "Accept-Encoding",            "gzip, deflate" },
                                { "User-Agent",                 Packages_Tracker.App.agent },
                                { "Host",                       "www.smsaexpress.com" },
                                { "Referer",                    "http://www.smsaexpress.com/trackingnumber.html" },
                                { "Connection",                 "Keep-Alive" }
                            }
                    };
                    // The body is read and scanned whatever status the server returns; if the
                    // expected markers are missing, a later Substring call throws and the catch
                    // records error -1.
                    var response = await httpClient.GetAsync("http://www.smsaexpress.com/Track.aspx?tracknumbers=" + numSeguimiento);
                    HttpContent content = response.Content;

                    string respString = null;

                    var stream = await content.ReadAsStreamAsync();
                    using (var reader = new StreamReader(stream))
                    {
                        respString = await reader.ReadToEndAsync();
                    }

                    if (!String.IsNullOrEmpty(respString))
                    {
                        // The raw page is stored before parsing, so if parsing throws, the catch
                        // block prepends the exception to it and errorString then holds both.
                        errorString = respString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Scanning starts just past the last "Shipment Progress"; if that text is
                        // absent, LastIndexOf gives -1, the +1 makes it 0, and the whole page is
                        // scanned.
                        string stringConsulta = respString.Substring(respString.LastIndexOf("Shipment Progress") + 1);

                        // In the outer loop, each "date-wrap" opens a day group whose h4 heading
                        // gives the date; the inner loop then reads the "trk-wrap" events under
                        // that heading.
                        int iSeparator = stringConsulta.IndexOf("date-wrap");
                        int iSeparator2 = -1;
                        while (iSeparator != -1)
                        {
                            stringConsulta = stringConsulta.Substring(iSeparator);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<h4"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The heading text is parsed with English culture and only the
                            // DateTime part is kept, discarding any offset.
                            DateTime fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</h4>")).Trim(), new System.Globalization.CultureInfo("en")).DateTime;
                            iSeparator2 = stringConsulta.IndexOf("trk-wrap");

                            while (iSeparator2 != -1)
                            {
                                string estado = "";
                                string lugar = "";
                                DateTime hora = new DateTime();

                                // Each event holds an h4 status followed by two spans, time then
                                // location; they are read in that order by cutting stringConsulta
                                // forward past each tag.
                                stringConsulta = stringConsulta.Substring(iSeparator2);

                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<h4") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</h4>")).Trim();

                                //Busqueda de fecha estimada

                                try
                                {
                                    // An event whose status mentions "estimated date" in any case
                                    // also sets timeEstimated from the text after its first "is ",
                                    // parsed with French culture. A parse failure is swallowed, so
                                    // the event is still recorded.
                                    if (estado.ToLower().Contains("estimated date"))
                                    {
                                        int posEstimated = estado.IndexOf("is ");

                                        timeEstimated = DateTimeOffset.Parse(estado.Substring(posEstimated + 3), new System.Globalization.CultureInfo("fr")).DateTime;
                                    }
                                }
                                catch
                                {

                                }

                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                DateTimeOffset dateTimeOffset = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim(), new System.Globalization.CultureInfo("en"));

                                // Builds the time of day from the span. A time of exactly 00:00
                                // becomes 00:01, and any other time keeps its hour, minute and
                                // second, so 14:30:00 stays 14:30:00.
                                TimeSpan timeSpan = new TimeSpan(dateTimeOffset.Hour, (dateTimeOffset.Hour == 0 && dateTimeOffset.Minute == 0 ? 1 : dateTimeOffset.Minute), dateTimeOffset.Second);

                                // The day comes from the group heading and the time from this
                                // event, so events under one heading share a date but differ by
                                // time.
                                hora = fecha + timeSpan;

                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                                // GetCoordinatesFromLugar is awaited for each event in turn, in
                                // page order.
                                _estados.Add(new ClaseEstado(estado, hora, await GetCoordinatesFromLugar(hora, lugar)));
                                _estados[_estados.Count - 1].AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                                // The inner loop goes on only while another "trk-wrap" exists and
                                // comes before the next "date-wrap". When no "date-wrap" remains,
                                // pos becomes 50000 so that the comparison lets the remaining
                                // events through.
                                iSeparator2 = stringConsulta.IndexOf("trk-wrap");
                                int pos = stringConsulta.IndexOf("date-wrap");
                                if (pos == -1)
                                {
                                    pos = 50000;
                                }
                                if (pos < iSeparator2)
                                {
                                    iSeparator2 = -1;
                                }
                            }
                            // The next group is searched from where the last event left off, so
                            // groups are consumed strictly in page order.
                            iSeparator = stringConsulta.IndexOf("date-wrap");
                        }

                        // When the page has no "date-wrap" at all, an empty list still reaches
                        // CheckEstados.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception exe)
                {
                    errorString = "ex:" + exe.ToString() + System.Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            // isUpdating is cleared on every path, including the no-network and exception paths.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first stored entry, or null when estados is empty.
            return estados.Count > 0 ? estados.First() : null;
        }

    }
}
