/*
 * Scrapes DTDC's HTML tracking page into ClaseEstado entries. Update sends one GET with a fixed
 * Cookie header, then walks the page from the "shipment-travel1" marker through each "panel-even"
 * block, reading a date, a status and a location from three consecutive div elements. The
 * resulting list goes to CheckEstados. GetClaseEstadoActual reads the last entry of estados, and
 * GetLocations forwards to the base class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Packages_Tracker;

namespace Classes
{

    [DataContract]
    public class ClaseDeliverDTDC : ClaseDeliverParser
    { 
        public ClaseDeliverDTDC() : base(false, false, false, false, false, false)
        {
            Initialize();

        }

        public ClaseDeliverDTDC(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "http://dtdc.com/tracking/" + numSeguimiento;
            nombreProv = "DTDC";
            pathImage = "ms-appx:///Assets/Icons/dtdc-icon.png";
            providerColorBackground = "#FF1C287A";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            // Rebuilds urlToNavigate from the current numSeguimiento before each update.
            urlToNavigate = "http://dtdc.com/tracking/" + numSeguimiento;

        }
        public override async Task Update(bool manualUpdate = false)
        {
            // Without a network the method reports error -2 and returns before any request.
            if (!NetworkStatusMonitor.GetIsNetworkAvailable()) { error = -2; isUpdating = false; return; }
            try
            {
                error = 0;
                isUpdating = true;
                isUpdated = false;
                ChangeDataURL();
                HttpClientHandler handler = new HttpClientHandler();
                handler.AutomaticDecompression = DecompressionMethods.GZip;
                HttpClient client = new HttpClient(handler);
                client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                // The session cookie is fixed text sent with every request, not one read from an
                // earlier response as the DPEX parser does.
                client.DefaultRequestHeaders.Add("Cookie", "SESSd0a8e42b9853aa8fe3a45bbfbe4e8c59=SESSION_COOKIE_PLACEHOLDER");
                client.DefaultRequestHeaders.Add("Host", "dtdc.com");
                client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                HttpResponseMessage response = await client.GetAsync("http://dtdc.com/tracking/" + numSeguimiento);
                HttpContent contentResponse = response.Content;

                string sourcePackage = null;
                using (Stream stream = await contentResponse.ReadAsStreamAsync())
                using (StreamReader reader = new StreamReader(stream))
                {
                    sourcePackage = await reader.ReadToEndAsync();
                }

                if (!string.IsNullOrEmpty(sourcePackage))
                {
                    // The raw page is stored before parsing so a later exception can be reported
                    // together with it.
                    errorString = sourcePackage;
                    // Creamos listado de estados util para los tracking de estado
                    List<ClaseEstado> _estados = new List<ClaseEstado>();
                    
                    // If "shipment-travel1" is absent, IndexOf gives -1, the +1 makes the start 0,
                    // and the whole page is scanned.
                    string stringConsulta = sourcePackage.Substring(sourcePackage.IndexOf("shipment-travel1") + 1);
                    int indice = stringConsulta.IndexOf("panel-even");
                    int indiceReferencia;
                    // Each pass reads one block; a missing "<div", "</div>" or "<span" makes
                    // Substring throw and ends the update with error -1.
                    while (indice != -1)
                    {
                        stringConsulta = stringConsulta.Substring(indice);
                        System.DateTime fecha = new System.DateTime();
                        string lugar = "";
                        string codigoEstado = "";
                        //Date
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div"));
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        // The date is parsed as a day-first (UK) date, so the result does not
                        // depend on the phone's settings.
                        fecha = System.DateTimeOffset.Parse(stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim(), System.Globalization.CultureInfo.GetCultureInfo("en-GB")).DateTime;
                        //Estado
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        // The status text runs up to the "<span" inside the div, so that span and
                        // anything after it are not part of the status.
                        codigoEstado = stringConsulta.Substring(0, stringConsulta.IndexOf("<span")).Trim();
                        //Lugar
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf("<div") + 1);
                        stringConsulta = stringConsulta.Substring(stringConsulta.IndexOf(">") + 1);
                        lugar = stringConsulta.Substring(0, stringConsulta.IndexOf("</div>")).Trim();
                        ClaseEstado estadoP = new ClaseEstado(codigoEstado, fecha, await GetCoordinatesFromLugar(fecha, lugar));
                        estadoP.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(estadoP);
                        // indiceReferencia keeps the offset where this block was found and indice
                        // gets the next "panel-even" offset in the shortened text; when the new
                        // one exceeds the old by more than 200, for example 260 after 40, the loop
                        // stops, and a missing block (-1) ends it too.
                        indiceReferencia = indice;
                        indice = stringConsulta.IndexOf("panel-even");
                        if (indice - indiceReferencia > 200)//Verificar que no sobrepase
                        {
                            indice = -1;
                        }
                    }

                    CheckEstados(_estados, manualUpdate);
                }
            }
            catch (Exception ex)
            {
                errorString = "ex:" + ex.ToString() + System.Environment.NewLine + errorString;
                error = -1;
            }
            isUpdating = false;
        }


        /// <summary>
        /// Either phrase counts as delivered; both go to IsDelivered with null as its second
        /// argument.
        /// </summary>
        public override bool IsEntregado()
        {
            List<string> estadosEntregado = new List<string>
            {
                "delivered",
                "proof of delivery"
            };
            return IsDelivered(estadosEntregado, null);
        }

        /// <summary>
        /// Returns the last entry of estados, or null when the list is empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            else { return null; }
        }

        /// <summary>
        /// Parameterless overload that forwards to the base GetLocations with false.
        /// </summary>
        public List<ClaseLocation> GetLocations()
        {
            return base.GetLocations(false);
        }

    }

    }
