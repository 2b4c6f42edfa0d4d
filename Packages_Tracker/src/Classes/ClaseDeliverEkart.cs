/*
 * Tracks an Ekart shipment by downloading its public tracking HTML page and scraping the table
 * after the "second table" marker with plain string searches. Each table row supplies a date, a
 * time, a place and an event. The date and time are merged into one DateTime, and the place is
 * turned into coordinates before a ClaseEstado is built. The collected list goes to the base
 * CheckEstados. Error ends as 0, -1 after any exception such as a missing cell, or -2 without
 * network, and isUpdating is cleared at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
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
	public class ClaseDeliverEkart : ClaseDeliverParser
  {
    public ClaseDeliverEkart()
      : base(false, false, false, false, false, false)
    {
      this.Initialize();
    }

    public ClaseDeliverEkart(string nombre, string numSeguimiento)
      : base(nombre, numSeguimiento)
    {
      this.Initialize();
    }

    private void Initialize()
    {
      // The browser link embeds the tracking number; ChangeDataURL rebuilds it at the start of
      // each Update.
      this.urlToNavigate = "https://www.ekartlogistics.com/track/" + numSeguimiento;
      this.nombreProv = "Ekart";
      this.pathImage = "ms-appx:///Assets/Icons/ekart-icon.png";
      providerColorBackground = "#FFF0B500";
      providerColorForeground = "#FF2A75C9";
    }

    public override void ChangeDataURL()
    {
      this.urlToNavigate = "https://www.ekartlogistics.com/track/" + numSeguimiento;
    }

    public override async Task Update(bool manualUpdate = false)
    {
      if (NetworkStatusMonitor.GetIsNetworkAvailable())
      {
        try
        {
          // The error is cleared and isUpdated reset before any request; isUpdating is set back to
          // false after the try, whether it finished or was caught.
          this.error = 0;
          this.isUpdating = true;
          this.isUpdated = false;
          this.ChangeDataURL();
          HttpClient client = new HttpClient(new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip })
          {
            DefaultRequestHeaders =
            {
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
                        "www.ekartlogistics.com"
              },
              {
                "Connection",
                "Keep-Alive"
              },
              {
                "Referer",
                "https://www.ekartlogistics.com/"
              }
            }
          };
          HttpResponseMessage response = await client.GetAsync("https://www.ekartlogistics.com/track/" + numSeguimiento);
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
            /* Hemos encontrado.*/
            	
            	string stringConsulta = _content.Substring(_content.IndexOf("second table") + 1);
            	// If "second table" is missing, the search starts at the beginning of the page;
            	// scraping begins at the first tbody after that point.
            	int i = stringConsulta.IndexOf("<tbody");
            	// Each pass reads four cells in a fixed order: date, time, place, event. A cell
            	// without its closing tag makes Substring throw and ends the update with error -1.
            	while (i != -1)
            	{
          			stringConsulta = stringConsulta.Substring(i);
            		// fecha is reset for each row, so a row with an empty date cell keeps the
            		// default year-1 date and only receives the time below.
            		DateTime fecha = new DateTime();
                		string descripcionLugar = "";
                		string descripcionEvento = "";
                		string descripcionFecha = "";
                		stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                		stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">")+1);
                	descripcionFecha = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                	if (!string.IsNullOrEmpty(descripcionFecha))
					{
						// Drops the first word and the ordinal suffixes so the date can be parsed;
						// for example "Mon 3rd Jun 2024" becomes "3 Jun 2024". Only suffixes that
						// follow a digit are removed, so month names such as "August" stay whole.
						fecha = DateTimeOffset.Parse(Regex.Replace(descripcionFecha.Substring(descripcionFecha.IndexOf(" ") + 1), @"(\d)(st|nd|rd|th) ", "$1 "), new System.Globalization.CultureInfo("en")).DateTime;
            		}
            		stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
            		stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">")+1);

								// The second cell holds the time, parsed with English culture
								// rules.
								DateTimeOffset horaact = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new System.Globalization.CultureInfo("en"));
								// Exactly 00:00 is stored as 00:01: "00:00" gives 00:01:00, while
								// "09:15" stays 09:15:00.
								TimeSpan hora = new TimeSpan(horaact.Hour, horaact.Hour == 0 && horaact.Minute == 0 ? 1 : horaact.Minute, horaact.Second);
								// Keeps only the day from the date cell and sets this row's time
								// on it.
								fecha = fecha.Date + hora;

								stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td")+1);
                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">")+1);
                // Non-breaking space entities in the place become plain spaces before the
                // coordinate lookup.
                descripcionLugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");
                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td")+1);
                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">")+1);
                descripcionEvento = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                // Coordinates are awaited per row, so rows are processed one after another.
                ClaseEstado claseEstado = new ClaseEstado(descripcionEvento, fecha, await GetCoordinatesFromLugar(fecha, descripcionLugar));
                claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                _estados.Add(claseEstado);
            		// The loop continues with the next tr only while it lies before the closing
            		// table tag; a missing closing tag gives -1, which also stops the loop, as
            		// does a missing tr.
            		i = stringConsulta.IndexOf("<tr");
            		if(stringConsulta.IndexOf("</table") < i)
					i = -1;
            	}
            this.CheckEstados(_estados, manualUpdate);
          }
        }
        catch (Exception ex)
        {
          this.errorString = "ex:"  + ex.ToString() + Environment.NewLine + this.errorString;
          this.error = -1;
        }
      }
      else
        this.error = -2;
      this.isUpdating = false;
    }

    public override bool IsEntregado()
    {
			// Delivery is judged by the base IsDelivered using the single term "delivered".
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
}
