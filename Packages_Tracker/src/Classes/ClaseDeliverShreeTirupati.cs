/*
 * Tracks a Shree Tirupati courier consignment with a single GET to the stcsonline.com tracking
 * page for the number, sending the public tracking page as Referer. Update reads the HTML table
 * tblTrack row by row. Each row yields a status, a date parsed with French culture, and origin and
 * destination names taken from two links. Each row becomes a ClaseEstado geocoded from the origin,
 * with the destination kept in lugarTo, and the list is passed to CheckEstados. IsDelivered
 * decides delivery from the keyword "delivered".
 */
using Android.Content;
using Android.Net;
using Android.Runtime;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using Java.Nio;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Org.Json;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverShreeTirupati : ClaseDeliverParser
    {
        public ClaseDeliverShreeTirupati() : base(false, false, false, false, false, false)
        {
            this.Initialize();
        }

        public ClaseDeliverShreeTirupati(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            this.Initialize();
        }
        
        private void Initialize()
        {
            // This address is on a different host from the one Update fetches from; the tracking
            // number is appended as it stands.
            this.urlToNavigate = "http://www.shreetirupaticourier.net/Frm_DocTrack.aspx?docno="+this.numSeguimiento;
            this.nombreProv = "Shree Tirupati";
            this.pathImage = "ms-appx:///Assets/Icons/shreetirupati-icon.png";
            this.providerColorBackground = "#FFEC760D";
            this.providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            this.urlToNavigate = "http://www.shreetirupaticourier.net/Frm_DocTrack.aspx?docno="+this.numSeguimiento;

        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (!NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                this.error = -2;
                this.isUpdating = false;
                return;
            }
            try
            {
                this.error = 0;
                this.isUpdating = true;
                this.isUpdated = false;

                this.ChangeDataURL();

                var culture = App.currentCulture.Substring(0, 2);
                var handler = new HttpClientHandler();
                handler.AutomaticDecompression = DecompressionMethods.GZip;
                
                // Headers are set through the collection initializer; Host names stcsonline.com to
                // match the request URL below, while Referer points at the public tracking page.
                var client = new System.Net.Http.HttpClient(handler)
                {
                    DefaultRequestHeaders =
                    {
                        { "Accept-Encoding", "gzip" },
                        { "User-Agent", App.agent },
                        { "Referer", "http://www.shreetirupaticourier.net/Frm_DocTrack.aspx?docno="+this.numSeguimiento},
                        { "Host", "stcsonline.com" }
                    },
                };

                // One GET is enough here, because the document number travels in the query string
                // and there is no form state to replay.
                var httpResponse = await client.GetAsync("http://stcsonline.com/frm_doctrackweb.aspx?docno=" + this.numSeguimiento);

                HttpContent contenido = httpResponse.Content;

                string responseString = null;

                Stream stream = await contenido.ReadAsStreamAsync();
                using (StreamReader reader = new StreamReader(stream))
                {
                    responseString = await reader.ReadToEndAsync();
                }

                if (!string.IsNullOrEmpty(responseString))
                {
                    this.errorString = responseString;
                    List<ClaseEstado> _estados = new List<ClaseEstado>();
                    // If "tblTrack" is missing, -1 plus one starts the search at the beginning of
                    // the response instead of throwing.
                    string stringConsulta = responseString.Substring(responseString.IndexOf("tblTrack") + 1);
                    int nextPosition = stringConsulta.IndexOf("</tr");
                    // Each pass reads one row in column order (status, date, then two links for
                    // origin and destination) and cuts stringConsulta forward after each read.
                    while (nextPosition != -1)
                    {
                        stringConsulta = stringConsulta.Substring(nextPosition);
                        DateTime datetime_ = new DateTime();
                        string tipoEstado = "";
                        string location = "";
                        string lugarTo = "";
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        tipoEstado = stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim();

                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<td"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                        // French culture reads numeric dates day first, so a day/month/year cell
                        // is not taken as month/day.
                        DateTimeOffset dtoffset = DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</td>")).Trim(), new CultureInfo("fr"));

                        // The place is the text after the last '>' before "</a>", e.g. from a
                        // href="x">DELHI it keeps DELHI.
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<a") + 1);
                        string stringtemparoot = stringConsulta.Substring(0, stringConsulta.IndexOf("</a>")).Trim();
                        location = stringtemparoot.Substring(stringtemparoot.LastIndexOf(">")+1);

                        // The second link in the row is read the same way and gives the
                        // destination.
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<a") + 1);
                        string stringtemparoot2 = stringConsulta.Substring(0, stringConsulta.IndexOf("</a>")).Trim();
                        lugarTo = stringtemparoot2.Substring(stringtemparoot2.LastIndexOf(">") + 1);

                        datetime_ = dtoffset.DateTime;
                        // Coordinates are looked up from the origin only; the destination is
                        // stored as plain text in lugarTo.
                        ClaseLocation d = await GetCoordinatesFromLugar(datetime_, location);
                        ClaseEstado _estado = new ClaseEstado(tipoEstado, datetime_, d);
                        _estado.lugarTo = lugarTo;
                        _estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                        _estados.Add(_estado);
                        // Stops when "</table" comes before the next "<tr" or when no further row
                        // exists; a missing "</table" also stops the loop, since its -1 is
                        // smaller.
                        nextPosition = stringConsulta.IndexOf("<tr");
                        if (stringConsulta.IndexOf("</table") < nextPosition)
                            nextPosition = -1;
                    }
                    CheckEstados(_estados, manualUpdate);
                }
            }
            catch (System.Exception e)
            {
                this.errorString = "ex:" + e.ToString()+ Environment.NewLine + this.errorString;
                this.error = -1;
            }
            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delegates to IsDelivered with the keyword "delivered".
            return this.IsDelivered(new List<string>() { "delivered" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null when there are no states, otherwise the last stored one.
            if (this.estados.Count <= 0)
                return null;
            else
                return this.estados.Last();
        }
    }

}
