/*
 * Fetches a tracking number's history page from the carrier with one GET. It walks the HTML rows
 * by string searching and turns each row into a ClaseEstado with date, time, state text and place
 * coordinates. Update drives everything: it sets the URL through ChangeDataURL, downloads with
 * GetContent, parses the rows, then hands the whole list to CheckEstados. The error field carries
 * the outcome: -2 with no network, -1 on an empty page or any exception, and 0 otherwise;
 * isUpdating is cleared on every exit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Packages_Tracker;
using static Android.Provider.MediaStore;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverMRW : ClaseDeliverParser
    {
        /// <summary>
        /// Both constructors end in Initialize, so the URL, name, icon and colours are set the same
        /// way whichever base constructor ran.
        /// </summary>
        public ClaseDeliverMRW() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverMRW(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The URL embeds numSeguimiento, so it must be rebuilt whenever the number may have
            // changed; Update calls ChangeDataURL before each request for this reason.
            urlToNavigate = "https://www.mrw.es/seguimiento/envio-historico.asp?envio=" + numSeguimiento + "&Inter=false";
            nombreProv = "MRW";
            pathImage = "ms-appx:///Assets/Icons/mrw-icon.png";
            providerColorBackground = "#FFFFFFFF";
            providerColorForeground = "#FF003782";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.mrw.es/seguimiento/envio-historico.asp?envio=" + numSeguimiento + "&Inter=false";
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network the method returns at once with error -2 and makes no request,
            // leaving the existing states untouched.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                error = -2;
                this.isUpdating = false;
                return;
            }

            try
            {
                error = 0;
                this.isUpdating = true;
                this.isUpdated = false;
                ChangeDataURL();

                // A new handler and client are built on each call; GZip decompression matches the
                // Accept-Encoding header, so the body arrives already inflated.
                HttpClientHandler handler = new HttpClientHandler();
                handler.AutomaticDecompression = System.Net.DecompressionMethods.GZip;
                HttpClient client = new HttpClient(handler);

                client.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.7");
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Cookies", "idiomaCk=es");
                client.DefaultRequestHeaders.Add("Referer", "https://www.mrw.es/seguimiento/envio-actual.asp");
                client.DefaultRequestHeaders.Add("Set-Fetch-Dest", "document");
                client.DefaultRequestHeaders.Add("Set-Fetch-Mode", "navigate");
                client.DefaultRequestHeaders.Add("Set-Fetch-Site", "same-origin");
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                HttpResponseMessage response = await client.GetAsync("https://www.mrw.es/seguimiento/envio-historico.asp?envio=" + numSeguimiento + "&Inter=false");
                string resultado = await GetContent(response);
                // An empty or missing body counts as a failure (-1) and returns before parsing, so
                // CheckEstados is not called.
                if(string.IsNullOrEmpty(resultado))
                {
                    this.isUpdating = false;
                    error = -1;
                    return;
                }

                // The raw page is kept in errorString so that, if parsing throws, the catch block
                // puts the exception in front of the page that caused it.
                errorString = resultado;

                List<ClaseEstado> _estados = new List<ClaseEstado>();

                // Parsing starts one character past the table marker; if the marker is absent,
                // IndexOf gives -1, the +1 makes it 0, and the whole page is scanned.
                string stringConsulta = resultado.Substring(resultado.IndexOf("grdHistorico") + 1);
                var p = stringConsulta.IndexOf("past");
                // Each "past" marker opens one history row. Its four cells are read in order
                // (date, time, state, place), each by jumping to the next "<td", past its ">", and
                // up to "</td>". A row missing any of these makes Substring throw, which sends the
                // whole update to the catch.
                while (p != -1)
                {
                    stringConsulta = stringConsulta.Substring(p);

                    DateTime date = new DateTime();
                    string hora = "", estado = "", lugar = "";

                    // Fecha
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    // The date cell is parsed with Spanish culture rules; only its date part is
                    // kept once the time is added below.
                    DateTimeOffset fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("es"));
                    date = fecha.DateTime;

                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    // The "(ET)" suffix is stripped, and a row without a time gets "0:00", so the
                    // Parse below always has a time to read.
                    hora = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("(ET)", "").Trim();
                    if (hora.Contains("No se especifica una hora"))
                        hora = "0:00";
                    DateTimeOffset horaDT = DateTimeOffset.Parse(hora, new CultureInfo("es"));
                    // A time of exactly 00:00 becomes 00:01: for "0:00" the hour and minute are
                    // both 0, so the minute is set to 1, while "14:30" passes through as 14:30.
                    // The result replaces the date's time of day.
                    TimeSpan horaFinal = new TimeSpan(horaDT.Hour, horaDT.Hour == 0 && horaDT.Minute == 0 ? 1 : horaDT.Minute, horaDT.Second);
                    date = date.Date + horaFinal;

                    // Estado
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    // State and place text both go through EncodeHTML before being stored.
                    estado = EncodeHTML(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim());

                    // Lugar
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                    stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                    lugar = EncodeHTML(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim());

                    // Coordinates are looked up for every row and awaited one at a time, so a long
                    // history makes one lookup per row in sequence.
                    ClaseEstado nEstado = new ClaseEstado(estado, date, await GetCoordinatesFromLugar(date, lugar));
                    nEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                    _estados.Add(nEstado);

                    // The search continues in the text after the place cell, so each marker is
                    // consumed once and the loop ends when no further "past" occurs.
                    p = stringConsulta.IndexOf("past");
                }

                // CheckEstados receives the list only after every row has parsed; a failure
                // partway leaves the earlier rows unused.
                CheckEstados(_estados, manualUpdate);
            }
            catch (Exception ex)
            {
                // The exception text goes in front of the raw page saved earlier.
                errorString = $"ex: {ex}{Environment.NewLine}{errorString}";
                error = -1;
            }

            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is judged by IsDelivered against this keyword list.
            return IsDelivered(new List<string>() { "entregado" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first entry of estados, or null when estados is null or empty.
            return estados?.FirstOrDefault() ?? null;
        }
    }
}
