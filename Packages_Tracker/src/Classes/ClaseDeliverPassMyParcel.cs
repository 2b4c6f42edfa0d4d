/*
 * Scrapes Pass my parcel's tracking page with one plain GET and no custom headers. It walks each
 * element marked tracking__status, reading two <strong> values per entry: first a date, then the
 * status text. The states are built without coordinates and passed to CheckEstados. Errors set
 * error -1 with the exception text, and no network sets -2.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.Runtime.Serialization;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverPassMyParcel : ClaseDeliverParser
    {
        public ClaseDeliverPassMyParcel() : base(false, false, false, false, false, false) { Initialize(); }
        public ClaseDeliverPassMyParcel(String nombre, String numSeguimiento) : base(nombre, numSeguimiento) { Initialize(); }

        void Initialize()
        {
            urlToNavigate = "https://www.passmyparcel.com/track?reference_number=" + numSeguimiento + "&=";
            nombreProv = "Pass my parcel";
            pathImage = "ms-appx:///Assets/Icons/passmyparcel-icon.png";
            providerColorBackground = "#FFD91F8C";
            providerColorForeground = "#FFFFFFFF";
        }


        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.passmyparcel.com/track?reference_number=" + numSeguimiento + "&=";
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
                    String stringConsulta;
                    ChangeDataURL();
                    // HttpRequest
                    HttpClient client = new HttpClient();
                    HttpResponseMessage response = await client.GetAsync("https://www.passmyparcel.com/track?reference_number=" + numSeguimiento + "&=");
                    var content = response.Content;
                    String responseString = null;

                    Stream stream = await content.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }

                    if (!String.IsNullOrEmpty(responseString))
                    {
                        errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // The +1 moves past the 't' of "tracking__statuses", so the search below
                        // does not match the container's own name. If the marker is absent, the
                        // start is 0.
                        stringConsulta = responseString.Substring(responseString.IndexOf("tracking__statuses") + 1); // Apartado estado actual
                        int indexOfLI = stringConsulta.IndexOf("tracking__status");
                        while (indexOfLI != -1)
                        {
                            stringConsulta = stringConsulta.Substring(indexOfLI);

                            // Create estado element
                            DateTime timeAux;
                            timeAux = new DateTime();

                            // Fecha1
                            String estadoAux = "";
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<strong"));
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);

                            String dateTimeString = stringConsulta.Substring(0, stringConsulta.IndexOf("</strong>")).Trim();
                            // An empty date leaves timeAux at the default DateTime, and the state
                            // is still added.
                            if (!String.IsNullOrEmpty(dateTimeString))
                            {
                                timeAux = DateTimeOffset.Parse(dateTimeString, new System.Globalization.CultureInfo("en")).DateTime;
                            }
                            // The search finds the next opening <strong, not the </strong just
                            // read. The +1 skips its '<' so IndexOf(">") then ends that tag.
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<strong") + 1);

                            // Estado
                            stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                            estadoAux = stringConsulta.Substring(0, stringConsulta.IndexOf("</strong>")).Trim();

                            // Create estado
                            ClaseEstado estado = new ClaseEstado(estadoAux, timeAux);
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estado);

                            // Next
                            indexOfLI = stringConsulta.IndexOf("tracking__status");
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
            // The match list passed to the base helper is just "delivered", and the second list is
            // null.
            return IsDelivered(new List<string> { "delivered" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                // This returns the first stored state, or null when there are none.
                return estados.First();
            }
            return null;
        }
    }
}
