/*
 * Queries a tracking server with a form POST carrying the tracking number. The reply is decoded
 * with the charset from the response headers when one is given, then cut into rows after the last
 * results-table marker. Each row yields a date, place and state, the place is turned into
 * coordinates, and the list goes to CheckEstados. The error field is -2 with no network, -1 on
 * exception, and 0 otherwise; isUpdating is cleared at the end on every path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Packages_Tracker;
using static Android.Provider.MediaStore;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverMiusonExpress : ClaseDeliverParser
    {

        public ClaseDeliverMiusonExpress() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverMiusonExpress(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The URL does not depend on the tracking number, so ChangeDataURL sets the same
            // value.
            urlToNavigate = "http://211.159.182.134:8082/trackIndex.htm";
            nombreProv = "Miuson Express";
            pathImage = "ms-appx:///Assets/Icons/miusonexpress-icon.png";
            providerColorBackground = "#FFBB2A4B";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://211.159.182.134:8082/trackIndex.htm";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // A missing network skips the whole try block and sets -2; the request and parsing run
            // only inside this branch.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    ChangeDataURL();

                    // Redirects are not followed, so if the server answers with a redirect, that
                    // response's own body is read and parsed as the result.
                    HttpClientHandler handler = new HttpClientHandler
                    {
                        AutomaticDecompression = DecompressionMethods.GZip,
                        AllowAutoRedirect = false // No seguimos las redirecciones
                    };

                    HttpClient client = new HttpClient(handler);
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "211.159.182.134:8082");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    client.DefaultRequestHeaders.Add("Referer", "http://www.miuson.net/cn/home/");
                    client.DefaultRequestHeaders.Add("Origin", "http://www.miuson.net");

                    // The form sends the tracking number under documentCode, plus a fixed
                    // searchcontent value.
                    FormUrlEncodedContent formContent = new FormUrlEncodedContent(
                                                        new[]
                                                        {
                                                            new KeyValuePair<string, string>("documentCode", numSeguimiento),
                                                            new KeyValuePair<string, string>("searchcontent", "快递查询"),
                                                        });

                    HttpResponseMessage response = await client.PostAsync("http://211.159.182.134:8082/trackIndex.htm", formContent);
                    HttpContent content = response.Content;
                    string resultado = null;
                    // A declared charset is used through Encoding.GetEncoding with byte-order-mark
                    // detection on; otherwise StreamReader's default UTF-8 decoding applies.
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
                        using (StreamReader reader = new System.IO.StreamReader(contentStream))
                        {
                            resultado = await reader.ReadToEndAsync();
                        }
                    }

                    // An empty body sets no error: error stays 0 and CheckEstados is not called,
                    // so the existing states are kept.
                    if (!String.IsNullOrEmpty(resultado))
                    {
                        // The raw page is saved so that an exception during parsing reports it
                        // after the exception text.
                        errorString = resultado;

                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // LastIndexOf picks the final occurrence of the marker, so earlier tables
                        // with the same class are skipped; a missing marker gives -1 + 1 = 0, and
                        // the whole page is scanned.
                        string stringConsulta = resultado.Substring(resultado.LastIndexOf("tabli1 abc") + 1);
                        int p = stringConsulta.IndexOf("<table");
                        // Every "<table" after the marker is one event. Its cells are read in the
                        // order date, place, state, with the place before the state.
                        while (p != -1)
                        {
                            stringConsulta = stringConsulta.Substring(p);

                            DateTime fecha = new DateTime();
                            string estado = "", lugar = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The date text is parsed with Chinese culture rules; a cell that does
                            // not parse throws and sends the whole update to the catch.
                            fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("zh")).DateTime;

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // Coordinates are fetched for each event and awaited in sequence.
                            ClaseEstado nEstado = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            nEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(nEstado);

                            // The search resumes after the state cell, so the loop stops when no
                            // further table follows.
                            p = stringConsulta.IndexOf("<table");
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
            return IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first entry, or null when the list is empty.
            if (estados.Count > 0)
            {
                return estados.First();
            }
            else
                return null;
        }

    }
}
