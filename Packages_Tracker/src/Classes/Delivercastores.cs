/*
 * Tracks a freight shipment through a JSON web service instead of scraping HTML. Update sends a
 * GET request with the tracking number as the factura value and deserializes the body with
 * Newtonsoft.Json into PackageCastores. It then takes the delivery date and the delivered flag
 * from that object and turns each detallesrastro entry into a ClaseEstado for CheckEstados. The
 * delivered flag is cached in auxBool, which IsEntregado returns instead of matching keywords in
 * status text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverCastores : ClaseDeliverParser
    {
        public ClaseDeliverCastores() : base(false, false, false, false, false, false)
        {
            Initialize();
        }
        public ClaseDeliverCastores(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }
        /// <summary>
        /// urlToNavigate points to the public tracking page for the user, while Update queries a
        /// separate service host.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://www.castores.com.mx/rastreo/" + this.numSeguimiento;
            nombreProv = "Castores";
            pathImage = "ms-appx:///Assets/Icons/castores-icon.png";
            providerColorBackground = "#FFC80E0F";
            providerColorForeground = "#FFFFFFFF";

        }
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.castores.com.mx/rastreo/" + this.numSeguimiento ;
        }
        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    this.ChangeDataURL();

                    HttpClientHandler httpClientHandler = new HttpClientHandler();
                    httpClientHandler.AutomaticDecompression = DecompressionMethods.GZip;

                    // The Referer and Host headers match a request sent from the public site to
                    // the service host; gzip pairs with the handler's decompression.
                    HttpClient httpClient = new HttpClient(httpClientHandler)
                    {
                        // params
                        DefaultRequestHeaders =
                        {
                            {"Accept", "*/*" },
                            {"Accept-Encoding", "gzip" },
                            {"User-Agent", App.agent },
                            { "Referer","https://www.castores.com.mx/"},
                            { "Host","clientes.castores.com.mx"},
                            { "Connection","Keep-Alive"},
                        }
                    };
                    HttpResponseMessage response = await httpClient.GetAsync("https://clientes.castores.com.mx/WSPortal/app/services/rastrear?factura="+numSeguimiento);
                    HttpContent content = response.Content;
                    string data = null;
                    using var s = await content.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(s))
                    {
                        data = await reader.ReadToEndAsync();
                    }
                    if (!string.IsNullOrEmpty(data))
                    {
                        // Guardamos el dato de la peticion
                        this.errorString = data;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        

                        // A body that does not deserialize throws into the catch with error -1. A
                        // null result skips straight to CheckEstados with an empty list.
                        PackageCastores package = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageCastores>(data);
                        if (package != null)
                        {
                            if (!string.IsNullOrEmpty(package.fechaHoraEntrega)){
                                try
                                {
                                    // The date is parsed with Spanish culture; a failure leaves
                                    // timeEstimated unchanged.
                                    DateTimeOffset created = DateTimeOffset.Parse(package.fechaHoraEntrega, new CultureInfo("es"));
                                    this.timeEstimated = created.DateTime;
                                }
                                catch { }
                            }
                            // Any non-empty entregado value counts as delivered. auxBool keeps its
                            // previous value when package is null.
                            this.auxBool = !string.IsNullOrEmpty(package.entregado);
                            // detallesrastro must be present: a null list makes foreach throw, and
                            // the update ends with error -1 before CheckEstados.
                            foreach (CastoresDetallesRastro detalle in package.detallesrastro)
                            {
                                DateTime date = new DateTime();
                                // Date and time are joined with a space and parsed with English
                                // culture; a single unparsable entry aborts the whole update.
                                date = DateTimeOffset.Parse(detalle.fecha + " " + detalle.hora, new CultureInfo("en")).DateTime;
                                DateTime instantOfEstado = date;
                                ClaseEstado estado = new ClaseEstado(detalle.estatus, instantOfEstado);
                                estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                                _estados.Add(estado);
                            }
                        }
                        CheckEstados(_estados, manualUpdate);
                        
                    }
                }
                catch (Exception e)
                {
                    this.errorString = "ex:" + e.ToString() + Environment.NewLine + this.errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2; ;
            }
            this.isUpdating = false;
        }//Termina Update

        /// <summary>
        /// Returns the flag set by the last deserialized response rather than scanning status text.
        /// </summary>
        public override bool IsEntregado()
        {
            return auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count > 0)
            {
                var estado = estados.Last();
                return estado;
            }
            else
            {
                return null;
            }
        }

    }
    /// <summary>
    /// Shape of the service's JSON response. Newtonsoft.Json matches keys to these property names
    /// case-insensitively by default.
    /// </summary>
    public class PackageCastores
    {
        public string fechaHoraEntrega { get; set; }
        public string entregado { get; set; }
        public List<CastoresDetallesRastro> detallesrastro { get; set; }
    }
    /// <summary>
    /// One tracking event, holding status text plus separate date and time strings that Update
    /// combines before parsing.
    /// </summary>
    public class CastoresDetallesRastro
    {
        public string estatus { get; set; }
        public string hora { get; set; }
        public string fecha { get; set; }
    }


}
