/*
 * Tracks a Delnext parcel by downloading the localized tracking page and cutting fields out of its
 * HTML with string searches. A two-letter language code is derived from App.currentCulture in
 * Initialize, in ChangeDataURL and again in Update. In Update the same code chooses both the page
 * language and the CultureInfo used for dates. Update fills timeEstimated from a summary box and
 * builds one ClaseEstado per "Array" marker. IsEntregado then scans the stored states for a
 * delivered word in any of the supported languages.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverDelnext : ClaseDeliverParser
    {
        public ClaseDeliverDelnext()
            : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverDelnext(string nombre, string numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // currentCulture must have at least two characters. The upper-cased copy only drives
            // the switch, and the URL keeps the original case. So "fr-FR" gives "fr", while
            // "ja-JP" or any other unlisted language falls back to "EN".
            string supportedCultures = Packages_Tracker.App.currentCulture.Substring(0, 2);
            switch (supportedCultures.ToUpper())
            {
                case "ES": break;
                case "FR": break;
                case "DE": break;
                case "IT": break;
                case "PT": break;
                case "PL": break;
                case "NL": break;
                default: supportedCultures = "EN"; break;
            }
            urlToNavigate = "https://www.delnext.com/" + supportedCultures + "/track_your_parcel?tracking_code=" + numSeguimiento;
            nombreProv = "Delnext";
            pathImage = "ms-appx:///Assets/Icons/delnext-icon.png";
            providerColorBackground = "#FF036CA5";
            providerColorForeground = "#FFD2D2D2";
        }

        public override void ChangeDataURL()
        {
            // This is the same language choice as in Initialize and Update. Changing the list in
            // only one place would make the browse URL and the fetched page use different
            // languages.
            string supportedCultures = Packages_Tracker.App.currentCulture.Substring(0, 2);
            switch (supportedCultures.ToUpper())
            {
                case "ES": break;
                case "FR": break;
                case "DE": break;
                case "IT": break;
                case "PT": break;
                case "PL": break;
                case "NL": break;
                default: supportedCultures = "EN"; break;
            }
            urlToNavigate = "https://www.delnext.com/" + supportedCultures + "/track_your_parcel?tracking_code=" + numSeguimiento;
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
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    HttpClient client = new HttpClient();
                    // The code is recomputed here rather than read from urlToNavigate. It is
                    // reused below, so dates are parsed with the culture the page was requested
                    // in, for example "de" for the German page.
                    string cultureString = Packages_Tracker.App.currentCulture.Substring(0, 2);
                    switch (cultureString.ToUpper())
                    {
                        case "ES": break;
                        case "FR": break;
                        case "DE": break;
                        case "IT": break;
                        case "PT": break;
                        case "PL": break;
                        case "NL": break;
                        default: cultureString = "EN"; break;
                    }
                    HttpContent contentPage = (await client.GetAsync("https://www.delnext.com/" + cultureString + "/track_your_parcel?tracking_code=" + numSeguimiento)).Content;
                    string content = null;
                    Stream stream = await contentPage.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(stream)) {
                        content = await reader.ReadToEndAsync();
                    }

                    string stringConsulta;
                    int index;

                    if (!string.IsNullOrEmpty(content))
                    {
                        // The page is saved first, so an exception during parsing leaves the raw
                        // page in errorString, prefixed with the exception text by the catch.
                        errorString = content;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        if (content.Contains("parcel-traker-right-box"))
                        {
                            try
                            {
                                // The estimated date is the text after the next "date" and ">"
                                // that follow the last summary box, up to "</p>". Any failure
                                // here, such as a missing marker or an unparsable date, sets
                                // timeEstimated to DateTime.MinValue without stopping the update.
                                string value = content.Substring(content.LastIndexOf("parcel-traker-right-box"));
                                value = value.Substring(value.IndexOf("date"));
                                value = value.Substring(value.IndexOf(">") + 1);
                                value = value.Substring(0, value.IndexOf("</p>")).Trim();
                                if (!string.IsNullOrEmpty(value))
                                {
                                    DateTimeOffset valor = DateTimeOffset.Parse(value, new CultureInfo(cultureString));
                                    timeEstimated = valor.DateTime;
                                }
                            } catch
                            {
                                timeEstimated = DateTime.MinValue;
                            }
                        }

                        // Because of the +1, a missing "table-striped" makes IndexOf return -1,
                        // and the search simply starts at the beginning of the page.
                        stringConsulta = content.Substring(content.IndexOf("table-striped") + 1);
                        index = stringConsulta.IndexOf("Array");
                        // Each pass reads one event from the text after "datetime", "status" and
                        // "location", each running from the next ">" up to the next "[". The next
                        // "Array" is searched for only after the location, so the loop ends once
                        // no further marker follows.
                        while (index != -1)
                        {
                            stringConsulta = stringConsulta.Substring(index);
                            DateTime fecha = new DateTime();
                            string descripcion = "";
                            string lugar = "";

                            string dateString = "";

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("datetime"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            dateString = stringConsulta.Substring(0, stringConsulta.IndexOf("[")).Trim();
                            // An empty date text leaves fecha at DateTime's default value instead
                            // of failing.
                            if (!string.IsNullOrEmpty(dateString))
                            {
                                fecha = DateTimeOffset.Parse(dateString, new CultureInfo(cultureString)).DateTime;
                            }

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("status") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            descripcion = stringConsulta.Substring(0, stringConsulta.IndexOf("[")).Trim();

                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("location") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // Non-breaking space entities become plain spaces before the location
                            // is passed to GetCoordinatesFromLugar.
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("[")).Trim().Replace("&nbsp;", " ");

                            ClaseEstado estado = new ClaseEstado(descripcion, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                            _estados.Add(estado);

                            index = stringConsulta.IndexOf("Array");
                        }

                        // States stay in page order, which GetClaseEstadoActual relies on when it
                        // returns the first one as current.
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
            foreach (ClaseEstado estado in estados)
            {
                // Each state's text is lower-cased and compared as a whole against eight delivered
                // words. A state that merely contains one of them among other text does not match,
                // and the first state that matches returns true.
                if (estado.estado.ToLower() == "livré"
                    || estado.estado.ToLower() == "delivered"
                    || estado.estado.ToLower() == "zugestellt"
                    || estado.estado.ToLower() == "entregado"
                    || estado.estado.ToLower() == "entregue"
                    || estado.estado.ToLower() == "consegnato"
                    || estado.estado.ToLower() == "geleverd"
                    || estado.estado.ToLower() == "dostarczone")
                {
                    return true;
                }
            }

            return false;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The first stored state is current, and the method returns null when no states have
            // been stored.
            return estados.Count > 0 ? estados.First() : null;
        }
    }
}
