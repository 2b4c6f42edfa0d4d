/*
 * Fetches a shipment's record from the provider's tracking API with a plain GET and derives three
 * things from the JSON reply. These are an estimated delivery time, a delivered flag stored in
 * auxBool, and one ClaseEstado per history entry with the entry's comment as observacion. Update
 * hands the states to CheckEstados. IsEntregado returns auxBool, and GetClaseEstadoActual returns
 * the first stored state.
 */
using Newtonsoft.Json;
using Packages_Tracker;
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
    public class ClaseDeliverShadowFax : ClaseDeliverParser
    {
        public ClaseDeliverShadowFax() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverShadowFax(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://track.shadowfax.in/track?order=new&trackingId=" + numSeguimiento;
            nombreProv = "Shadowfax";
            pathImage = "ms-appx:///Assets/Icons/shadowfax-icon.png";
            providerColorBackground = "#FFF05829";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://track.shadowfax.in/track?order=new&trackingId=" + numSeguimiento;
        }

        /// <summary>
        /// error is 0 during the run, -1 when any step throws and -2 without network; isUpdating is
        /// cleared in every case.
        /// </summary>
        public async override Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    ChangeDataURL();

                    HttpClient client = new HttpClient();
                    var httpContent = (await client.GetAsync("https://saruman.shadowfax.in/ecommerce/track/" + numSeguimiento)).Content;
                    string responseString = null;
                    var contentSub = await httpContent.ReadAsStreamAsync();
                    using (StreamReader reader = new StreamReader(contentSub))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }
                    if (!string.IsNullOrEmpty(responseString))
                    {
                        // The reply is saved so that a later exception is logged above the reply
                        // that caused it.
                        this.errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        var package = JsonConvert.DeserializeObject<PackageShadowFax>(responseString);
                        if (package != null)
                        {
                            // A missing delivery_request throws here and ends in the outer catch
                            // with error -1.
                            if (!string.IsNullOrEmpty(package.delivery_request.scheduled_date))
                            {
                                // A scheduled_date that does not parse is swallowed by the empty
                                // catch, which leaves timeEstimated as it was and lets the history
                                // still be read.
                                try
                                {
                                    var date = DateTimeOffset.Parse(package.delivery_request.scheduled_date, new CultureInfo("en"));
                                    this.timeEstimated = date.DateTime;
                                }
                                catch { }
                            }  

                            // order_status is compared in lowercase, so DELIVERED or Delivered
                            // also count; a null order_status throws and the update fails with
                            // error -1.
                            this.auxBool = package.delivery_request.order_status.ToLower() == "delivered";

                            // Each history entry becomes a state from its state text and its
                            // created_at time, read with English culture rules and stripped of its
                            // offset.
                            foreach (var histories in package.delivery_request_histories)
                            {
                                var formatDate = new DateTime();
                                var fecha = DateTimeOffset.Parse(histories.created_at, new CultureInfo("en"));
                                formatDate = fecha.DateTime;
                                var estado = new ClaseEstado(histories.state, formatDate);
                                estado.AddCaracteristics(this.nombreProv, this.pathImage, this.providerColorBackground, this.providerColorForeground, this.numSeguimiento);
                                estado.observacion = histories.comment;
                                _estados.Add(estado);
                            }
                        }
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    this.errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    this.error = -1;
                }       
            }
            else
            {
                this.error = -2;
            }

            this.isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Returns the flag set by the last reply whose order_status was read.
            return this.auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            if (estados.Count <= 0)
            {
                return null;
            }
            // Returns the first stored state, or null when none are stored.
            return estados.First();
        }
    }

    /// <summary>
    /// Binding target for the reply: delivery_request_histories feeds the state list, and
    /// delivery_request feeds the estimate and the delivered flag.
    /// </summary>
    public class PackageShadowFax
    {
        public List<ShadowFaxDeliveryRequestHistories> delivery_request_histories { get; set; }
        public ShadowFaxDeliveryRequest delivery_request { get; set; }
    }
}
