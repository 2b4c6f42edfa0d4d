/*
 * Scrapes the Mail Americas tracking page as HTML, decoding it with the declared charset or
 * ISO-8859-1. It walks the markup with IndexOf and Substring and cuts out one ClaseEstado per
 * "form-row" block. Each block gives a status line, optional observation lines, and a date and a
 * second field that are parsed together with Spanish culture. Update sets error to 0 at the start,
 * -1 after any exception and -2 without network, and it clears isUpdating at the end. IsEntregado
 * looks for "entregado", and the first entry of estados is taken as current.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverMailAmericas : ClaseDeliverParser
    {
        public ClaseDeliverMailAmericas() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverMailAmericas(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        private void Initialize()
        {
            urlToNavigate = "https://mailamericas.com/tracking?tracking=" + numSeguimiento;
            nombreProv = "Mail Americas";
            pathImage = "ms-appx:///Assets/Icons/mailamericas-icon.png";
            providerColorBackground = "#FF424242";
            providerColorForeground = "#FF76BD1D";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://mailamericas.com/tracking?tracking=" + numSeguimiento;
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

                    var handler = new HttpClientHandler()
                    {
                        AutomaticDecompression = System.Net.DecompressionMethods.GZip
                    };

                    var httpClient = new HttpClient(handler);
                    httpClient.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    httpClient.DefaultRequestHeaders.Add("Set-Fetch-Dest", "document");
                    httpClient.DefaultRequestHeaders.Add("Set-Fetch-Mode", "navigate");
                    httpClient.DefaultRequestHeaders.Add("Set-Fetch-Site", "none");
                    httpClient.DefaultRequestHeaders.Add("Set-Fetch-User", "?1");
                    httpClient.DefaultRequestHeaders.Add("Host", "mailamericas.com");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    var response = await httpClient.GetAsync(@"https://mailamericas.com/tracking?tracking=" + numSeguimiento);
                    var content = response.Content;
                    string webResponse = null;

                    // Decoding follows the charset in the Content-Type header, with ISO-8859-1
                    // used when there is none. The true argument lets a byte-order mark override
                    // either choice.
                    if (response.Content.Headers.ContentType.CharSet != null)
                    {
                        Stream utf8ResponseStream = await content.ReadAsStreamAsync();
                        using (var sReader = new StreamReader(utf8ResponseStream, Encoding.GetEncoding(response.Content.Headers.ContentType.CharSet), true))
                        {
                            webResponse = await sReader.ReadToEndAsync();
                        }
                    }
                    else
                    {
                        Stream utf8ResponseStream = await content.ReadAsStreamAsync();
                        using (var sReader = new StreamReader(utf8ResponseStream, Encoding.GetEncoding("ISO-8859-1"), true))
                        {
                            webResponse = await sReader.ReadToEndAsync();
                        }
                    }

                    if (!string.IsNullOrEmpty(webResponse))
                    {
                        // The raw HTML is kept so the catch block can report the exception
                        // together with the page that broke parsing.
                        errorString = webResponse;
                        var _estados = new List<ClaseEstado>();
                        // If "process-step" is missing, IndexOf gives -1 and the +1 turns this
                        // into Substring(0), so the whole page is searched.
                        var info = webResponse.Substring(webResponse.IndexOf("process-step") + 1);
                        int indOf = info.IndexOf("form-row");
                        // Each pass moves info forward past the block it reads, so the loop ends
                        // once no "form-row" text remains.
                        while (indOf != -1)
                        {
                            info = info.Substring(indOf);
                            var dateTime = new DateTime();
                            string dateString = "";
                            string namePlace = "";
                            string otherValue = "";
                            string dateString2 = "";
                            string locString = "";

                            // This skips past the "form-row  my-3" marker (with two spaces). The
                            // text of the next <p> element then becomes the event's status text,
                            // despite the variable name.
                            info = info.Substring(info.IndexOf("form-row  my-3") + 1);

                            info = info.Substring(info.IndexOf("<p") + 1);
                            info = info.Substring(info.IndexOf(">") + 1);
                            dateString = info.Substring(0, info.IndexOf("</p>")).Trim();

                            // Each time "mb-1 pb-0" appears before the next "<div", the following
                            // <p> text is added as an observation line. Lines are joined with
                            // newlines, so "A" and "B" give "A\nB", and namePlace stays empty when
                            // there are none.
                            while (info.IndexOf("mb-1 pb-0") != -1 && info.IndexOf("mb-1 pb-0") < info.IndexOf("<div"))
                            {
                                info = info.Substring(info.IndexOf("<p") + 1);
                                info = info.Substring(info.IndexOf(">") + 1);
                                otherValue = info.Substring(0, info.IndexOf("</p>")).Trim();
                                namePlace = namePlace + (string.IsNullOrEmpty(namePlace) ? "" : System.Environment.NewLine) + otherValue;
                            }

                            // The +1 steps over the current "<div", so the next search lands on
                            // the following div, whose text is the date.
                            info = info.Substring(info.IndexOf("<div") + 1);
                            info = info.Substring(info.IndexOf("<div"));
                            info = info.Substring(info.IndexOf(">") + 1);
                            dateString2 = info.Substring(0, info.IndexOf("</div>")).Trim();
                            // Everything up to the first comma is dropped and each "de " is
                            // removed, so "weekday, day de month de year" becomes "day month year"
                            // for the Spanish parser.
                            if (dateString2.Contains(","))
                            {
                                dateString2 = dateString2.Substring(dateString2.IndexOf(",") + 1).Replace("de ", "").Trim();
                            }
                            // The next div holds a second field. It is cut before any "(" and
                            // appended to the date, so both are parsed as one string.
                            info = info.Substring(info.IndexOf("<div"));
                            info = info.Substring(info.IndexOf(">") + 1);
                            locString = info.Substring(0, info.IndexOf("</div>")).Trim();
                            if (locString.Contains("("))
                            {
                                locString = locString.Substring(0, locString.IndexOf("(")).Trim();
                            }
                            dateString2 = dateString2 + " " + locString;

                            // A parse failure throws, so the whole update goes to the catch with
                            // error -1 and no states reach CheckEstados.
                            dateTime = DateTimeOffset.Parse(dateString2, new CultureInfo("es")).DateTime;

                            var _estado = new ClaseEstado(dateString, dateTime);
                            _estado.observacion = namePlace;

                            _estados.Add(_estado);
                            // The list holds a reference, so provider details added after Add
                            // still reach the stored state.
                            _estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            // The next "form-row" is searched only in what remains after this
                            // block, so no block is read twice.
                            indOf = info.IndexOf("form-row");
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
            var possibleValues = new List<string>();
            possibleValues.Add("entregado");

            return IsDelivered(possibleValues);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
                return null;

            // The first entry of estados is treated as current; the method returns null when it is
            // empty.
            return estados.First();
        }
    }
}
