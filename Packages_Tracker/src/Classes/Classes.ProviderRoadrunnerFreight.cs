/*
 * Tracks a freight shipment with one GET whose query carries the tracking number, then scrapes the
 * returned HTML. A projected delivery date is read from its label when present and stored in
 * timeEstimated, and a failure there is absorbed. Each status row holds a single span that mixes
 * the date with the status text, and this is split at AM or PM. The states go to CheckEstados, and
 * the last stored one is treated as current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Runtime.Serialization;
using System.Globalization;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverRoadrunnerFreight : ClaseDeliverParser
    {

        public ClaseDeliverRoadrunnerFreight() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverRoadrunnerFreight(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        void Initialize()
        {
            // The tracking number is part of the URL, and ChangeDataURL rebuilds it on every
            // Update so it uses the number current at that time.
            urlToNavigate = "http://tools.rrts.com/LTLTrack/?searchValues=" + numSeguimiento;
            nombreProv = "Roadrunner Freight";
            pathImage = "ms-appx:///Assets/Icons/roadrunner-icon.png";
            providerColorBackground = "#FF054F7D";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "http://tools.rrts.com/LTLTrack/?searchValues=" + numSeguimiento;
        }

        public async override Task Update(bool manualUpdate = false)
        {
            // Without a network no request is made and error becomes -2.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    // This client has no gzip handler and no custom headers, and the GET is sent
                    // as-is.
                    HttpClient httpClient = new HttpClient();
                    HttpContent httpContent = (await httpClient.GetAsync("http://tools.rrts.com/LTLTrack/?searchValues=" + numSeguimiento)).Content;
                    string dataString = null;
                    Stream stream = await httpContent.ReadAsStreamAsync();
                    using (var reader = new StreamReader(stream))
                    {
                        dataString = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(dataString))
                    {
                        // The raw page is kept so that a later exception is written in front of
                        // it.
                        errorString = dataString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // The projected date is optional and has its own try: a parse failure sets
                        // timeEstimated to DateTime.MinValue without stopping the update, and
                        // empty label text leaves it unchanged.
                        if (dataString.Contains("lblProjectedDeliveryDate"))
                        {
                            try
                            {
                                string timeESTmp = dataString.Substring(dataString.IndexOf("lblProjectedDeliveryDate"));
                                timeESTmp = timeESTmp.Substring(timeESTmp.IndexOf(">")+1);
                                timeESTmp = timeESTmp.Substring(0, timeESTmp.IndexOf("</label>")).Trim();
                                if(!string.IsNullOrEmpty(timeESTmp))
                                {
                                    DateTimeOffset datetimeFinal = DateTimeOffset.Parse(timeESTmp, new CultureInfo("en"));
                                    timeEstimated = datetimeFinal.DateTime;
                                }
                            }
                            catch
                            {
                                timeEstimated = DateTime.MinValue;
                            }
                        }

                        // Parsing starts just after the status area marker; if the marker is
                        // missing, -1 plus 1 starts at the beginning of the page.
                        string stringConsulta = dataString.Substring(dataString.IndexOf("printStatusDiv")+1);

                        int tbody = stringConsulta.IndexOf("<tbody");
                        // The first row is found by "<tbody" and later rows by "<tr"; each pass
                        // reads the first span after that point.
                        while (tbody != -1)
                        {
                            stringConsulta = stringConsulta.Substring(tbody);
                            DateTime dTime = new DateTime();
                            string Info = "";
                            string fecha = "";
                            string fullFecha = "";

                            //TD ESTADO
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<span"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            fullFecha = stringConsulta.Substring(0, stringConsulta.IndexOf("</span>")).Trim();
                            // Date and status share one span; the text up to AM or PM is the date
                            // and the rest is the status. PM wins only when it comes before AM or
                            // AM is absent.
                            if(fullFecha.Contains("AM"))
                            {
                                fecha = fullFecha.Substring(0, fullFecha.IndexOf("AM")+2).Trim();
                                Info = fullFecha.Substring(fullFecha.IndexOf("AM")+2).Trim();
                            }
                            if (fullFecha.Contains("PM") && (!fullFecha.Contains("AM") || fullFecha.IndexOf("PM") < fullFecha.IndexOf("AM")))
                            {
                                fecha = fullFecha.Substring(0, fullFecha.IndexOf("PM") + 2).Trim();
                                Info = fullFecha.Substring(fullFecha.IndexOf("PM") + 2).Trim();
                            }
                            // Trace: "3:15 PM Delivered" gives fecha "3:15 PM" and Info
                            // "Delivered". With neither AM nor PM, fecha stays empty, dTime keeps
                            // the default DateTime and Info is empty.
                            if (!string.IsNullOrEmpty(fecha))
                                dTime = DateTimeOffset.Parse(fecha, new CultureInfo("en")).DateTime;

                            ClaseEstado ce = new ClaseEstado(Info, dTime);
                            ce.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(ce);

                            tbody = stringConsulta.IndexOf("<tr");
                            // The loop stops when the next "<tr" lies past "</table>"; if
                            // "</table>" is absent, -1 is below any found position and the loop
                            // also stops.
                            if (stringConsulta.IndexOf("</table>") < tbody)
                                tbody = -1;
                        }

                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception e)
                {
                    errorString = "ex:" + e.ToString() + Environment.NewLine + errorString;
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
            // Delivery is decided by the keyword "delivered".
            return IsDelivered(new List<string>() { "delivered" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the last stored state, or null when estados is empty.
            if (estados.Count > 0)
                return estados.Last();
            return null;
        }
    }
}
