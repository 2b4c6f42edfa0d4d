/*
 * Tracks a Jersey Post shipment through the site's JSON tracking endpoint. Update sends two GETs,
 * to the home page and to the track page, then a POST of the tracking number with Referer and
 * Origin set to the track page. The JSON reply is mapped onto PackageJerseyPost, and each event of
 * the first data entry becomes a state with a merged date and time and a coordinate lookup. The
 * list goes to CheckEstados, and the shared error fields report the result.
 */
using AndroidX.Fragment.App;
using Microsoft.Identity.Client;
using Newtonsoft.Json;
using Packages_Tracker;
using System.Net;
using System.Runtime.Serialization;
using System.Text;

namespace Classes;

[DataContract]
public class ClaseDeliverJerseyPost : ClaseDeliverParser
{
    public ClaseDeliverJerseyPost()
        : base(false, false, false, false, false, false)
    {
        Initialize();
    }
    public ClaseDeliverJerseyPost(
        string nombre,
        string numSeguimiento)
        : base(nombre, numSeguimiento)
    {
        Initialize();
    }

    private void Initialize()
    {
        // The URL is built from numSeguimiento when Initialize runs; Update calls ChangeDataURL
        // first to rebuild it.
        this.urlToNavigate = "https://www.jerseypost.com/tools/track-trace/?tq=" + this.numSeguimiento;
        this.nombreProv = "Jersey Post";
        this.pathImage = "ms-appx:///Assets/Icons/jerseypost-icon.png";
        this.providerColorBackground = "#FFE72B37";
        this.providerColorForeground = "#FFFFFFFF";
    }

    public override void ChangeDataURL()
    {
        this.urlToNavigate = "https://www.jerseypost.com/tools/track-trace/?tq=" + this.numSeguimiento;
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

                // Headers added to DefaultRequestHeaders persist, so every later request from this
                // client carries them.
                HttpClientHandler handler = new HttpClientHandler();
                handler.AutomaticDecompression = DecompressionMethods.GZip;
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Host", "www.jerseypost.com");
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                // The bodies of the two GETs are never read; the handler keeps any cookies they
                // set for the POST.
                var mainResponse = await client.GetAsync("https://www.jerseypost.com/");

                client.DefaultRequestHeaders.Add("Referer", "https://www.jerseypost.com/");
                var responseDetailsJPP = await client.GetAsync("https://www.jerseypost.com/tools/track-trace/?tq=" +
                    this.numSeguimiento);

                // The JSON body is {"query":"<tracking number>"}, built by plain concatenation.
                string requestBody = "{\"query\":\"" + numSeguimiento + "\"}";

                StringContent content = new StringContent(requestBody, Encoding.UTF8, "application/json");
                client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain");
                // Referer holds a single value, so the earlier one is removed before the
                // track-page Referer is added.
                client.DefaultRequestHeaders.Remove("Referer");
                client.DefaultRequestHeaders.Add("Referer", "https://www.jerseypost.com/tools/track-trace/?tq=" + numSeguimiento);
                client.DefaultRequestHeaders.Add("Origin", "https://www.jerseypost.com");
                var response = await client.PostAsync("https://www.jerseypost.com/Umbraco/Surface/Tools/Track/", content);

                string responseString = null;
                var stream = await response.Content.ReadAsStreamAsync();
                using (var reader = new StreamReader(stream))
                {
                    responseString = await reader.ReadToEndAsync();
                }

                if (!string.IsNullOrEmpty(responseString))
                {
                    this.errorString = responseString;
                    List<ClaseEstado> _estados = new List<ClaseEstado>();
                    // A reply with no data array leaves data null, and the Count check then
                    // throws; the catch records error -1.
                    PackageJerseyPost package = JsonConvert.DeserializeObject<PackageJerseyPost>(responseString);

                    if (package.data.Count > 0)
                    {
                        // Only the events of the first data entry are used.
                        foreach (var ev in package.data[0].events)
                        {
                            DateTime fecha = DateTimeOffset.Parse(ev.eventDate, new System.Globalization.CultureInfo("en")).DateTime;
                            var hour = DateTimeOffset.Parse(ev.eventTime, new System.Globalization.CultureInfo("en"));
                            // Date and time come as separate strings and are joined; a time of
                            // exactly 00:00 becomes 00:01, so "14:30" gives 14:30:00 and "00:00"
                            // gives 00:01:00.
                            var timeSpan = new TimeSpan(hour.Hour, (hour.Hour == 0 && hour.Minute == 0) ? 1 : hour.Minute, hour.Second);
                            fecha = fecha.Date + timeSpan;
                            var claseEstado = new ClaseEstado(ev.eventDesc, fecha, await GetCoordinatesFromLugar(fecha, ev.eventLocation));
                            _estados.Add(claseEstado);
                            claseEstado.AddCaracteristics(nombreProv, pathImage,
                                providerColorBackground, providerColorForeground, numSeguimiento);
                        }
                    }

                    // The list is handed to CheckEstados even when it is empty.
                    CheckEstados(_estados, manualUpdate);
                }
            }
            catch (System.Exception ex)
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
        return IsDelivered(new List<string> { "delivered" });
    }

    public override ClaseEstado GetClaseEstadoActual()
    {
        if (estados.Count <= 0)
            return null;

        // The first event of the list is used as the current state.
        return this.estados.First();
    }
}

/// <summary>
/// Types for the POST reply: data, each with a list of events carrying date, time, location and
/// description strings.
/// </summary>
public class PackageJerseyPost
{
    public List<JerseyPostData> data { get; set; }
}

public class JerseyPostData
{
    public List<JerseyPostEvents> events { get; set; }
}

public class JerseyPostEvents
{
    public string eventDate { get; set; }
    public string eventTime { get; set; }
    public string eventLocation { get; set; }
    public string eventDesc { get; set; }
}
