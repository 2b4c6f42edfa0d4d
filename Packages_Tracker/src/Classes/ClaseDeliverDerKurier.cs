/*
 * Tracks a Der Kurier parcel by downloading its German status page and reading the rows of the
 * status table with string searches. Each row gives a date and an hour, combined into one
 * timestamp, plus an observation stored on the state and a description. States are made with the
 * two-argument ClaseEstado constructor, so no location lookup happens. IsEntregado passes the
 * German words "ausgeliefert" and "zugestellt" to the base IsDelivered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDerKurier : ClaseDeliverParser
    {
        public ClaseDeliverDerKurier()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDerKurier(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        private void Initialize()
        {
            // The tracking page is requested with Lang=DE, so the same language also appears in
            // the browse URL.
            urlToNavigate = "http://leotrace.derkurier.de/paketstatus.aspx?Lang=DE&parcel=" + numSeguimiento;
            nombreProv = "Der Kurier";
            pathImage = "ms-appx:///Assets/Icons/derkurier-icon.png";
            providerColorBackground = "#FF193A67";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://leotrace.derkurier.de/paketstatus.aspx?Lang=DE&parcel=" + numSeguimiento;
        }

        /// <summary>
        /// Verifica actualizacion y da formato al estado. Por defecto no lo guarda
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // error is reset to 0 for this attempt and becomes -1 only if a step below
                    // throws.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    // Each update builds a new handler with an empty cookie container and GZip
                    // decompression, matching the Accept-Encoding header below.
                    HttpClientHandler handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    CookieContainer cookiesContainer = new CookieContainer();
                    HttpClient client = new HttpClient(handler);
                    handler.CookieContainer = cookiesContainer;

                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                    client.DefaultRequestHeaders.Add("Host", "leotrace.derkurier.de");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    // The requested address is the same one set as urlToNavigate, and dates below
                    // are parsed with the German culture.
                    HttpContent contentPage = (await client.GetAsync("http://leotrace.derkurier.de/paketstatus.aspx?Lang=DE&parcel=" + numSeguimiento)).Content;
                    string content = null;
                    Stream stream = await contentPage.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(stream)) {
                        content = await reader.ReadToEndAsync();
                    }

                    int index;
                    if (!string.IsNullOrEmpty(content))
                    {
                        // The page is stored before parsing, so a failure leaves it in errorString
                        // behind the exception text.
                        errorString = content;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // Parsing starts after the last occurrence of the table's first-row class.
                        // If that class is absent, the +1 turns IndexOf's -1 into 0 and the whole
                        // page is searched.
                        string stringConsulta = content.Substring(content.LastIndexOf("sendeverfolgung_tabelle_first_row") + 1);
                        index = stringConsulta.IndexOf("</tr");
                        // The second to fifth cells of each row give the date, hour, observation
                        // and description, each taken from the cell's ">" up to its "</td>".
                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);
                            DateTime fecha = new DateTime();
                            string descripcion = "";
                            string observacion = "";
                            string date = "";
                            string hour = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            date = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            hour = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            observacion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            descripcion = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            // Date and hour are joined with a space and parsed with the German
                            // culture, so a day.month.year date followed by an hour:minute time
                            // becomes that local time. A value that does not parse throws and ends
                            // the update with error -1, so no states are stored.
                            fecha = DateTimeOffset.Parse(date + " " + hour, new CultureInfo("de")).DateTime;

                            ClaseEstado estado = new ClaseEstado(descripcion, fecha);
                            // The observation is not part of the constructor, so it is set on the
                            // state before the provider details are added.
                            estado.observacion = observacion;
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                            _estados.Add(estado);

                            // The loop stops once the next "<tr" lies beyond the next "</table",
                            // or when either of them is missing, so rows after the status table
                            // are not read.
                            index = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table") < index)
                            {
                                index = -1;
                            }
                        }

                        // CheckEstados receives the states in page order, and GetClaseEstadoActual
                        // treats the first of them as current.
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
                // With no network, error is -2 and the stored states are left untouched.
                error = -2;
            }

            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            return IsDelivered(new List<string>() { "ausgeliefert", "zugestellt" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The method returns null while no states are stored.
            return estados.Count > 0 ? estados.First() : null;
        }
    }
}
