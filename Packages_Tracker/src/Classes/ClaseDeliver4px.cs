/*
 * Tracks a 4px shipment by downloading its public tracking page and scraping the event list out of
 * the HTML with plain string searches. Initialize and ChangeDataURL build the query URL and
 * provider styling from numSeguimiento. Update fetches the page, walks each "<li" entry to read a
 * date, a time and an operation text, and turns every entry into a ClaseEstado with coordinates
 * from GetCoordinatesFromLugar. The finished list goes to CheckEstados, while error and isUpdating
 * report the outcome.
 */
namespace Classes;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Packages_Tracker;


[DataContract]
public class ClaseDeliver4px : ClaseDeliverParser
{

    public ClaseDeliver4px() : base(false, false, false, false, false, false) { Initialize(); }

    public ClaseDeliver4px(string nombre, string numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

    void Initialize()
    {
        // The URL depends on numSeguimiento, so Initialize must run after the base constructor has
        // stored the tracking number.
        urlToNavigate = "https://track.4px.com/query/" + numSeguimiento + "?";
        nombreProv = "4px";
        pathImage = "ms-appx:///Assets/Icons/4px-icon.png";
        providerColorBackground = "#FF005ADC";
        providerColorForeground = "#FFFF6400";
    }

    public override void ChangeDataURL()
    {
        hasCaptcha = false;
        urlToNavigate = "https://track.4px.com/query/" + numSeguimiento + "?";
    }

    public override async Task Update(bool manualUpdate = false)
    {
        if (NetworkStatusMonitor.GetIsNetworkAvailable())
        {
            try
            {
                // Reset to 0 here; it becomes -1 when an exception is caught and -2 when no
                // network is available.
                error = 0;
                isUpdating = true;
                isUpdated = false;

                ChangeDataURL();

                var updateURL = "https://track.4px.com/query/" + numSeguimiento + "?";

                using var handler = new HttpClientHandler
                {
                    AutomaticDecompression = DecompressionMethods.GZip
                };

                using var client = new HttpClient(handler)
                {
                    DefaultRequestHeaders =
                    {
                        { "Accept-Encoding", "gzip" },
                        { "User-Agent", App.agent },
                        { "Host", "track.4px.com" },
                        { "Connection", "Keep-Alive" }
                    }
                };

                var response = await client.GetAsync(updateURL);
                var documentText = await GetContent(response);

                if (!string.IsNullOrEmpty(documentText))
                {
                    // On success errorString holds the raw page, so if parsing throws, the catch
                    // block keeps that page below the exception text.
                    errorString = documentText;

                    var _estados = new List<ClaseEstado>();
                    // If "track-detail" is missing, IndexOf gives -1 and the +1 makes this 0, so
                    // the whole page is searched.
                    var stringConsulta = documentText.Substring(documentText.IndexOf("track-detail") + 1);

                    int index = stringConsulta.IndexOf("<li");

                    while (index != -1)
                    {
                        stringConsulta = stringConsulta.Substring(index);

                        DateTime fecha = new();
                        string lugar = "";
                        string operacion = "";
                        string strTime = "";



                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        // The first span of an entry holds the date part; an empty span leaves
                        // fecha at DateTime's default value.
                        strTime = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                        if (!string.IsNullOrEmpty(strTime))
                        {
                            fecha = DateTimeOffset.Parse(strTime, new System.Globalization.CultureInfo("zh")).DateTime;
                        }

                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        var time = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim(), new System.Globalization.CultureInfo("zh"));
                        // A time of exactly midnight gets its minute set to 1; for example,
                        // "00:00:30" becomes 00:01:30, while "00:05:00" stays unchanged.
                        var customTime = new TimeSpan(time.Hour, time.Hour == 0 && time.Minute == 0 ? 1 : time.Minute, time.Second);

                        // Only the calendar date is taken from the first span; the time of day
                        // always comes from the second span.
                        fecha = fecha.Date + customTime;


                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        // The third span's text is the event description.
                        operacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();

                        // Text before the first "/" is taken as the place. For example, "A / B"
                        // gives lugar "A" and operacion "B"; without a slash, lugar stays empty.
                        if (operacion.Contains("/"))
                        {
                            lugar = operacion.Substring(0, operacion.IndexOf("/")).Trim();
                            operacion = operacion.Substring(operacion.IndexOf("/") + 1).Trim();
                        }

                        var estado = operacion;
                        var date = fecha;

                        var location2 = await GetCoordinatesFromLugar(fecha, lugar);

                        var estado2 = new ClaseEstado(estado, date, location2);

                        _estados.Add(estado2);

                        estado2.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                        // The search continues from after the description, so each entry is read
                        // once and the loop ends when no further "<li" remains.
                        index = stringConsulta.IndexOf("<li");
                    }

                    CheckEstados(_estados, manualUpdate);
                }
            }
            catch (Exception ex)
            {
                errorString = "ex: " + ex.ToString() + Environment.NewLine + errorString;
                error = -1;
            }
        }
        else
        {
            error = -2;
        }

        // This runs on every path, because the catch block absorbs exceptions.
        isUpdating = false;
    }

    public override bool IsEntregado()
    {
        // Delivery is decided by the base IsDelivered check against the single keyword
        // "delivered".
        var result = IsDelivered(new List<string> { "delivered" });

        return result;
    }

    public override ClaseEstado GetClaseEstadoActual()
    {
        // No estaba actualizado
        if (estados.Count <= 0)
            return null;

        // An empty list returns null; otherwise the first element is returned, in whatever order
        // estados holds.
        return estados.First();
    }
}
