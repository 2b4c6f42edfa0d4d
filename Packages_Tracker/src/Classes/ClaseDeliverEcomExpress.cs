/*
 * Tracks an Ecom Express shipment by downloading the public tracking HTML page and scraping it
 * with plain string searches. Update walks each block marked "tracking-report-table-data". In each
 * block, a header cell gives the day, and each following row gives time, place and status, which
 * become a ClaseEstado with coordinates looked up from the place. The collected list goes to the
 * base CheckEstados. Error ends as 0, -1 after any exception, or -2 without network, and
 * isUpdating is cleared at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Linq;
using System.Runtime.Serialization;
using Packages_Tracker;

namespace Classes
{
	[DataContract]
    public class ClaseDeliverEcomExpress : ClaseDeliverParser
  {
    public ClaseDeliverEcomExpress()
      : base(false, false, false, false, false, false)
    {
      this.Initialize();
    }

    public ClaseDeliverEcomExpress(string nombre, string numSeguimiento)
      : base(nombre, numSeguimiento)
    {
      this.Initialize();
    }

    private void Initialize()
    {
      this.urlToNavigate = "https://ecomexpress.in/tracking/?awb_field=" + numSeguimiento + "&s=";
      this.nombreProv = "Ecom Express";
      this.pathImage = "ms-appx:///Assets/Icons/ecomexpress-icon.png";
      providerColorBackground = "#FF252679";
      providerColorForeground = "#FFC02222";
    }

    public override void ChangeDataURL()
    {
      this.urlToNavigate = "https://ecomexpress.in/tracking/?awb_field=" + numSeguimiento + "&s=";
    }

    public override async Task Update(bool manualUpdate = false)
    {
      if (NetworkStatusMonitor.GetIsNetworkAvailable())
      {
        try
        {
          this.error = 0;
          this.isUpdating = true;
          this.isUpdated = false;
          this.ChangeDataURL();
          HttpClient client = new HttpClient(new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip })
          {
            DefaultRequestHeaders =
            {
              {
                "Accept",
                "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8"
              },
              {
                "Accept-Encoding",
                "gzip"
              },
              {
                "User-Agent",
                App.agent
              },
              {
                        "Host",
                        "ecomexpress.in"
              },
              {
                "Connection",
                "Keep-Alive"
              }
            }
          };
          HttpResponseMessage response = await client.GetAsync("https://ecomexpress.in/tracking/?awb_field=" + numSeguimiento + "&s=");
          string _content = null;
          // The body is decoded by StreamReader directly, which defaults to UTF-8, instead of
          // going through the base GetContent.
          var stream = await response.Content.ReadAsStreamAsync();
          using (var reader = new System.IO.StreamReader(stream))
          {
            _content = await reader.ReadToEndAsync();
          }
          if (!string.IsNullOrEmpty(_content))
          {
            this.errorString = _content;
            List<ClaseEstado> _estados = new List<ClaseEstado>();
            // If the marker is missing, IndexOf gives -1 and the +1 makes the search start at the
            // beginning of the page; otherwise it starts one character into the marker.
            string stringConsulta = _content.Substring(_content.IndexOf("tracking-report-table-data ") + 1);
            int i = stringConsulta.IndexOf("<tr");
            while (i != -1)
            {
              stringConsulta = stringConsulta.Substring(i);
              // The th cell of a block holds the day; its text is parsed with English culture
              // rules, and each row adds its own time below.
              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<th>"));
              stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
              DateTime fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</th>")).Trim(), new System.Globalization.CultureInfo("en")).DateTime;
              int j = stringConsulta.IndexOf("<tr");
              // Each pass reads three cells in order: time, place, status. A missing cell or
              // closing tag makes IndexOf return -1 and Substring throw, which ends the update
              // with error -1.
              while (j != -1)
              {
                stringConsulta = stringConsulta.Substring(j);
                string lugar = "";
                string estadoGC = "";

                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                // The "hrs" suffix is stripped before parsing, so "14:35 hrs" is parsed as
                // "14:35".
                DateTimeOffset horaact = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("hrs", "").Trim(), new System.Globalization.CultureInfo("en"));
								// A time of exactly 00:00 is stored as 00:01, so "00:00 hrs" gives
								// 00:01:00 while "14:35 hrs" keeps 14:35:00; only hour, minute and
								// second are used.
								TimeSpan hora = new TimeSpan(horaact.Hour, horaact.Hour == 0 && horaact.Minute == 0 ? 1 : horaact.Minute, horaact.Second);
								// Combines the day from the header cell with this row's time; the
								// same day is carried through every row of the block.
								fecha = fecha.Date + hora;

								stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                estadoGC = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                // Coordinates for the place are awaited row by row, so rows are processed one at a
                // time.
                ClaseEstado claseEstado = new ClaseEstado(estadoGC, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                _estados.Add(claseEstado);

                // The inner loop goes on only while the next td comes before the next th, or
                // before the closing table tag when no th follows; if neither marker exists, jj is
                // -1 and the loop ends.
                j = stringConsulta.IndexOf("<td");
                int jj = stringConsulta.IndexOf("<th");
                if (jj == -1)
                  jj = stringConsulta.IndexOf("</table");
                if (jj < j)
                  j = -1;
              }
              // Moves to the next block; when none remains, i is -1 and the outer loop ends.
              i = stringConsulta.IndexOf("tracking-report-table-data");
            }
            this.CheckEstados(_estados, manualUpdate);
          }
        }
        catch (Exception ex)
        {
          this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
          this.error = -1;
        }
      }
      else
        this.error = -2;            
      this.isUpdating = false;
    }

    public override bool IsEntregado()
    {
      return IsDelivered(new List<string>() { "delivered" });
    }

    public override ClaseEstado GetClaseEstadoActual()
    {
      if (estados.Count > 0)
      {
        // Returns the first stored state, or null when none are stored.
        return estados.First();
      }
      return null;
    }
  }
  
  /// <summary>
  /// JSON shapes: scans nests a list of string lists, and stage_list pairs each stage name with a
  /// colour.
  /// </summary>
  public class PackageEcomExpress
  {
        public EcomExpressScans scans { get; set; }
        public List<EcomExpressStageList> stage_list { get; set; }
    }

  public class EcomExpressStageList 
  {
        public string Color { get; set; }
        public string stage_name { get; set; }
  }

    public class EcomExpressScans
    {
        public List<List<string>> scans { get; set; }
    }

}
