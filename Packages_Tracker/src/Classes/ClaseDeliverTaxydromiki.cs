/*
 * Tracks a parcel on taxydromiki.com by fetching the public tracking page for the number and
 * scraping its checkpoint blocks. Each block gives a status, an optional location, a date and a
 * time, read in order by cutting the HTML forward past div and strong markers. The date and time
 * are parsed with Greek culture and joined into one DateTime, and each checkpoint becomes a
 * ClaseEstado handed to CheckEstados. Delivery is detected from English or Greek phrases in the
 * stored states.
 */
using AndroidX.Fragment.App;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverTaxydromiki : ClaseDeliverParser
    {
        public ClaseDeliverTaxydromiki() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverTaxydromiki(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://www.taxydromiki.com/track/" + numSeguimiento;
            nombreProv = "Taxydromiki - Ταχυδρομική";
            pathImage = "ms-appx:///Assets/Icons/taxydromiki-icon.png";
            providerColorBackground = "#FF005AA5";
            providerColorForeground = "#FFE31E24";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.taxydromiki.com/track/" + numSeguimiento;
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
                    HttpClient client = new HttpClient();
                    HttpResponseMessage httpResponse = await client.GetAsync("https://www.taxydromiki.com/track/" + numSeguimiento);
                    string html = await GetContent(httpResponse);
                    if (!String.IsNullOrEmpty(html))
                    {
                        errorString = html;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // Parsing starts just past the first "tracking-result-content" marker. If
                        // it is absent, the index becomes 0 and the whole page is used.
                        string stringConsulta = html.Substring(html.IndexOf("tracking-result-content") + 1);
                        int sectionIndex = stringConsulta.IndexOf("tracking-checkpoint");
                        // Each pass handles one "tracking-checkpoint" block. The next search runs
                        // on the remaining text, which by then lies past the current block, so
                        // each checkpoint is read once.
                        while (sectionIndex != -1)
                        {
                            stringConsulta = stringConsulta.Substring(sectionIndex);
                            DateTime result = new DateTime();
                            string estado = "";
                            string lugar = "";
                            string observacion = "";
                            string fechaYHora = "";
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("</strong") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The status is the text after the first strong label, up to its
                            // closing div, trimmed.
                            estado = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();
                            if (lugar.Contains("Τοποθεσία") || lugar.Contains("Location")) // Τοποθεσία para el (Posición) y Location para en (English)
                            {
                                // Adding 9, the length of "</strong>", skips the label and keeps
                                // only the value after it.
                                lugar = lugar.Substring(lugar.IndexOf("</strong>") + 9);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("</strong") + 1);
                                stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                                fechaYHora = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();
                            }
                            else
                            {
                                // Without a location label, this div holds the date, so its value
                                // moves to fechaYHora and the place stays empty.
                                lugar = lugar.Substring(lugar.IndexOf("</strong>") + 9);
                                fechaYHora = lugar;
                                lugar = "";
                            }
                            if (!String.IsNullOrEmpty(fechaYHora))
                            {
                                // Only the text after the first comma is parsed, dropping a
                                // leading weekday name. If there is no comma, IndexOf gives -1 and
                                // the whole string is used; an empty date leaves result at the
                                // default DateTime.
                                result = DateTimeOffset.Parse(fechaYHora.Substring(fechaYHora.IndexOf(",") + 1), new CultureInfo("el")).DateTime;
                            }
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("</strong") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            // The following labelled div holds the time, which replaces the time
                            // part of the parsed date.
                            DateTimeOffset resultado = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim(), new CultureInfo("el"));
                            TimeSpan tiempo = new TimeSpan();
                            // As in the other parsers, a time of exactly midnight gets its minute
                            // set to 1.
                            tiempo = new TimeSpan(resultado.Hour, resultado.Hour == 0 && resultado.Minute == 0 ? 1 : resultado.Minute, resultado.Second);
                            result = result.Date + tiempo;
                            ClaseEstado item = new ClaseEstado(state: estado, hora: result, coords: await GetCoordinatesFromLugar(result, lugar));
                            item.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            // observacion is never filled by the parser, so every state gets an
                            // empty string here.
                            item.observacion = observacion;
                            _estados.Add(item);
                            sectionIndex = stringConsulta.IndexOf("tracking-checkpoint");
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

        /// <summary>
        /// Returns true on the first state whose lower-cased text contains "delivered", "received
        /// by" or one of the two Greek phrases checked below; no states or no match gives false.
        /// </summary>
        public override bool IsEntregado()
        {
            foreach (ClaseEstado item in estados)
            {
                if (!String.IsNullOrEmpty(item.estado) && item.estado.ToLower().Contains("delivered"))
                {
                    return true;
                }
                else if (!String.IsNullOrEmpty(item.estado) && item.estado.ToLower().Contains("received by"))
                {
                    return true;
                }
                else if (!String.IsNullOrEmpty(item.estado) && item.estado.ToLower().Contains("παραδόθηκε"))
                {
                    return true;
                }
                else if (!String.IsNullOrEmpty(item.estado) && item.estado.ToLower().Contains("παραλήφθηκε από"))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The newest state is taken as the last entry, with null for an empty list.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            return null;
        }

        /// <summary>
        /// Calls the base GetLocations overload with false.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(false);
        }
    }
}
