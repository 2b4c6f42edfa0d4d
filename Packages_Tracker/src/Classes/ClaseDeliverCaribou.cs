/*
 * Tracks a parcel by scraping an HTML tracking page where events are grouped after "text-lg
 * font-bold" markers and each event starts at a "pb-4" marker. Update downloads the page and walks
 * the markers with two nested loops: the outer one over headings and the inner one over the events
 * before the next heading. Each event's date and text become a ClaseEstado with coordinates looked
 * up from its location, and the collected list goes to CheckEstados. Errors, missing network and
 * isUpdating use the shared base fields as in the other carriers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverCaribou : ClaseDeliverParser
    {
        public ClaseDeliverCaribou() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverCaribou(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        private void Initialize()
        {
            // The browser link ends in "&postcode= " with a trailing space, while Update requests
            // "&postcode=" with no space.
            urlToNavigate = "https://wearecaribou.com/track-a-parcel/?ref=" + numSeguimiento + "&postcode= ";
            nombreProv = "Caribou";
            pathImage = "ms-appx:///Assets/Icons/caribou-icon.png";
            providerColorBackground = "#FF331E42";
            providerColorForeground = "#FFE83966";

        }
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://wearecaribou.com/track-a-parcel/?ref=" + numSeguimiento + "&postcode= ";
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
                    HttpClientHandler httpClientHandler = new HttpClientHandler();
                    httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip;

                    HttpClient httpClient = new HttpClient(httpClientHandler)
                    {
                        // params
                        DefaultRequestHeaders =
                        {
                            {"Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/avif,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9" },
                            {"Accept-Encoding", "gzip" },
                            {"User-Agent", App.agent },
                            {"Host","wearecaribou.com" },
                            {"Connection", "Keep-Alive" },

                        }
                    };
                    // Only the reference is sent; the postcode parameter is left empty.
                    HttpResponseMessage response = await httpClient.GetAsync("https://wearecaribou.com/track-a-parcel/?ref=" + numSeguimiento + "&postcode=");


                    HttpContent content = response.Content;
                    string data = null;
                    using var s = await content.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(s))
                    {
                        data = await reader.ReadToEndAsync();
                    }
                    if (!string.IsNullOrEmpty(data))
                    {
                        // The raw page is kept so that the catch can prepend exception text to it.
                        this.errorString = data;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // Searching starts just after the first <li class="relative">. If that tag
                        // is absent, IndexOf gives -1 and the +1 makes this the whole page.
                        string stringConsulta = data.Substring(data.IndexOf("<li class=\"relative\">") + 1);
                        // tempIndex is the marker position plus one, so a value of 0 means no
                        // marker is left and ends the loop. Cutting at that position moves past
                        // the current marker, so the next search finds the following heading.
                        for (int tempIndex = stringConsulta.IndexOf("text-lg font-bold") + 1; tempIndex != 0; tempIndex = stringConsulta.IndexOf("text-lg font-bold") + 1)
                        {
                            stringConsulta = stringConsulta.Substring(tempIndex);
                            var indx = stringConsulta.IndexOf("pb-4");
                            var indxTwo = stringConsulta.IndexOf("text-lg font-bold");
                            if (indx != -1)
                            {
                                // Events are read only when a pb-4 comes before the next heading
                                // (or no heading follows); otherwise this heading has no events
                                // and the outer loop moves on.
                                if (indxTwo == -1 || indx < indxTwo)
                                {
                                    while (indx != -1)
                                    {
                                        stringConsulta = stringConsulta.Substring(indx);
                                        DateTime date = new DateTime();
                                        string tempMessage = "";
                                        string tempLocation = "";

                                        // The first <div after pb-4 holds the date, parsed with
                                        // German culture. The second <div holds the message, which
                                        // goes through DecodeFromUnicode.
                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div"));
                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                        date = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim(), new CultureInfo("de")).DateTime;

                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                        tempMessage = DecodeFromUnicode(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim());
                                        // A " - " splits the message from the location: "Arrived -
                                        // Hub" gives message "Arrived" and location "Hub".
                                        // Messages containing "label created" are kept whole with
                                        // an empty location.
                                        if (tempMessage.Contains(" - ") && !tempMessage.ToLower().Contains("label created"))
                                        {
                                            tempLocation = tempMessage.Substring(tempMessage.IndexOf(" - ") + 3);
                                            tempMessage = tempMessage.Substring(0, tempMessage.IndexOf(" - "));
                                        }
                                        {
                                            // Any remaining " -" is removed from the description.
                                            string description = tempMessage.Replace(" -", "");
                                            DateTime instantOfEstado = date;
                                            // Each event makes one awaited coordinate lookup from
                                            // its date and location.
                                            ClaseEstado estado = new ClaseEstado(description, instantOfEstado, await GetCoordinatesFromLugar(date, tempLocation));
                                            estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                                            _estados.Add(estado);
                                        }
                                        // The inner loop stops when no pb-4 remains or when the
                                        // next heading comes at or before it; the outer for-loop
                                        // then computes its own tempIndex again.
                                        indx = stringConsulta.IndexOf("pb-4");
                                        tempIndex = stringConsulta.IndexOf("text-lg font-bold");
                                        if (tempIndex != -1 && tempIndex <= indx)
                                            indx = -1;
                                    }
                                }
                            }


                        }
                        CheckEstados(_estados, manualUpdate);

                    }
                }
                catch (Exception e)
                {
                    this.errorString = "ex:" + e.ToString() + Environment.NewLine + this.errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2; ;
            }
            this.isUpdating = false;
        }//Termina Update

        public override bool IsEntregado()
        {
            // Passes the keyword "delivered" to the base IsDelivered check.
            return IsDelivered(new List<string> { "delivered" });
        }

        /// <summary>
        /// Returns the last entry of estados, or null when the list is empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                var estado = estados.Last();
                return estado;
            }
            else
            {
                return null;
            }
        }
    }
}
