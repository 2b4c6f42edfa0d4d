/*
 * Scrapes the carrier's HTML tracking page, addressed by tracking number and postcode, and turns
 * each row of its result table into a ClaseEstado. Update fetches the page and walks the markup
 * with IndexOf and Substring, using a shrinking remainder string as its cursor. It then passes the
 * collected list to CheckEstados. IsEntregado and GetClaseEstadoActual read the base estados list
 * rather than the page. A lost network gives error -2, and any exception, including markup that no
 * longer matches, gives error -1.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.InAppBilling;
using Packages_Tracker;
using Application = Android.App.Application;

namespace Classes
{
    [System.Runtime.Serialization.DataContract]
    public class ClaseDeliverArrowXL : ClaseDeliverParser
    {
        //Constructor de las class
        public ClaseDeliverArrowXL() : base(true, false, false, false, false, false)
        {
            Initialize();
        }
        /// <summary>
        /// Both the browser URL and the request URL need the postcode alongside the tracking
        /// number, so it is passed to the base with its field label.
        /// </summary>
        public ClaseDeliverArrowXL(string nombre, string numSeguimiento, string codPostal) : base(nombre, numSeguimiento, codPostal, "codPostal")
        {
            Initialize();
        }
        private void Initialize()
        {
            urlToNavigate = "http://askaxl.arrowxl.co.uk/tracking?upi=" + numSeguimiento + "&postcode=" + codPostal;
            nombreProv = "Arrow xl";
            pathImage = "ms-appx:///Assets/Icons/arrowxl-icon.png";
            providerColorBackground = "#FF722EA5";
            providerColorForeground = "#FFC9DD02";
        }
        public override void ChangeDataURL()
        {
            urlToNavigate = "http://askaxl.arrowxl.co.uk/tracking?upi=" + numSeguimiento + "&postcode=" + codPostal;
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
                    var content = (await client.GetAsync("http://askaxl.arrowxl.co.uk/tracking?upi=" + numSeguimiento + "&postcode=" + codPostal)).Content;
                    string responseString = null;
                    using (var reader = new System.IO.StreamReader(await content.ReadAsStreamAsync()))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();

                        // Parsing starts just past the first "wismo-table" marker. If the marker
                        // is missing, IndexOf gives -1, the +1 makes it 0, and the whole page is
                        // searched instead.
                        string stringConsulta = responseString.Substring(responseString.IndexOf("wismo-table") + 1);
                        int indexOfTr = stringConsulta.IndexOf("<tbody");
                        // Each pass reads one row from the remainder string and then looks for the
                        // next "<tr". The first cut lands on "<tbody", later ones on "<tr".
                        while (indexOfTr != -1)
                        {
                            stringConsulta = stringConsulta.Substring(indexOfTr);

                            DateTime tUpdateEstado = new DateTime();
                            string auxLugar = "";
                            string auxEstado = "";
                            string auxdate = "";

                            // Jumping to "<td" and then past the next ">" skips the tag and its
                            // attributes, leaving the cell text up to "</td>". A missing "</td>"
                            // makes Substring throw, which ends as error -1.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1); 
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            auxEstado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                            // Second cell holds the date. "&nbsp;" is removed, and an empty cell
                            // leaves tUpdateEstado at DateTime's default value instead of failing
                            // to parse.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            auxdate = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Replace("&nbsp;", "").Trim();
                            if (!string.IsNullOrEmpty(auxdate))
                            {
                                tUpdateEstado = DateTimeOffset.Parse(auxdate, new CultureInfo("en")).DateTime;
                            }
                        
                            // The third cell's text is the value kept as the state's description.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            auxEstado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();
                            // Strips one span wrapper. "<span class="a">Out</span>" first loses
                            // "</span>"; then the opening tag up to its ">" is cut out, and every
                            // copy of it is removed, leaving "Out".
                            if (auxEstado.Contains("<span"))
                            {
                                auxEstado = auxEstado.Replace("</span>", "");
                                string auxAQuitar = auxEstado.Substring(auxEstado.IndexOf("<span"));
                                auxAQuitar = auxAQuitar.Substring(0, auxAQuitar.IndexOf(">") + 1);
                                auxEstado = auxEstado.Replace(auxAQuitar, "");
                            }
                            // This page gives no location, so the coordinate lookup receives an
                            // empty place.
                            ClaseEstado estado = new ClaseEstado(auxEstado, tUpdateEstado, await GetCoordinatesFromLugar(tUpdateEstado, auxLugar));
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estado);

                            // The loop stops when no further "<tr" exists, or when "</table>"
                            // comes before it: with "</table>" at 40 and "<tr" at 120, that row
                            // belongs to a later table. If "</table>" is absent, its -1 is below
                            // any found index, which also stops the loop.
                            indexOfTr = stringConsulta.IndexOf("<tr");
                            if (stringConsulta.IndexOf("</table>") < indexOfTr)
                            {
                                indexOfTr = -1;
                            }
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
        /// Delivery is judged from the stored states through IsDelivered, with "delivered" as the
        /// keyword.
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "delivered" });
        }
        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the last stored state, or null when the list is empty.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else
            {
                return null;
            }
        }
    }
}
