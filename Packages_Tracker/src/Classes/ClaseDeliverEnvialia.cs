/*
 * Queries the current state of one shipment through a SOAP 1.2 web service and stores it as a
 * single ClaseEstado. Update posts an envelope containing the tracking number and decodes the
 * reply with the charset the server declares. It then cuts out the return element, strips
 * namespace prefixes so XmlSerializer can read it into EnvialiaXML, and passes the result to
 * CheckEstados. A readable estimated delivery date goes into timeEstimated. Error is -2 without
 * network, -1 after any exception, otherwise 0.
 */
using Newtonsoft.Json;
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
using System.Xml.Serialization;

namespace Classes
{
    #region Historia de la entrega
    /// <summary>
    /// Groups one EntregoEventDetails under each stage name, from NEW to DELIVERED.
    /// </summary>
    public class EntregoHistory
    {
        public EntregoEventDetails NEW { get; set; }
        public EntregoEventDetails RECEIVED_AT_HUB { get; set; }
        public EntregoEventDetails IN_TRANSIT { get; set; }
        public EntregoEventDetails DELIVERY_PENDING { get; set; }
        public EntregoEventDetails DELIVERED { get; set; }
    }

    /// <summary>
    /// Both values are raw strings; nothing here parses last_updated.
    /// </summary>
    public class EntregoEventDetails
    {
        public string last_updated { get; set; }
        public string event_message { get; set; }
    }
    #endregion

    [DataContract]
    public class ClaseDeliverEnvialia : ClaseDeliverParser
    {
        public ClaseDeliverEnvialia()
              : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverEnvialia(String nombre, String numSeguimiento)
            : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The link is a fixed home page and does not include the tracking number.
            this.urlToNavigate = "http://www.envialia.com";
            this.nombreProv = "Envialia";
            this.pathImage = "ms-appx:///Assets/Icons/envialia-icon.png";
            this.providerColorBackground = "#FFFF5A00";
            this.providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            // Resets the same fixed link; it does not depend on numSeguimiento.
            this.urlToNavigate = "http://www.envialia.com";
        }

        public override async Task Update(Boolean manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;

                    this.ChangeDataURL();

                    var handler = new HttpClientHandler() { AutomaticDecompression = System.Net.DecompressionMethods.GZip };
                    var httpClient = new HttpClient(handler);
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    // User-Agent names a SOAP client library, and Host is set to the service host.
                    httpClient.DefaultRequestHeaders.Add("User-Agent", "ksoap2-android/2.6.0+");
                    httpClient.DefaultRequestHeaders.Add("Host", "app.envialia.com");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    // SOAP 1.2 envelope calling buscarEstadoEnvio2. strValor carries the tracking
                    // number, strTipoBusqueda is fixed to T, the postal code is empty and
                    // strIdMovil is a fixed value.
                    var postContent = new StringContent("<v:Envelope xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:d=\"http://www.w3.org/2001/XMLSchema\" xmlns:c=\"http://www.w3.org/2003/05/soap-encoding\" xmlns:v=\"http://www.w3.org/2003/05/soap-envelope\"><v:Header /><v:Body><buscarEstadoEnvio2 xmlns=\"http://servicio.envialiamobileservice.dinaprise.com\" id=\"o0\" c:root=\"1\"><strValor i:type=\"d:string\">" + this.numSeguimiento + "</strValor><strTipoBusqueda i:type=\"d:string\">T</strTipoBusqueda><strCodPostal i:type=\"d:string\"></strCodPostal><strIdMovil i:type=\"d:string\">30d3dc17bef4866c</strIdMovil></buscarEstadoEnvio2></v:Body></v:Envelope>", Encoding.UTF8, "application/soap+xml");
                    HttpResponseMessage response = await httpClient.PostAsync("http://app.envialia.com/axis2/services/EnvialiaMobileService2.00.02.EnvialiaMobileService2.00.02HttpSoap12Endpoint", postContent);
                    HttpContent content = response.Content;
                    String result = null;
                    // Decodes with the charset from Content-Type when one is given. Otherwise
                    // StreamReader uses UTF-8 or a byte order mark.
                    if (response.Content.Headers.ContentType.CharSet != null)
                    {
                        var stream = await content.ReadAsStreamAsync();
                        using (var reader = new StreamReader(stream, Encoding.GetEncoding(response.Content.Headers.ContentType.CharSet), true))
                        {
                            result = await reader.ReadToEndAsync();
                        }
                    }
                    else
                    {
                        var stream = await content.ReadAsStreamAsync();
                        using (var reader = new StreamReader(stream))
                        {
                            result = await reader.ReadToEndAsync();
                        }
                    }
                    if (!String.IsNullOrEmpty(result))
                    {
                        this.errorString = result;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // Takes the text from <ns:return through the end of </ns:return>. With no
                        // opening tag, posIni is -1, Substring throws, and the result is error -1.
                        int posIni = result.IndexOf("<ns:return");
                        int posFin = result.IndexOf("</ns:return>") + ("</ns:return>").Length;
                        // Dropping the ns:, ax21:, ax23: and xsi: prefixes turns, for example,
                        // <ax21:strDesEstado> into <strDesEstado>. This matches the unqualified
                        // names in EnvialiaXML.
                        String readXml = result.Substring(posIni, posFin - posIni).Replace("ns:", "").Replace("ax21:", "").Replace("ax23:", "").Replace("xsi:", "");
                        EnvialiaXML resultado = new EnvialiaXML();
                        XmlSerializer serializer = new XmlSerializer(typeof(EnvialiaXML));
                        using (TextReader reader = new StringReader(readXml))
                        {
                            resultado = (EnvialiaXML)serializer.Deserialize(reader);
                        }
                        // Only the current state comes back, so at most one event is built per
                        // update.
                        if (resultado != null)
                        {
                            try
                            {
                                // strFechaEnt is read with Spanish culture. A missing or
                                // unreadable value is ignored, and timeEstimated keeps its
                                // previous value.
                                this.timeEstimated = DateTime.Parse(resultado.fechaEstim, new CultureInfo("es"));
                            }
                            catch
                            {
                            }
                            // The reply carries no event time, so the moment of the update is used
                            // as the timestamp.
                            ClaseEstado claseEstado = new ClaseEstado(resultado.estado, DateTime.Now);
                            claseEstado.AddCaracteristics(this.nombreProv, this.pathImage, providerColorBackground, providerColorForeground, this.numSeguimiento);
                            _estados.Add(claseEstado);
                        }
                        // Called with an empty list if deserialization yields null.
                        this.CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text is placed before the saved response.
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
            {
                this.error = -2;
            }
            // Cleared whether the call succeeded, failed or was skipped.
            this.isUpdating = false;
        }

        public override Boolean IsEntregado()
        {
            // Passes entregado as the only phrase, and null as the second list, to IsDelivered.
            return this.IsDelivered(new List<string>() { "entregado" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the last stored event, rather than the first, or null when there are none.
            if (estados.Count > 0)
            {
                return estados.Last();
            }
            return null;
        }

        public List<ClaseLocation> GetLocations()
        {
            // Calls the base overload with false.
            return base.GetLocations(false);
        }
    }

    /// <summary>
    /// Target of XmlSerializer: the root element return, with strDesEstado as the state text and
    /// strFechaEnt as the estimated date, both kept as strings.
    /// </summary>
    [XmlRoot("return")]
    public class EnvialiaXML
    {
        [XmlElement("strDesEstado")]
        public String estado { get; set; }
        [XmlElement("strFechaEnt")]
        public String fechaEstim { get; set; }
    }
}
