/*
 * Scrapes Sendle's public tracking page for a reference and turns each event on it into a
 * ClaseEstado. Update downloads the page and starts at the last new-tracking-event-list marker.
 * For every row progress-event block after it, Update reads the data-date attribute, a title and a
 * description, then passes the list to CheckEstados. These events carry no location. error ends as
 * 0, as -1 after any exception, or as -2 without a network, and GetClaseEstadoActual returns the
 * first stored state.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{

    [DataContract]
    public class ClaseDeliverSendle : ClaseDeliverParser
	{
        public ClaseDeliverSendle() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSendle(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = $"https://track.sendle.com/tracking?ref={numSeguimiento}";
            nombreProv = "Sendle";
            pathImage = "ms-appx:///Assets/Icons/sendle-icon.png";
			providerColorBackground = "#FF31424F";
			providerColorForeground = "#FFF68E45";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = $"https://track.sendle.com/tracking?ref={numSeguimiento}";
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    ChangeDataURL();
                    var httpClientHandler = new HttpClientHandler();
                    httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip;
                    HttpClient client = new HttpClient(httpClientHandler);
					client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
					client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Host", "track.sendle.com");
					client.DefaultRequestHeaders.Add("Referer", $"https://try.sendle.com/en-au/tracking");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // Same URL as urlToNavigate, with the reference in the ref query parameter.
                    HttpResponseMessage response = await client.GetAsync($"https://track.sendle.com/tracking?ref={numSeguimiento}");
                    HttpContent Content = response.Content;
                    string? responseString = null;
                    Stream s = await Content.ReadAsStreamAsync();

                    using (StreamReader reader = new StreamReader(s))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }

					if (!string.IsNullOrEmpty(responseString))
                    {
                        this.errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // LastIndexOf picks the final event list on the page; if the marker is
                        // absent, -1 + 1 = 0 and the whole page is searched.
                        string stringConsulta = responseString.Substring(responseString.LastIndexOf("new-tracking-event-list")+1);
                        // Each pass consumes one event: stringConsulta is cut to start at the
                        // current marker and moved past its fields, so the next IndexOf finds the
                        // following event or returns -1.
                        int index = stringConsulta.IndexOf("row progress-event");
                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);
                            DateTime fecha = new DateTime();
                            string titulo = "";
                            string observacion = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("data-date"));
                            // The date is the quoted value of data-date, so
                            // data-date="2024-03-05T10:12:00+10:00" yields 10:12 on 5 March,
                            // parsed with the English culture and with the offset dropped.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("\"") + 1);
                            DateTimeOffset dt = DateTimeOffset.Parse(stringConsulta.Substring(0, (stringConsulta.IndexOf("\""))).Trim(), new System.Globalization.CultureInfo("en"));
                            fecha = dt.DateTime;
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("public-type-name") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // titulo first holds the raw content up to </p>; observacion is taken
                            // from it, and only afterwards is titulo cut to the text before its
                            // first </span>.
                            titulo = stringConsulta.Substring(0, stringConsulta.IndexOf("</p>")).Trim();
                            // observacion is the part of that block after the <p> position, passed
                            // through EncodeHTML.
                            observacion = EncodeHTML(titulo.Substring(stringConsulta.IndexOf("<p>") + 3).Trim());

                            // An inner span is replaced by > followed by its text, so <span
                            // class=a>Sydney</span> becomes > Sydney.
                            if (observacion.Contains("<span"))
                            {
                                string emString = observacion.Substring(observacion.IndexOf("<span"));
                                emString = emString.Substring(0, emString.IndexOf("</span>") + 7);
                                string realEmString = emString.Substring(emString.IndexOf(">") + 1);
                                realEmString = "> " + realEmString.Substring(0, realEmString.IndexOf("</span")).Trim();
                                realEmString = realEmString.Trim();
                                observacion = observacion.Replace(emString, realEmString);
                            }

                            // If titulo has no </span>, Substring(0, -1) throws and the update
                            // ends with error -1.
                            titulo = titulo.Substring(0, titulo.IndexOf("</span>")).Trim();

                            // Created without a location argument; the description is stored
                            // separately in observacion.
                            ClaseEstado estado = new ClaseEstado(titulo, fecha);
                            estado.observacion = observacion;
							estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
							_estados.Add(estado);
                            index = stringConsulta.IndexOf("row progress-event");
                        }

						CheckEstados(_estados, manualUpdate);
					}
                }
                catch (Exception ex)
                {
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
            {
                this.error = -2;
            }
            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Matches delivered, with no second list.
            return IsDelivered(new List<string> { "delivered" }, null);
        }

        public override ClaseEstado? GetClaseEstadoActual()
        {
            // Returns the first entry of estados, or null when there are none.
            if (estados.Count > 0)
            {
                return estados.First();
            }

            return null;
        }


		public List<ClaseLocation> GetLocations()
		{
			// Forwards to the base overload with false.
			return base.GetLocations(false);
		}

	}
}
