/*
 * Tracks a Japan Post shipment by downloading its tracking page and reading rows from the HTML
 * table that follows the last "Shipping track record" heading. Update sends a gzip-enabled GET
 * with the app's User-Agent, then walks the table row by row, taking date, status, note, place and
 * zone from five cells in turn. Place and zone together give the text for the coordinate lookup,
 * and the finished list goes to CheckEstados. The current state is the last parsed row, and the
 * shared error fields report the result.
 */
using Packages_Tracker;
using System.Net;
using System.Runtime.Serialization;
using System.Text;

namespace Classes;

[DataContract]
public class ClaseDeliverJapanPost : ClaseDeliverParser
{
    public ClaseDeliverJapanPost()
        : base(false, false, false, false, false, false)
    {
        Initialize();
    }
    public ClaseDeliverJapanPost(
        string nombre,
        string numSeguimiento)
        : base(nombre, numSeguimiento)
    {
        Initialize();
    }

    private void Initialize()
    {
        string culture = App.currentCulture.Substring(0, 2);
        // The locale is "jp" only for a UI culture prefix of "ja"; every other culture gets the
        // English page.
        this.urlToNavigate = "https://trackings.post.japanpost.jp/services/srv/search/direct?reqCodeNo1=" + this.numSeguimiento +
            "&searchKind=S002&locale=" +
            (culture == "ja" ? "jp" : "en");
        this.nombreProv = "Japan Post";
        this.pathImage = "ms-appx:///Assets/Icons/japanpost-icon.png";
        this.providerColorBackground = "#FFC40F39";
        this.providerColorForeground = "#FFFFFFFF";
    }

    public override void ChangeDataURL()
    {
        string culture = App.currentCulture.Substring(0, 2);
        // Rebuilds the tracking URL with the current UI culture, so a culture change since
        // construction is reflected on the next Update.
        this.urlToNavigate = "https://trackings.post.japanpost.jp/services/srv/search/direct?reqCodeNo1=" + this.numSeguimiento +
            "&searchKind=S002&locale=" +
            (culture == "ja" ? "jp" : "en");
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

                // The handler decompresses gzip bodies, matching the Accept-Encoding header added
                // below.
                HttpClientHandler handler = new HttpClientHandler();
                handler.AutomaticDecompression = DecompressionMethods.GZip;
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                // The fetched URL puts locale first and carries no searchKind, unlike
                // urlToNavigate; the locale rule is the same, "jp" for "ja" and "en" otherwise.
                var mainResponse = await client.GetAsync("https://trackings.post.japanpost.jp/services/srv/search/direct?locale=" +
                    (App.currentCulture.Substring(0, 2) == "ja" ? "jp" : "en") + "&reqCodeNo1=" +
                    this.numSeguimiento);

                string responseString = null;
                var stream = await mainResponse.Content.ReadAsStreamAsync();
                using (var reader = new StreamReader(stream))
                {
                    responseString = await reader.ReadToEndAsync();
                }

                if (!string.IsNullOrEmpty(responseString))
                {
                    this.errorString = responseString;
                    List<ClaseEstado> _estados = new List<ClaseEstado>();
                    // LastIndexOf picks the last occurrence of the heading; if it is missing, -1 +
                    // 1 gives 0 and the whole page is scanned.
                    var stringConsulta = responseString.Substring(responseString.LastIndexOf("Shipping track record") + 1);
                    // Starting at the first "</tr>" skips the heading row, so the first "<td"
                    // found belongs to a data row.
                    int index = stringConsulta.IndexOf("</tr>");

                    while (index != -1)
                    {
                        stringConsulta = stringConsulta.Substring(index);

                        DateTime fecha = new DateTime();
                        string estado = "";
                        string lugar = "";
                        string zona = "";
                        string observacion = "";

                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        // The first cell is the date, parsed with the "ja" culture; a cell that
                        // does not parse throws and ends the update with error -1.
                        fecha = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new System.Globalization.CultureInfo("ja")).DateTime;
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        // Non-breaking space entities are removed from the place and zone cells,
                        // so an empty cell gives an empty string.
                        lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", "");
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        zona = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim().Replace("&nbsp;", "");

                        // Place "A" and zone "B" give "A, B"; an empty place gives just "B".
                        var claseEstado = new ClaseEstado(estado, fecha, await GetCoordinatesFromLugar(fecha,
                            (!string.IsNullOrEmpty(lugar) ? lugar + ", " : "") + zona));
                        // The note cell is kept in observacion rather than joined into the place
                        // text.
                        claseEstado.observacion = observacion;
                        claseEstado.AddCaracteristics(nombreProv, pathImage,
                            providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(claseEstado);

                        // Stepping past "<tr" twice finds the row after the current one.
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<tr") + 1);
                        index = stringConsulta.IndexOf("<tr");
                        int tableFinsihTagIndex = stringConsulta.IndexOf("</table>");
                        // A next "<tr" past "</table>" belongs to another table, so the loop
                        // stops; a missing "</table>" gives -1, which also stops it.
                        if (index > tableFinsihTagIndex)
                        {
                            index = -1;
                        }
                    }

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
        // Delivery is judged by IsDelivered against a Japanese phrase and two English ones.
        return IsDelivered(new List<string> { "配信された", "final delivery", "delivered" });
    }

    public override ClaseEstado GetClaseEstadoActual()
    {
        if (estados.Count <= 0)
            return null;

        // The last parsed row is used as the current state.
        return this.estados.Last();
    }

    /// <summary>
    /// Delegates to the base GetLocations with false.
    /// </summary>
    public List<ClaseLocation> GetLocations()
    {
        return base.GetLocations(false);
    }
}
