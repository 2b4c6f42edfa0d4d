/*
 * Tracks First Flight consignments by downloading the carrier's tracking page for the number and
 * scraping each row of its table into ClaseEstado entries. Initialize sets the provider name,
 * icon, colours and browser URL. Update resets the flags, fetches the page over plain HTTP with
 * GZip decompression, and walks the rows reading location, date, time and description. For each
 * row it resolves coordinates for the place, then passes the list to the base CheckEstados. The
 * error field ends at -2 when offline, -1 when any step throws, and 0 otherwise.
 */
using System.Globalization;
using System.Net;
using System.Runtime.Serialization;
using Android.Gms.Maps.Model;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverFirstFlight : ClaseDeliverParser
    {
        /// <summary>
        /// The parameterless base call passes six false flags. Initialize still runs, so the
        /// provider fields are set whichever constructor is used.
        /// </summary>
        public ClaseDeliverFirstFlight() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverFirstFlight(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// The URL uses numSeguimiento as it stands now. ChangeDataURL rebuilds it at the start of
        /// each Update.
        /// </summary>
        private void Initialize()
        {
            this.urlToNavigate = "http://www.firstflight.net/trackingrequest.php?consRadio=C&trackingtextbox=" + numSeguimiento;
            this.nombreProv = "First Flight";
            this.pathImage = "ms-appx:///Assets/Icons/firstflight-icon.png";
            this.providerColorBackground = "#FFD9782D";
            this.providerColorForeground = "#FF1E0968";
        }

        /// <summary>
        /// Rebuilds the browser URL from the current tracking number.
        /// </summary>
        public override void ChangeDataURL()
        {
            this.urlToNavigate = "http://www.firstflight.net/trackingrequest.php?consRadio=C&trackingtextbox=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Offline exits before the try block, so no request is sent and the stored states stay
            // as they were.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
                this.isUpdating = false;
                return;
            }

            try
            {
                // The flags are reset before the request. The catch sets error to -1, and the
                // final line clears isUpdating on both the success and failure paths.
                this.error = 0;
                this.isUpdating = true;
                this.isUpdated = false;

                this.ChangeDataURL();

                // GZip decompression pairs with the Accept-Encoding header, so the reader gets
                // plain HTML.
                HttpClientHandler handler = new HttpClientHandler()
                {
                    AutomaticDecompression = DecompressionMethods.GZip,
                };

                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Host", "www.firstflight.net");
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                HttpResponseMessage response = await client.GetAsync("http://www.firstflight.net/trackingrequest.php?consRadio=C&trackingtextbox=" + numSeguimiento);

                string result = null;

                HttpContent content = response.Content;

                Stream stream = await content.ReadAsStreamAsync();

                using (StreamReader streamReader = new StreamReader(stream))
                    result = await streamReader.ReadToEndAsync();

                // An empty body skips parsing and CheckEstados, leaving error at 0.
                if (!string.IsNullOrEmpty(result))
                {
                    // The raw page is kept so that the catch can add the exception text in front
                    // of it.
                    this.errorString = result;
                    List<ClaseEstado> _estados = new List<ClaseEstado>();

                    // If "tablesorter" is missing, IndexOf gives -1, and -1 + 1 = 0, so the whole
                    // page is searched.
                    string stringConsulta = result.Substring(result.IndexOf("tablesorter") + 1);

                    // The first pass starts at the table body. Later passes start at the next
                    // '<tr' found after the description cell.
                    int indexEstado = stringConsulta.IndexOf("<tbody");
                    DateTime tempDate = new DateTime();

                    // Cells are read in a fixed order: location, date, time, description. A row
                    // missing any cell makes Substring throw, and the catch then saves no states.
                    while (indexEstado != -1)
                    {
                        stringConsulta = stringConsulta.Substring(indexEstado);
                        tempDate = new DateTime();
                        string observacion = "";
                        string location = "";

                        //ubicación
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        // The + 1 moves past the '<' so the next '>' found is the one closing this
                        // cell's opening tag.
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        // Only '&nbsp;' is replaced, and the place text is otherwise kept as
                        // written.
                        location = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");

                        //fecha
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        // This moves past the date cell's opening tag, attributes included.
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        // Dates are parsed as day-first (UK) dates, so the same page parses
                        // the same way whatever the phone's locale.
                        tempDate = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), CultureInfo.GetCultureInfo("en-GB")).DateTime;

                        //hora
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        // The time cell is parsed on its own. Only its hours, minutes and seconds
                        // are used below.
                        var tempTime = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), CultureInfo.GetCultureInfo("en-GB"));

                        // For example, '09:15' gives 09:15:00, while '00:00' becomes 00:01:00, so
                        // a midnight event is stored one minute later.
                        TimeSpan hour = new TimeSpan(tempTime.Hour, tempTime.Hour == 0 && tempTime.Minute == 0 ? 1 : tempTime.Minute, tempTime.Second);

                        // The parsed date's own time of day is thrown away, and the time taken
                        // from the time cell is added instead.
                        tempDate = tempDate.Date + hour;

                        //obs
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        // The description is trimmed, but entities in it are left as they are.
                        observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                        string ts0 = observacion;
                        DateTime ts1 = tempDate;
                        // Each row waits for its coordinates before the next row is parsed.
                        ClaseEstado claseEstado = new ClaseEstado(ts0, ts1, await GetCoordinatesFromLugar(tempDate, location));
                        claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(claseEstado);

                        // When no further '<tr' follows, indexEstado is -1 and the loop ends.
                        indexEstado = stringConsulta.IndexOf("<tr");
                    }
                    // The base CheckEstados receives the collected rows together with
                    // manualUpdate.
                    CheckEstados(_estados, manualUpdate);
                }
            }
            catch (Exception ex)
            {
                // The exception text is put in front of the raw page already stored in
                // errorString.
                this.errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                this.error = -1;
            }

            this.isUpdating = false;
        }

        /// <summary>
        /// Delivery is decided by the base IsDelivered, which gets the single keyword "delivered"
        /// and null.
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "delivered" }, null);
        }

        /// <summary>
        /// Returns the first entry in estados, or null when the list is empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (this.estados.Count > 0)
                return this.estados.First();
            else
                return null;
        }
    }
}
