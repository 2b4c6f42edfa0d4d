/*
 * Scrapes Parcelforce's tracking page with two requests. A GET reads the form_build_id token from
 * the form page, then a POST submits the tracking form with that token. The tracking-history table
 * in the reply is walked by plain string searches for tags. Each row yields a date, time, location
 * and status; the location is turned into coordinates and the states are passed to CheckEstados.
 * Both replies are decoded with the Content-Type charset when one is given. Failures set error -1
 * (with "First request" when the GET body is empty), and no network sets -2.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.Runtime.Serialization;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverParcelForce : ClaseDeliverParser
    {
        public ClaseDeliverParcelForce() : base(false, false, false, false, false, false) { Initialize(); }
        public ClaseDeliverParcelForce(String nombre, String numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

        void Initialize()
        {
            String currentCulture = App.currentCulture.Replace("-","_");
            urlToNavigate = "https://secure.espacedestinataire.mobi/client/destimobile.jsp";
            nombreProv = "Parcel Force";
            pathImage = "ms-appx:///Assets/Icons/parcelforce-icon.png";
            providerColorBackground = "#FFCF1200";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://secure.espacedestinataire.mobi/client/destimobile.jsp";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    isUpdating = true;
                    error = 0;
                    isUpdated = false;
                    ChangeDataURL();

                    // GZip decompression is on in the handler, and the matching Accept-Encoding
                    // header is added below.
                    HttpClientHandler myHandler = new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    };
                    HttpClient client = new HttpClient(myHandler);

                    String currentCulture = App.currentCulture;
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.parcelforce.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // The GET only serves to fetch the form page, from which the form_build_id
                    // token is read.
                    HttpResponseMessage responseGet = await client.GetAsync("https://www.parcelforce.com/track-trace");
                    var contentGet = responseGet.Content;
                    String responseString = null;
                    // With a charset, the reader uses that encoding but still lets a byte-order
                    // mark override it. An unknown charset name makes GetEncoding throw into the
                    // catch.
                    if (responseGet.Content.Headers.ContentType.CharSet != null)
                    {
                        Stream stream = await contentGet.ReadAsStreamAsync();
                        using (StreamReader reader = new StreamReader(stream, global::System.Text.Encoding.GetEncoding(responseGet.Content.Headers.ContentType.CharSet), true))
                        {
                            responseString = await reader.ReadToEndAsync();

                        }
                    }
                    else
                    {
                        // Without a charset, the StreamReader default is used: UTF-8 with
                        // byte-order-mark detection.
                        Stream stream = await contentGet.ReadAsStreamAsync();
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            responseString = await reader.ReadToEndAsync();

                        }
                    }

                    if (!String.IsNullOrEmpty(responseString))
                    {
                        errorString = responseString;
                        String formBuildId = "";
                        // Example: form_build_id" value="form-xyz"/> becomes form-xyz"/>, because
                        // +7 skips value= and the opening quote. The value is then cut at "/>" and
                        // any quotes are removed, leaving form-xyz.
                        responseString = responseString.Substring(responseString.IndexOf("form_build_id"));
                        responseString = responseString.Substring(responseString.IndexOf("value=") + 7);
                        formBuildId = responseString.Substring(0, responseString.IndexOf("/>")).Replace("\"", "");

                        // This header is added after the GET, so only the POST carries the cookie.
                        // It stays in the client's default headers.
                        client.DefaultRequestHeaders.Add("Cookie", "BIGipServer~UK3-CP-RMG10LBR01-RMG10LBR01~WWW.PARCELFORCE.COM-WWW-10_45_76_14_80=rd1o00000000000000000000ffff0a2d4c51o80");

                        // The POST sends the token read above together with the tracking number
                        // and the form's id and button value.
                        FormUrlEncodedContent content2 = new FormUrlEncodedContent(new[]
                        {
                                new KeyValuePair<String, String>("form_build_id",formBuildId),
                                new KeyValuePair<String, String>("form_id","track_and_trace_form"),
                                new KeyValuePair<String, String>("parcel_tracking_number",numSeguimiento),
                                new KeyValuePair<String, String>("op","Track item")
                        });
                        HttpResponseMessage response = await client.PostAsync("https://www.parcelforce.com/track-trace", content2);
                        var content = response.Content;
                        String responseString2 = null;

                        // The POST reply is decoded by the same charset rule as the GET.
                        if (response.Content.Headers.ContentType.CharSet != null)
                        {
                            Stream stream = await content.ReadAsStreamAsync();
                            using (StreamReader reader = new StreamReader(stream, global::System.Text.Encoding.GetEncoding(response.Content.Headers.ContentType.CharSet), true))
                            {
                                responseString2 = await reader.ReadToEndAsync();
                            }
                        }
                        else
                        {
                            Stream stream = await content.ReadAsStreamAsync();
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                responseString2 = await reader.ReadToEndAsync();
                            }
                        }

                        if (!String.IsNullOrEmpty(responseString2))
                        {
                            errorString = responseString2;
                            List<ClaseEstado> _estados = new List<ClaseEstado>();
                            // If "tracking-history" is absent, -1 + 1 gives 0 and the search
                            // starts at the top of the page.
                            String stringConsulta = responseString2.Substring(responseString2.IndexOf("tracking-history")+1);
                            int indexOfOpenTBody = stringConsulta.IndexOf("<tbody");
                            // The first pass looks for <tbody and later passes look for <tr. The
                            // loop ends when neither is found after the current position.
                            while (indexOfOpenTBody != -1)
                            {
                                stringConsulta = stringConsulta.Substring(indexOfOpenTBody);

                                DateTime timeAux;
                                timeAux = new DateTime();

                                // Fecha1
                                String estadoAux = "";
                                String localizacion = "";
                                // This moves past the opening tag of the first cell so the text up
                                // to </td> is the date.
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                                // The date cell is parsed as a UK date; the time cell is parsed
                                // with the device culture, so it can parse differently on phones
                                // with other locales.
                                DateTimeOffset dateTimeOffsetAux = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new System.Globalization.CultureInfo("en-GB"));
                                // Only the Date part is used, once the time cell is added below.
                                timeAux = dateTimeOffsetAux.DateTime;
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));

                                // Fecha2
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                                DateTimeOffset hourOffsetAux = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), System.Globalization.CultureInfo.CurrentCulture);
                                // Example: a time cell of 00:00 gives 00:01:00; 14:05 stays
                                // 14:05:00.
                                TimeSpan hourAux = new TimeSpan(hourOffsetAux.Hour, (hourOffsetAux.Hour == 0 && hourOffsetAux.Minute == 0)?1: hourOffsetAux.Minute, hourOffsetAux.Second); // Si son las 12:00am ponemos la fecha mas 1 minuto para q se ordene mejor luego
                                timeAux = timeAux.Date + hourAux;

                                // Localizacion
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                // The location text is trimmed and later resolved to coordinates
                                // for this row's timestamp.
                                localizacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                                // Estado
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                // If the status cell has no <span before its </td>, the whole cell
                                // is the status. Otherwise only the text before the span is kept,
                                // with "<p>" removed. Example: <p>Delivered<span ...> gives
                                // Delivered.
                                if(stringConsulta.IndexOf("<span") == -1 || stringConsulta.IndexOf("</td>") < stringConsulta.IndexOf("<span"))
                                {
                                    estadoAux = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                                }
                                else
                                {
                                    estadoAux = stringConsulta.Substring(0, stringConsulta.IndexOf("<span")).Trim().Replace("<p>","");
                                }

                                // Create estado
                                ClaseEstado estado = new ClaseEstado(estadoAux,timeAux, await GetCoordinatesFromLugar(timeAux, localizacion));
                                estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(estado);
                                // The next row is searched from inside the current row, so the
                                // following <tr starts the next pass.
                                indexOfOpenTBody = stringConsulta.IndexOf("<tr");
                            }
                            CheckEstados(_estados, manualUpdate);
                        }
                    }
                    else
                    {
                        // An empty GET body means there is no token to post, so the update stops
                        // here with -1.
                        error = -1;
                        errorString = "First request" + Environment.NewLine + errorString;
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


        public override ClaseEstado GetClaseEstadoActual()
        {
            if(estados.Count > 0)
            {
                // This returns the first stored state, or null when there are none.
                return estados.First();
            }
            return null;
        }

        public override bool IsEntregado()
        {
            // The match list passed to the base helper is just "delivered", and the second list is
            // null.
            return IsDelivered(new List<string> { "delivered" }, null);
        }

    }


}
