/*
 * Tracks a Post Serbia shipment in three requests. Update first fetches the public tracking page,
 * then the form page named in that page's iframe, and finally posts the form back to that page.
 * The POST echoes the ASP.NET hidden fields from the form page together with the tracking number.
 * It reuses the same handler, so the handler's cookie store carries over from the second request.
 * The returned table is scraped row by row into ClaseEstado entries, each with coordinates from
 * GetCoordinatesFromLugar, and the list is handed to CheckEstados.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using System.Threading.Tasks;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverPostSerbia : ClaseDeliverParser
    {
        public ClaseDeliverPostSerbia() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverPostSerbia(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// The tracking page address is fixed, so Initialize and ChangeDataURL set the same
        /// urlToNavigate.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "http://www.posta.rs/struktura/eng/aplikacije/alati/posiljke.asp";
            nombreProv = "Post Serbia";
            pathImage = "ms-appx:///Assets/Icons/postserbia-icon.png";
            providerColorBackground = "#FF004B80";
            providerColorForeground = "#FFF2B225";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.posta.rs/struktura/eng/aplikacije/alati/posiljke.asp";
        }

        /// <summary>
        /// error ends as 0 on success, -1 after any exception and -2 without a network; isUpdating
        /// is cleared at the end in every case.
        /// </summary>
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
                        AutomaticDecompression = DecompressionMethods.GZip
                    };

                    HttpClient client = new HttpClient(handler)
                    {
                        DefaultRequestHeaders =
                        {
                            { "Accept-Encoding", "gzip" },
                            { "User-Agent", App.agent },
                            { "Host", "www.posta.rs" },
                        }
                    };

                    var respuesta = await client.GetAsync("http://www.posta.rs/struktura/eng/aplikacije/alati/posiljke.asp");
                    var content = respuesta.Content;
                    string cs = null;
                    Stream stream = await content.ReadAsStreamAsync();

                    using (var reader = new StreamReader(stream))
                    {
                        cs = await reader.ReadToEndAsync();
                    }

                    string urlPost = cs.Substring(cs.IndexOf("iframe"));
                    urlPost = urlPost.Substring(urlPost.IndexOf("=") + 2);
                    urlPost = urlPost.Substring(0, urlPost.IndexOf("\""));
                    string host = urlPost.Substring(urlPost.IndexOf("/") + 2); 
                    host = host.Substring(0, host.IndexOf("/"));

                    // clientPost shares the handler, and with it the handler's cookie store and
                    // decompression, so cookies set by the form page GET are sent with the POST.
                    HttpClient clientPost = new HttpClient(handler);

                    clientPost.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    clientPost.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    clientPost.DefaultRequestHeaders.Add("Host", host);
                    clientPost.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    stream = await (await clientPost.GetAsync(urlPost)).Content.ReadAsStreamAsync();

                    using (var reader = new StreamReader(stream))
                    {
                        cs = await reader.ReadToEndAsync();
                    }

                    // The form page is an ASP.NET postback form, so its hidden __VIEWSTATE,
                    // __VIEWSTATEGENERATOR and __EVENTVALIDATION values are read with
                    // GetValueFromInput and sent back with the number in Broj and the cmdOk
                    // button.
                    var values = new[]
                    {
                        new KeyValuePair<string, string>("__VIEWSTATE", GetValueFromInput(cs, "__VIEWSTATE")),
                        new KeyValuePair<string, string>("__VIEWSTATEGENERATOR", GetValueFromInput(cs, "__VIEWSTATEGENERATOR")),
                        new KeyValuePair<string, string>("__EVENTVALIDATION", GetValueFromInput(cs, "__EVENTVALIDATION")),
                        new KeyValuePair<string, string>("Broj", numSeguimiento),
                        new KeyValuePair<string, string>("cmdOk", "Find")
                    };

                    var content2 = new FormUrlEncodedContent(values);
                    var respuesta2 = await clientPost.PostAsync(urlPost, content2);

                    var content3 = respuesta2.Content;
                    string cs2 = null;

                    stream = await content3.ReadAsStreamAsync();

                    using (var reader = new StreamReader(stream))
                    {
                        cs2 = await reader.ReadToEndAsync();
                    }

          if (!string.IsNullOrEmpty(cs2))
          {
            errorString = cs2;
            List<ClaseEstado> _estados = new List<ClaseEstado>();
            // If "tbStatus" is absent, IndexOf gives -1 and the +1 makes the scan start at the top
            // of the page.
            var stringConsulta = cs2.Substring(cs2.IndexOf("tbStatus") + 1);

            // The first row is located from "<tbody"; later rows are found by "<tr".
            int parser = stringConsulta.IndexOf("<tbody");
            while (parser != -1)
            {
              stringConsulta = stringConsulta.Substring(parser);

              DateTime date = new DateTime();
              string lugar = "";
              string estado = "";
              string aux = "";

              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

              aux = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

              if (!string.IsNullOrEmpty(aux))
              {
                // The whole date cell is parsed with German culture, which reads day-first dotted
                // dates such as "05.03.2021" as 5 March; an empty cell keeps the default DateTime.
                date = DateTimeOffset.Parse(aux, new CultureInfo("de")).DateTime;
              }

              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

              estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
              lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");

              // The third cell (lugar) is what ClaseEstado stores as its state text, while the
              // second cell (estado) is what GetCoordinatesFromLugar receives along with the date.
              var estadoEnt = lugar;
              var dateEnt = date;

              ClaseEstado clase_estado = new ClaseEstado(estadoEnt, dateEnt, await GetCoordinatesFromLugar(date, estado));

              clase_estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

              _estados.Add(clase_estado);

              // If "</table>" appears before the next "<tr", or none remains, parser is set to -1
              // and the loop ends, so later tables are ignored.
              parser = stringConsulta.IndexOf("<tr");

              if (stringConsulta.IndexOf("</table>") < parser)
              {
                parser = -1;
              }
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
      // Delivery is decided by the base IsDelivered with the single keyword "delivered" and null
      // as its second argument.
      return IsDelivered(new List<string>() { "delivered" }, null);
    }

    /// <summary>
    /// Returns null without states, otherwise the last stored entry.
    /// </summary>
    public override ClaseEstado GetClaseEstadoActual()
    {
      if (estados.Count > 0)
      {
        return estados.Last();
      }
      else
      {
        return null;
      }
    }
  }
}
