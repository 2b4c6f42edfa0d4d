/*
 * Scrapes the carrier's UK HTML tracking page and turns every row of each parcel status table into
 * a ClaseEstado with status text and time but no location. Update fetches the page by reference
 * number and walks the markup with IndexOf and Substring, using a shrinking remainder string as
 * cursor. An outer loop runs over status blocks and an inner loop over their rows; the list then
 * goes to CheckEstados. A lost network sets error -2. Any exception, such as a missing marker or
 * an unparseable date, sets error -1 and puts the exception text before the raw page in
 * errorString.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.InAppBilling;
using Packages_Tracker;
using Application = Android.App.Application;

namespace Classes
{
    [System.Runtime.Serialization.DataContract]
    public class ClaseDeliverAsendiaUK : ClaseDeliverParser
    {
        //Constructor de las class
        public ClaseDeliverAsendiaUK() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverAsendiaUK(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        private void Initialize()
        {
            // The browser URL adds "&submit=#", while Update requests the page with only the ref
            // parameter.
            urlToNavigate = "https://uktracking.asendia.com/tracking.php?ref=" + numSeguimiento + "&submit=#";
            nombreProv = "Asendia UK";
            pathImage = "ms-appx:///Assets/Icons/asendia-icon.png";
            providerColorBackground = "#FFFBF239";
            providerColorForeground = "#FF000000";
        }
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://uktracking.asendia.com/tracking.php?ref=" + numSeguimiento + "&submit=#";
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
                    var clientHandler = new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip };
                    var client = new HttpClient(clientHandler);
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    var content = (await client.GetAsync("https://uktracking.asendia.com/tracking.php?ref=" + numSeguimiento)).Content;
                    string responseString = null;
                    using (var reader = new System.IO.StreamReader(await content.ReadAsStreamAsync()))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }

                    // An empty page skips parsing and CheckEstados, leaving error at 0.
                    if (!string.IsNullOrEmpty(responseString))
                    {
                        errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        string stringConsulta = responseString;
                        // Each pass handles one "parcel-status-message" block. Cutting from
                        // IndexOf + 1 drops the marker's first character, so the same occurrence
                        // is not found again and the loop moves on.
                        while (stringConsulta.Contains("parcel-status-message"))
                        {
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("parcel-status-message") + 1);
                            // Skips to the header text "Description"; the first "</tr>" after it
                            // ends the header row, so data rows start after it.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("Description") + 1);
                            int indexOfTr = stringConsulta.IndexOf("</tr>");
                            while (indexOfTr != -1)
                            {
                                stringConsulta = stringConsulta.Substring(indexOfTr);

                                DateTime tUpdateEstado = new DateTime();

                                // Each row holds three span values read in order: a first field,
                                // the status text and the date. Each read skips to "<span", past
                                // the tag's ">", and up to "</span>".
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                string auxBranchCode = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                string auxEstado = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                // The date is parsed with US English culture. An unparseable value
                                // throws, and the whole update ends as error -1 with no states
                                // passed to CheckEstados.
                                tUpdateEstado = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim(), new CultureInfo("en-us")).DateTime;

                                // Built without coordinates, unlike the three-argument form used
                                // when a place is known.
                                ClaseEstado estado = new ClaseEstado(auxEstado, tUpdateEstado);
                                estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(estado);

                                // Stops at the end of this block's table. If "</table" comes
                                // before the next "<tr", or no "<tr" remains, the inner loop exits
                                // and the outer loop looks for another block.
                                indexOfTr = stringConsulta.IndexOf("<tr");
                                if (stringConsulta.IndexOf("</table") < indexOfTr)
                                {
                                    indexOfTr = -1;
                                }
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
            // Delivery is tested through IsDelivered with "delivered" as the keyword.
            return IsDelivered(new List<string> { "delivered" });
        }
        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first stored state, or null when the list is empty.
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
