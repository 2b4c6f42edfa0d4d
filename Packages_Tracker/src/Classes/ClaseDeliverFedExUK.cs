/*
 * Tracks FedEx UK consignments by downloading the QuickTrack page for the tracking number and
 * scraping each row of its tracking table into ClaseEstado entries. Initialize fills the provider
 * name, icon, colours and browser URL that every entry is stamped with. Update does the work: it
 * resets the error and update flags, fetches and decompresses the page, walks the table row by
 * row, resolves coordinates for each row's place, and hands the finished list to the base
 * CheckEstados. The error field ends at -2 when offline, -1 when any step throws, and 0 otherwise.
 */
using System.Globalization;
using System.Net;
using System.Runtime.Serialization;
using Android.Gms.Maps.Model;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverFedExUK : ClaseDeliverParser
    {
        /// <summary>
        /// The parameterless base call passes six false flags. Both constructors end in Initialize,
        /// so the provider fields are set however the object is built.
        /// </summary>
        public ClaseDeliverFedExUK() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverFedExUK(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// The URL built here uses whatever numSeguimiento holds at that moment. Update rebuilds it
        /// through ChangeDataURL before each request.
        /// </summary>
        private void Initialize()
        {
            this.urlToNavigate = "https://www.fedexuk.net/accounts/QuickTrack.aspx?consignment=" + numSeguimiento;
            this.nombreProv = "FedEx UK";
            this.pathImage = "ms-appx:///Assets/Icons/fedex-icon.png";
            this.providerColorBackground = "#FF4E0588";
            this.providerColorForeground = "#FFFF6500";
        }

        /// <summary>
        /// Rebuilds the browser URL from the current numSeguimiento, so a changed tracking number
        /// is picked up.
        /// </summary>
        public override void ChangeDataURL()
        {
            this.urlToNavigate = "https://www.fedexuk.net/accounts/QuickTrack.aspx?consignment=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            // Offline exits before the try block, so no request is sent and isUpdated and the
            // stored states are left as they were.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
                this.isUpdating = false;
                return;
            }

            try
            {
                // These flags are reset before the request. The catch sets error to -1, and the
                // last line clears isUpdating on both the success path and the failure path.
                this.error = 0;
                this.isUpdating = true;
                this.isUpdated = false;

                this.ChangeDataURL();

                // Automatic GZip decompression matches the Accept-Encoding header below, so
                // ReadToEndAsync receives plain HTML.
                HttpClientHandler handler = new HttpClientHandler()
                {
                    AutomaticDecompression = DecompressionMethods.GZip,
                };

                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Host", "www.fedexuk.net");
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                HttpResponseMessage response = await client.GetAsync("https://www.fedexuk.net/accounts/QuickTrack.aspx?consignment=" + numSeguimiento);

                string result = null;

                HttpContent content = response.Content;

                Stream stream = await content.ReadAsStreamAsync();

                using (StreamReader streamReader = new StreamReader(stream))
                    result = await streamReader.ReadToEndAsync();

                // An empty body skips parsing and CheckEstados entirely, leaving error at 0 and
                // the previous states untouched.
                if (!string.IsNullOrEmpty(result))
                {
                    // The raw page is kept here. If parsing throws, the catch puts the exception
                    // text in front of it.
                    this.errorString = result;
                    List<ClaseEstado> _estados = new List<ClaseEstado>();

                    // If the marker is missing, IndexOf gives -1, and -1 + 1 = 0, so the whole
                    // page is searched instead.
                    string stringConsulta = result.Substring(result.IndexOf("TrackingDetailsTable") + 1);

                    // Starting from the first '</tr>' skips the table's first row, so the first
                    // cells read belong to the row after it.
                    int indexEstado = stringConsulta.IndexOf("</tr>");
                    DateTime tempDate = new DateTime();

                    // Each pass reads cells in a fixed order: date, time, description, location. A
                    // row missing a cell makes IndexOf return -1 and Substring throw, which ends
                    // in the catch with no states saved.
                    while (indexEstado != -1)
                    {
                        stringConsulta = stringConsulta.Substring(indexEstado);
                        tempDate = new DateTime();
                        string observacion = "";
                        string ubicacion = "";

                        //fecha
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        // Cutting to '<td' and then past the next '>' skips the opening tag and
                        // any attributes, so the text up to '</td>' is only the cell's content.
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        // The date is parsed with en-GB, so it is read day-first. Only its Date
                        // part is kept when the time is added below.
                        tempDate = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), CultureInfo.GetCultureInfo("en-GB")).DateTime;

                        //hora
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        var tempTime = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), CultureInfo.GetCultureInfo("en-GB"));

                        // For example, '14:35:20' gives 14:35:20, while '00:00' becomes 00:01:00,
                        // so an event at exactly midnight is stored one minute later.
                        TimeSpan hour = new TimeSpan(tempTime.Hour, tempTime.Hour == 0 && tempTime.Minute == 0 ? 1 : tempTime.Minute, tempTime.Second);

                        tempDate = tempDate.Date + hour;

                        //obs
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                        //ubicacion
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        // Only '&nbsp;' is replaced. Any other HTML entity stays in the place text
                        // as written.
                        ubicacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", " ");

                        string ts0 = observacion;
                        DateTime ts1 = tempDate;
                        // Coordinates are awaited one row at a time before the next row is parsed,
                        // so the rows are geocoded one after another.
                        ClaseEstado claseEstado = new ClaseEstado(ts0, ts1, await GetCoordinatesFromLugar(tempDate, ubicacion));
                        claseEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(claseEstado);

                        // The search starts after the location cell. When no further '<tr' exists,
                        // indexEstado is -1 and the loop stops.
                        indexEstado = stringConsulta.IndexOf("<tr");
                    }
                    // The base CheckEstados receives the full list together with manualUpdate.
                    CheckEstados(_estados, manualUpdate);
                }
            }
            catch (Exception ex)
            {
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
