/*
 * Fetches a tracking number's history as an HTML fragment from the carrier's search endpoint and
 * decodes it with the declared charset, or ISO-8859-1 when none is given. It then scans the
 * fragment for date, time, state and place blocks. Each block becomes a ClaseEstado with
 * coordinates from GetCoordinatesFromLugar, and the list goes to CheckEstados. The error field is
 * -2 with no network, -1 on exception, and 0 otherwise; isUpdating is cleared at the end on every
 * path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Packages_Tracker;
using static Android.Provider.MediaStore;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverMoroccoPost : ClaseDeliverParser
    {
        public ClaseDeliverMoroccoPost() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverMoroccoPost(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The page URL embeds numSeguimiento, so ChangeDataURL rebuilds it before each update.
            urlToNavigate = "https://bam-tracking.barid.ma/Tracking/index?trackingCode=" + numSeguimiento;
            nombreProv = "Morocco Post";
            pathImage = "ms-appx:///Assets/Icons/moroccopost-icon.png";
            providerColorBackground = "#FFFFDF1C";
            providerColorForeground = "#FF004595";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://bam-tracking.barid.ma/Tracking/index?trackingCode=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    ChangeDataURL();

                    HttpClientHandler handler = new HttpClientHandler();
                    // GZip and Deflate are both enabled, matching the Accept-Encoding header.
                    handler.AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate;
                    HttpClient client = new HttpClient(handler);

                    client.DefaultRequestHeaders.Add("Accept", "*/*");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip, deflate");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    // The request carries the XMLHttpRequest header and the index page as Referer;
                    // the data itself comes from the Search path with the same tracking code.
                    client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
                    client.DefaultRequestHeaders.Add("Host", "bam-tracking.barid.ma");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    client.DefaultRequestHeaders.Add("Referer", "https://bam-tracking.barid.ma/Tracking/index?trackingCode=" + numSeguimiento);

                    HttpResponseMessage response = await client.GetAsync("https://bam-tracking.barid.ma/Tracking/Search?trackingCode=" + numSeguimiento);

                    HttpContent content = response.Content;
                    string resultado = null;
                    // A declared charset is used when present, with byte-order-mark detection on;
                    // without one, ISO-8859-1 is assumed.
                    if (response.Content.Headers.ContentType.CharSet != null)
                    {
                        Stream contentStream = await content.ReadAsStreamAsync();
                        using (StreamReader reader = new System.IO.StreamReader(
                                                    contentStream,
                                                    Encoding.GetEncoding(response.Content.Headers.ContentType.CharSet), true))
                        {
                            resultado = await reader.ReadToEndAsync();
                        }
                    }
                    else
                    {
                        Stream contentStream = await content.ReadAsStreamAsync();
                        using (StreamReader reader = new System.IO.StreamReader(
                                                    contentStream,
                        Encoding.GetEncoding("ISO-8859-1"), true))
                        {
                            resultado = await reader.ReadToEndAsync();
                        }
                    }

                    // An empty body sets no error and skips parsing, leaving the existing states
                    // as they were.
                    if (!String.IsNullOrEmpty(resultado))
                    {
                        errorString = resultado;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // After DecodeFromUnicode, literal backslash-r backslash-n pairs left in
                        // the text (four characters, not line breaks) are removed, so they do not
                        // end up in the extracted values.
                        resultado = DecodeFromUnicode(resultado).Replace("\\r\\n", "");

                        // A missing "history-container" gives -1 + 1 = 0, so scanning starts at
                        // the top of the text.
                        string stringConsulta = resultado.Substring(resultado.IndexOf("history-container") + 1);
                        // p starts at 0, so the first entry is read directly after the container
                        // marker; later entries start at the next "<li".
                        var p = 0;
                        while(p != -1)
                        {
                            stringConsulta = stringConsulta.Substring(p);

                            DateTime date = new DateTime();
                            string lugar = "", estado = "", fecha = "";

                            // Each field is found by its class name, then read from past the next
                            // ">" up to "</div>". A missing marker makes Substring(-1) throw,
                            // ending the update in the catch.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("container_date"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            fecha = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("container_time"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // estado briefly holds the time text. It is joined with the date,
                            // parsed with Spanish culture, and then overwritten by the state
                            // below.
                            estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();

                            date = DateTimeOffset.Parse($"{fecha} {estado}", new System.Globalization.CultureInfo("es")).DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("mt-3 mb-5") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();
                            // When the state block contains bold text, the bold part is the place
                            // and the text before "<b>" is the state: "Text <b>X</b>" gives state
                            // "Text" and place "X". Without bold text the place stays empty.
                            if (estado.Contains("<b"))
                            {
                                lugar = estado.Substring(estado.IndexOf("<b")).Trim();
                                lugar = lugar.Substring(0, lugar.IndexOf("</b")).Replace("<b>", "");
                                estado = estado.Substring(0, estado.IndexOf("<b>")).Trim();
                            }

                            ClaseEstado nEstado = new ClaseEstado(estado, date, await GetCoordinatesFromLugar(date, lugar));
                            // Adding before AddCaracteristics works because the list holds the
                            // same object that is updated on the next line.
                            _estados.Add(nEstado);
                            nEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                            // The search resumes after the state block; with no further "<li" the
                            // loop ends.
                            p = stringConsulta.IndexOf("<li");
                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text is placed before the raw page kept in errorString.
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }

            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is judged by IsDelivered matching this keyword.
            return IsDelivered(new List<string>() { "livré" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                // Returns the first entry, or null when the list is empty.
                return estados.First();
            }
            else
                return null;
        }
    }

    // To convert result
    public class PackageMoroccoPost
    {
        public List<MoroccoPostLstsmi> lstsmi { get; set; }
    }

    public class MoroccoPostLstsmi
    {
        public string etat { get; set; }
        public string date_etat { get; set; }
        public string lieu { get; set; }
    }
}
