/*
 * Tracks a PTS shipment by posting its number to the PTS tracking page and scraping the result
 * table into ClaseEstado entries. Initialize and ChangeDataURL pick a Turkish or English page from
 * the first two letters of App.currentCulture. Update makes the same choice to select the form
 * field names and the culture used to parse dates. It then reads each row's date, time, status and
 * note cells and hands the list to the base CheckEstados. IsEntregado and GetClaseEstadoActual
 * read the stored estados afterwards.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.IO;
using System.Runtime.Serialization;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using System.Threading.Tasks;
using System.Globalization;
using System.Linq;
using Packages_Tracker;

namespace Classes
{
  [DataContract()]
  public class ClaseDeliverPTS : ClaseDeliverParser
  {
    public ClaseDeliverPTS() : base(false, false, false, false, false, false)
    {
      Initialize();
    }

    public ClaseDeliverPTS(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
    {
      Initialize();
    }

    /// <summary>
    /// For a culture starting with "tr" the page is ptstrack.php at the site root; any other
    /// culture, such as "es-ES", gets the enptstrack.php page.
    /// </summary>
    private void Initialize()
    {
      var culture = App.currentCulture.Substring(0, 2);
      culture = culture == "tr" ? "" : "en";

      urlToNavigate = "https://www.pts.net/" + culture + "ptstrack.php";
      nombreProv = "PTS";
      pathImage = "ms-appx:///Assets/Icons/pts-icon.png";
      providerColorBackground = "#FFDB2521";
      providerColorForeground = "#FFFFFFFF";
    }

    /// <summary>
    /// Rebuilds urlToNavigate with the same culture rule as Initialize, so a later change of
    /// App.currentCulture takes effect at the next Update.
    /// </summary>
    public override void ChangeDataURL()
    {
      var culture = App.currentCulture.Substring(0, 2);
      culture = culture == "tr" ? "" : "en";

      urlToNavigate = "https://www.pts.net/" + culture + "ptstrack.php";
    }

          /// <summary>
          /// error ends as 0 on success, -1 after any exception (with the exception text prepended
          /// to errorString) and -2 when no network is available; isUpdating is cleared at the end
          /// in every case.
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

                    var culture = App.currentCulture.Substring(0, 2);
                    // culture is "tr" or "en" and selects both the form to submit and the
                    // CultureInfo used for dates; culture2 is the matching URL prefix, empty for
                    // Turkish.
                    culture = culture == "tr" ? "tr" : "en";

                    var culture2 = culture == "tr" ? "" : "en";

                    var handler = new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    };

                    var cookies = new CookieContainer();

                    HttpClient client = new HttpClient(handler);
                    // The container is attached before any request is sent, because
                    // HttpClientHandler rejects property changes once it has started sending.
                    handler.CookieContainer = cookies;

                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "www.pts.net");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    FormUrlEncodedContent data;

                    // The Turkish and English pages use different form field names; btnTrack.x and
                    // btnTrack.y are the coordinate pair an HTML image button submits.
                    if (culture == "tr")
                    {
                        data = new FormUrlEncodedContent(new[]
                        {
                            new KeyValuePair<string, string>("trackid", numSeguimiento),
                            new KeyValuePair<string, string>("btnTrack.x", "19"),
                            new KeyValuePair<string, string>("btnTrack.y", "14"),
                        });
                    }
                    else
                    {
                        data = new FormUrlEncodedContent(new[]
                        {
                            new KeyValuePair<string, string>("txtTrackID", numSeguimiento),
                            new KeyValuePair<string, string>("btnTrackAll", "Search"),
                        });
                    }

                    var respuesta2 = await client.PostAsync("https://www.pts.net/" + culture2 + "ptstrack.php", data);
                    var content2 = respuesta2.Content;
                    string cs2 = null;
                    Stream stream2 = await content2.ReadAsStreamAsync();

                    using (var reader = new StreamReader(stream2))
                    {
                        cs2 = await reader.ReadToEndAsync();
                    }

          if (!string.IsNullOrEmpty(cs2))
          {
            // The raw page is kept in errorString so that an exception message can later be
            // prepended to it.
            errorString = cs2;
            List<ClaseEstado> _estados = new List<ClaseEstado>();
            string stringConsulta = "";

            // Rows start after the Turkish header "Tarih" or, failing that, after the last
            // "Status"; with neither, stringConsulta stays empty, no rows are read and
            // CheckEstados receives an empty list.
            if (cs2.IndexOf("Tarih") != -1)
            {
              stringConsulta = cs2.Substring(cs2.IndexOf("Tarih") + 1);
            }
            else if (cs2.IndexOf("Status") != -1)
            {
              stringConsulta = cs2.Substring(cs2.LastIndexOf("Status") + 1);
            }

            int parser = stringConsulta.IndexOf("<tr");
            while (parser != -1)
            {
              stringConsulta = stringConsulta.Substring(parser);

              DateTime date = new DateTime();
              string observacion = "";
              string aux = "";

              // Each cell is reached by cutting to the next "<td" and then past its ">"; the text
              // up to "</td>" is the cell content.
              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

              aux = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

              if (!string.IsNullOrEmpty(aux))
              {
                // Only the text before the first comma of the date cell is parsed; a non-empty
                // cell with no comma makes Substring throw, ending the update in the catch, and an
                // empty cell keeps the default DateTime.
                date = DateTimeOffset.Parse(aux.Substring(0, aux.IndexOf(",")), new CultureInfo(culture)).DateTime;
              }

              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

              var timeOfDay = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo(culture));

              // Only hours, minutes and seconds are kept, and exact midnight moves one minute on:
              // "00:00" becomes 00:01:00, while "14:35" stays 14:35:00.
              var timeOfDay2 = new TimeSpan(timeOfDay.Hour, (timeOfDay.Hour == 0 && timeOfDay.Minute == 0) ? 1 : timeOfDay.Minute, timeOfDay.Second);

              date = date.Date + timeOfDay2;

              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

              var estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
              observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");

              ClaseEstado clase_estado = new ClaseEstado(estado, date);

              clase_estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
              clase_estado.observacion = observacion;

              _estados.Add(clase_estado);

              // The next row is looked for after the fourth cell; if "</table>" comes before it,
              // or no "</table>" remains (-1 is below any found index), the loop stops, so rows of
              // later tables are not read.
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

      foreach (ClaseEstado ce in estados)
      {
        // Delivered when any state text contains "delivered" or "teslim" in lower case; the
        // non-empty checks guard each ToLower call.
        if (!string.IsNullOrEmpty(ce.estado) && ce.estado.ToLower().Contains("delivered") || !string.IsNullOrEmpty(ce.estado) && ce.estado.ToLower().Contains("teslim"))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Returns null when there are no states, otherwise the first stored entry; the Post Serbia and
    /// Pósturinn classes take the last one instead.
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
