/*
 * Tracks a PrimeTime shipment by fetching a German-language tracking page with a single GET and
 * scraping its table. In each row, the first cell yields a date and a place and the second cell
 * the status. GetCoordinatesFromLugar turns the place into coordinates before CheckEstados
 * receives the collected ClaseEstado list. error, errorString and isUpdating report the outcome as
 * in the other providers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using System.Net.Http.Headers;
using Packages_Tracker;

namespace Classes
{
  [DataContract()]
  public class ClaseDeliverPrimeTime : ClaseDeliverParser
  {
    public ClaseDeliverPrimeTime() : base(false, false, false, false, false, false)
    {
      Initialize();
    }

    public ClaseDeliverPrimeTime(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
    {
      Initialize();
    }

    /// <summary>
    /// The URL carries the tracking number in pknr and the fixed lang=de that the German date
    /// parsing below depends on.
    /// </summary>
    private void Initialize()
    {
      urlToNavigate = "https://www.dpd-business.at/pttrack.php?typ=1&lang=de&pknr=" + numSeguimiento + "&x=2&y=12";
      nombreProv = "PrimeTime";
      pathImage = "ms-appx:///Assets/Icons/primetime-icon.png";
      providerColorBackground = "#FFE8250F";
      providerColorForeground = "#FFFFFFFF";
    }

    public override void ChangeDataURL()
    {
      urlToNavigate = "https://www.dpd-business.at/pttrack.php?typ=1&lang=de&pknr=" + numSeguimiento + "&x=2&y=12";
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

                    // Both gzip and deflate replies are decompressed, matching the Accept-Encoding
                    // header sent.
                    var handler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate };

                    HttpClient client = new HttpClient(handler)
                    {
                        DefaultRequestHeaders =
                    {
            { "Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8" },
            { "Accept-Encoding", "gzip, deflate" },
            { "User-Agent", App.agent },
            { "Host", "www.dpd-business.at" },
            { "Referer", "http://primetime.co.at/" },
            { "Connection", "Keep-Alive" }
          }
                    };

                    // The page is requested by GET with the same query string as urlToNavigate.
                    var respuesta = await client.GetAsync("https://www.dpd-business.at/pttrack.php?typ=1&lang=de&pknr=" + numSeguimiento + "&x=2&y=12");
                    var content = respuesta.Content;
                    string cs = null;
                    Stream stream = await content.ReadAsStreamAsync();

          using (var reader = new StreamReader(stream))
          {
            cs = await reader.ReadToEndAsync();
          }

          if (!string.IsNullOrEmpty(cs))
          {
            errorString = cs;
            List<ClaseEstado> _estados = new List<ClaseEstado>();
            // Scanning starts after the last "tableMain"; if it is absent, -1 + 1 gives 0 and the
            // whole page is scanned.
            var stringConsulta = cs.Substring(cs.LastIndexOf("tableMain") + 1);

            int parser = stringConsulta.IndexOf("<tr");
            while (parser != -1)
            {
              stringConsulta = stringConsulta.Substring(parser);

              DateTime date = new DateTime();
              string lugar = "";
              string estado = "";
              string observacion = "";
              string aux = "";

              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

              aux = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

              // The first cell holds "date</br>&bull; place"; text before </br> is the date and
              // text after the bullet is the place. A cell without </br> throws.
              observacion = aux.Substring(0, aux.IndexOf("</br>")).Replace("&bull;", "").Trim();
              // The +5 skips the five characters of "</br>" and the +6 skips the six of "&bull;",
              // leaving only the place text.
              lugar = aux.Substring(aux.IndexOf("</br>") + 5);
              lugar = lugar.Substring(lugar.IndexOf("&bull;") + 6).Trim();

              if (!string.IsNullOrEmpty(observacion))
              {
                // The date is parsed with German culture because the page is requested in
                // German.
                date = DateTimeOffset.Parse(observacion, new CultureInfo("de")).DateTime;
              }

              // Cutting one character past "<td" still stops before that cell's ">", so this
              // reaches the second cell, which holds the status text.
              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

              estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

              var estadoEnt = estado;
              var dateEnt = date;

              // The date text in observacion is used only for parsing and is not stored on the
              // state; lugar is resolved to coordinates together with the date.
              ClaseEstado clase_estado = new ClaseEstado(estadoEnt, dateEnt, await GetCoordinatesFromLugar(date, lugar));

              clase_estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

              _estados.Add(clase_estado);

              // If "</table>" appears before the next "<tr", or no "</table>" remains, parser
              // becomes -1 and the loop ends.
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

    /// <summary>
    /// Delivery is decided by the base IsDelivered with the German keyword "zustellung" and null as
    /// its second argument.
    /// </summary>
    public override bool IsEntregado()
    {
      return IsDelivered(new List<string>() { "zustellung" }, null);
    }

    /// <summary>
    /// Returns null without states, otherwise the first stored entry.
    /// </summary>
    public override ClaseEstado GetClaseEstadoActual()
    {
      if (estados.Count > 0)
      {
        return estados.First();
      }
      else
      {
        return null;
      }
    }
  }
}
