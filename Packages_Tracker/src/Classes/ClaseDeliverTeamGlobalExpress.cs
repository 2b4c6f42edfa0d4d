/*
 * Scrapes the Team Global Express tracking page for the sender and receiver addresses and for one
 * event per completed shipment stage. Update GETs the search URL, reads the body through
 * GetContent, then walks the HTML with chained IndexOf and Substring cuts. It handles the address
 * block first, where failures are swallowed, and then each "ship-jrny-stage" section after
 * "shipment-milestone-list". Each stage not marked incomplete yields a ClaseEstado from the first
 * row of its events table, geocoded through GetCoordinatesFromLugar, and the list goes to
 * CheckEstados. Unlike the TCS and TDN parsers, the current state here is the last stored entry
 * rather than the first.
 */
#nullable disable
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverTeamGlobalExpress : ClaseDeliverParser
    {
        public ClaseDeliverTeamGlobalExpress() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverTeamGlobalExpress(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The tracking number sits in the query string; ChangeDataURL rebuilds the same URL
            // before each update.
            urlToNavigate = "https://www.myteamge.com/?externalSearchQuery=" + numSeguimiento;
            nombreProv = "Team Global Express";
            pathImage = "ms-appx:///Assets/Icons/teamglobalexpress-icon.png";
            providerColorBackground = "#FF183200";
            providerColorForeground = "#FFCFFF44";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.myteamge.com/?externalSearchQuery=" + numSeguimiento;
        }

        public async override Task Update(bool manualUpdate = false)
        {
            // With no network, error becomes -2 and the method returns before any request;
            // isUpdating is cleared here because the end of the method is never reached.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                error = -2;
                isUpdating = false;
                return;
            }

            try
            {
                error = 0;
                isUpdating = true;
                isUpdated = false;

                ChangeDataURL();

                // Redirects are followed, so the body read is that of the final page.
                HttpClientHandler handler = new()
                {
                    AutomaticDecompression = DecompressionMethods.GZip,
                    AllowAutoRedirect = true
                };

                HttpClient httpClient = new(handler);

                httpClient.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.7");
                httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                httpClient.DefaultRequestHeaders.Add("Referer", "https://teamglobalexp.com/");
                httpClient.DefaultRequestHeaders.Add("Set-Fetch-Dest", "document");
                httpClient.DefaultRequestHeaders.Add("Set-Fetch-Mode", "navigate");
                httpClient.DefaultRequestHeaders.Add("Set-Fetch-Site", "cross-site");
                httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                var response = await httpClient.GetAsync("https://www.myteamge.com/?externalSearchQuery=" + numSeguimiento);

                // An empty or null result ends the update with error -1 and nothing is passed to
                // CheckEstados.
                var result = await GetContent(response, false, "UTF-8", false);

                if (string.IsNullOrEmpty(result))
                {
                    isUpdating = false;
                    error = -1;
                    return;
                }

                // The raw page is kept in errorString so that a later exception can be reported
                // alongside it.
                errorString = result;

                List<ClaseEstado> _estados = new();

                // Address parsing has its own try with an empty catch, so a page without these
                // markers still goes on to the event list; addresses assigned before the failure
                // keep those values.
                try
                {
                    string temporalConsulta = result.Substring(result.IndexOf("sub-section-dtls"));
                    temporalConsulta = temporalConsulta.Substring(temporalConsulta.IndexOf("sub-section clearfix"));
                    temporalConsulta = temporalConsulta.Substring(temporalConsulta.IndexOf("span"));
                    temporalConsulta = temporalConsulta.Substring(temporalConsulta.IndexOf(">") + 1);

                    // The sender address starts as the first span's text after "sub-section
                    // clearfix", then the next two spans are merged in through
                    // AddNewStringToLocation, passing ", " for the second and " " for the third.
                    senderAddress = temporalConsulta.Substring(0, temporalConsulta.IndexOf("</span")).Trim();
                    temporalConsulta = temporalConsulta.Substring(temporalConsulta.IndexOf("<span"));
                    temporalConsulta = temporalConsulta.Substring(temporalConsulta.IndexOf(">") + 1);
                    senderAddress = AddNewStringToLocation(senderAddress, temporalConsulta.Substring(0, temporalConsulta.IndexOf("</span")).Trim(), ", ", "");

                    temporalConsulta = temporalConsulta.Substring(temporalConsulta.IndexOf("<span"));
                    temporalConsulta = temporalConsulta.Substring(temporalConsulta.IndexOf(">") + 1);
                    senderAddress = AddNewStringToLocation(senderAddress, temporalConsulta.Substring(0, temporalConsulta.IndexOf("</span")).Trim(), " ", "");

                    // The receiver address is built the same way, from the three spans after
                    // "receiver-add-float-rt".
                    temporalConsulta = temporalConsulta.Substring(temporalConsulta.IndexOf("receiver-add-float-rt"));
                    temporalConsulta = temporalConsulta.Substring(temporalConsulta.IndexOf("<span"));
                    temporalConsulta = temporalConsulta.Substring(temporalConsulta.IndexOf(">") + 1);

                    receiverAddress = temporalConsulta.Substring(0, temporalConsulta.IndexOf("</span")).Trim();
                    temporalConsulta = temporalConsulta.Substring(temporalConsulta.IndexOf("<span"));
                    temporalConsulta = temporalConsulta.Substring(temporalConsulta.IndexOf(">") + 1);
                    receiverAddress = AddNewStringToLocation(receiverAddress, temporalConsulta.Substring(0, temporalConsulta.IndexOf("</span")).Trim(), ", ", "");

                    temporalConsulta = temporalConsulta.Substring(temporalConsulta.IndexOf("<span"));
                    temporalConsulta = temporalConsulta.Substring(temporalConsulta.IndexOf(">") + 1);
                    receiverAddress = AddNewStringToLocation(receiverAddress, temporalConsulta.Substring(0, temporalConsulta.IndexOf("</span")).Trim(), " ", "");
                }
                catch
                {
                }

                // Unlike the address block, a missing "shipment-milestone-list" makes Substring
                // throw, and the whole update ends with error -1.
                string stringConsulta = result.Substring(result.IndexOf("shipment-milestone-list"));

                // The loop runs while another "ship-jrny-stage" follows the current position; each
                // pass moves the text forward, so the same stage is never found twice.
                int posicionNueva = stringConsulta.IndexOf("ship-jrny-stage");

                while (posicionNueva != -1)
                {
                    stringConsulta = stringConsulta.Substring(posicionNueva);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("acdn-header-wrapper"));

                    // Only the header's opening tag, up to its first ">", is checked; if it
                    // contains "incomplete", the stage is skipped with no event and the search
                    // moves to the next stage.
                    if (stringConsulta.Substring(0, stringConsulta.IndexOf(">")).Contains("incomplete"))
                    {
                        posicionNueva = stringConsulta.IndexOf("ship-jrny-stage");
                        continue;
                    }

                    DateTime fecha = new();

                    string noticia = string.Empty;
                    string lugar = string.Empty;

                    // Each +1 cut steps one character past a match so the next search finds the
                    // following tag: into the table, into its body, past the first cell to the
                    // second, then to the second span after it, whose text is the event
                    // description.
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("eventsTable") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<tbody") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    noticia = stringConsulta.Substring(0, stringConsulta.IndexOf("</span")).Trim();

                    // The third cell's span holds the date, and the fourth cell's own text, up to
                    // "</td", is the place.
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    // Dashes become slashes so that en-GB culture reads the numeric date day
                    // first; the offset is then dropped.
                    fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim().Replace("-", "/"), new CultureInfo("en-GB")).DateTime;

                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td")).Trim();

                    // Each stage contributes only the first row of its events table, because the
                    // next search jumps straight to the following stage.
                    ClaseEstado tempEstado = new(noticia, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                    tempEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                    _estados.Add(tempEstado);

                    // The search for the next stage starts after the place cell just read.
                    posicionNueva = stringConsulta.IndexOf("ship-jrny-stage");
                }

                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                // The exception text is put in front of the stored page, so both survive in
                // errorString.
                errorString = $"ex: {ex}{Environment.NewLine}{errorString}";
                error = -1;
            }

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is decided by IsDelivered with the keyword "successful delivery".
            return IsDelivered(new List<string> { "successful delivery" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Empty estados gives null; otherwise the last stored entry is the current one.
            if (estados.Count <= 0)
            {
                return null;
            }

            return estados.Last();
        }
    }
}
