/*
 * Fetches tracking events for a parcel by posting the number as a form field to a tracking script
 * and scraping the HTML table that comes back. After skipping to a fixed marker, Update walks each
 * "<tr" row. It takes the first cell as the status, the second as the office and the third as the
 * date. It decodes entity-encoded text, geocodes the office and collects ClaseEstado entries for
 * CheckEstados. Delivery is decided by a keyword check, and the last stored state counts as
 * current.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

using Newtonsoft.Json;

using System.Net.Http;
using System.Net;
using System;
using Packages_Tracker;
using System.IO;
using System.Globalization;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverPostesrpske : ClaseDeliverParser
    {
        public ClaseDeliverPostesrpske() : base()
        {
            // Both constructors run Initialize so serialized and new instances share the same
            // provider settings.
            Initialize();
        }
        public ClaseDeliverPostesrpske(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The browse URL is a fixed page that does not include the tracking number, and
            // ChangeDataURL sets the same value.
            urlToNavigate = "https://www.postesrpske.com/pracenje-posiljaka/";
            nombreProv = "Poste Srpske (ПОШТЕ СРПСКЕ)";
            pathImage = "ms-appx:///Assets/Icons/postesrpske-icon.png";
            providerColorBackground = "#FFDA2127";
            providerColorForeground = "#FFFFCA08";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.postesrpske.com/pracenje-posiljaka/";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Outcome codes: 0 for a run with no exception, -1 for a caught exception and
                    // -2 for no network.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    HttpClientHandler myHttpClientHandler = new HttpClientHandler
                    {
                        AutomaticDecompression = DecompressionMethods.GZip,
                    };

                    HttpClient myClient = new HttpClient(myHttpClientHandler);
                    myClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    myClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    myClient.DefaultRequestHeaders.Add("Host", "www.postesrpske.com");
                    myClient.DefaultRequestHeaders.Add("Origin", "https://www.postesrpske.com");
                    myClient.DefaultRequestHeaders.Add("Referer", "https://www.postesrpske.com/track/tracktracec.html");
                    myClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    //Create the request message and add the content.
                    var content = new StringContent("prbr=" + numSeguimiento, Encoding.UTF8, "application/x-www-form-urlencoded");

                    //Make the call
                    var response = await myClient.PostAsync("https://www.postesrpske.com/track/tracktracec.php", content);

                    HttpContent everything = response.Content;
                    string responseString = null;

                    using (Stream receiveStream = await everything.ReadAsStreamAsync())
                    {
                        using (StreamReader readStream = new StreamReader(receiveStream))
                        {
                            responseString = await readStream.ReadToEndAsync();
                        }
                    }

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Parsing starts just after the first occurrence of a fixed entity-encoded
                        // marker, so only rows after it are read.
                        string stringConsulta = errorString.Substring(errorString.IndexOf("&#1074;&#1088;&#1080;&#1112;&#1077;&#1084;&#1077;") + 1);
                        int pos2 = stringConsulta.IndexOf("<tr");

                        while (pos2 != -1)
                        {
                            // Each pass moves to the current "<tr", then steps through its cells
                            // in order, cutting the string forward after each one.
                            stringConsulta = stringConsulta.Substring(pos2);
                            DateTime FinalDT = new DateTime();

                            string status = "";
                            string office = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Cells contain decimal HTML entities and &nbsp;, which are turned
                            // into plain text.
                            status = DecodeFromUnicodeDecimal(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " "));

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The second cell is decoded the same way as the status and used as
                            // the place to geocode.
                            office = DecodeFromUnicodeDecimal(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " "));

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The third cell is parsed with French culture rules, which read
                            // day-first dates such as "03/04/2024" as 3 April.
                            FinalDT = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("fr")).DateTime;

                            // Each row is geocoded in turn, awaited before the next row is read.
                            ClaseLocation ubicacion = await GetCoordinatesFromLugar(FinalDT, office);
                            ClaseEstado ClaseAux = new ClaseEstado(status, FinalDT, ubicacion);
                            ClaseAux.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(ClaseAux);

                            pos2 = stringConsulta.IndexOf("<tr");
                            // Stops the loop when the next "<tr" lies after the table's closing
                            // tag. It also stops when no "</table" remains, because that search
                            // returns -1, which is less than any row position.
                            if (stringConsulta.IndexOf("</table") < pos2) pos2 = -1;

                        }
                        // Receives an empty list when no rows were parsed.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text is put before the raw HTML already stored in errorString.
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            // Cleared on every path, after both the network check and the try/catch.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is checked by the shared IsDelivered helper against a single Cyrillic
            // keyword.
            return IsDelivered(new List<string> { "доставлен" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The last stored state is taken as current.
            return estados.Count > 0 ? estados.Last() : null;
        }

        public List<ClaseLocation> GetLocations()
        {
            // Passes false to the base overload and returns its list unchanged.
            return base.GetLocations(false);
        }

    }
}
