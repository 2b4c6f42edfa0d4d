/*
 * Reads the info.sending.es tracking page for a tracking number and turns its HTML timeline into
 * ClaseEstado entries. The page groups events under day headings. Update walks each date marker
 * and parses the day with the Spanish culture. It then reads every time block before the next day,
 * combining day and time and taking the title from h1 and the place from h2. Places get
 * coordinates from GetCoordinatesFromLugar, and the list goes to CheckEstados. error ends as 0, as
 * -1 after an exception, or as -2 without a network.
 */
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{

    [DataContract]
    public class ClaseDeliverSending : ClaseDeliverParser
	{
        public ClaseDeliverSending() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSending(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.sending.es/localiza-tu-envio/";
            nombreProv = "Sending";
            pathImage = "ms-appx:///Assets/Icons/sending-icon.png";
			providerColorBackground = "#FF0066AC";
			providerColorForeground = "#FFF7020E";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.sending.es/localiza-tu-envio/";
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
					client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
					client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
					client.DefaultRequestHeaders.Add("Accept-Language", "es-ES,es;q=0.9,en-GB;q=0.8,en;q=0.7");
					client.DefaultRequestHeaders.Add("User-Agent", App.agent);
					client.DefaultRequestHeaders.Add("Referer", "https://www.sending.es/localiza-tu-envio/");
					client.DefaultRequestHeaders.Add("Host", "info.sending.es");
					client.DefaultRequestHeaders.Add("Origin", "https://www.sending.es");

                    // The tracking number goes in the localizador query parameter.
                    HttpResponseMessage response = await client.GetAsync("https://info.sending.es/fgts/pub/locNumServ.seam?web=S&localizador="+numSeguimiento);
                    String responseString = await GetContent(response, false, "UTF-8", false);

					if (!string.IsNullOrEmpty(responseString))
                    {
                        this.errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Parsing starts at the first fa-truck after info-bloque; if fa-truck is
                        // absent, Substring(-1) throws and the update ends with error -1.
                        string stringConsulta = responseString.Substring(responseString.IndexOf("info-bloque") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("fa-truck"));
                        // index marks the next day heading, and each pass of the outer loop
                        // handles one day.
                        int index = stringConsulta.IndexOf("date");
                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The day is the text of the first span after the marker, parsed with
                            // the Spanish culture.
                            DateTimeOffset dt = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim(), new System.Globalization.CultureInfo("es"));
                            DateTime fecha = dt.DateTime;

                            int nextDate = stringConsulta.IndexOf("time");
                            index = stringConsulta.IndexOf("date");
                            // With no later day heading, index becomes 99999, so the nextDate <
                            // index test lets the remaining time blocks on the page be read as
                            // part of this day.
                            if(index == -1){ index = 99999; }

                            while (nextDate != -1 && nextDate < index)
                            {
                                string titulo = "";
                                string lugar = "";
                                DateTime fechaEvento = fecha;

                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                DateTimeOffset dtTime = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim(), new System.Globalization.CultureInfo("es"));
                                // Only the hour, minute and second of the parsed time are kept,
                                // and an exact 00:00 becomes 00:01. So 12 March with time 00:00
                                // gives 12 March 00:01, while 14:25 gives 14:25.
                                TimeSpan time = new TimeSpan(dtTime.Hour, dtTime.Hour == 0 && dtTime.Minute == 0 ? 1 : dtTime.Minute, dtTime.Second);

                                fechaEvento = fecha + time;
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<h1"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                titulo = stringConsulta.Substring(0, stringConsulta.IndexOf("</h1>")).Trim();
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<h2"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</h2>")).Trim();

                                // Trailing markup in the place is dropped, from <em> onward or
                                // otherwise from <i> onward; only the first matching check
                                // applies.
                                if (lugar.Contains("<em>"))
                                {
                                    lugar = lugar.Substring(0, lugar.IndexOf("<em>")).Trim();
                                }
                                else if (lugar.Contains("<i>"))
                                {
                                    lugar = lugar.Substring(0, lugar.IndexOf("<i>")).Trim();
                                }
                                
                                ClaseEstado estado = new ClaseEstado(titulo, fechaEvento, await GetCoordinatesFromLugar(fechaEvento, lugar));
								estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
								_estados.Add(estado);
                                // Recomputed on the shortened text: nextDate finds the next event
                                // and index finds the next day heading.
                                index = stringConsulta.IndexOf("date");
                                nextDate = stringConsulta.IndexOf("time");
                                // A time marker past the end of the table is not an event, so it
                                // ends this day's loop; a missing </table also gives -1 here,
                                // which ends the loop.
                                if (stringConsulta.IndexOf("</table") < nextDate) {
                                    nextDate = -1;
                                }

                                // Same sentinel as above: when no day heading is left but events
                                // remain, they keep being read under the current day.
                                if (index == -1 && nextDate != -1) 
                                { 
                                    index = 99999; 
                                }
                            }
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
            // Both gender forms of the Spanish word for delivered, with no second list.
            return IsDelivered(new List<string> { "entregado", "entregada" }, null);
        }

        public override ClaseEstado? GetClaseEstadoActual()
        {
            // Returns the first entry of estados, not the last, or null when there are none.
            if (estados.Count > 0)
            {
                return estados.First();
            }

            return null;
        }


	}
}
