/*
 * Tracks a parcel using a shipment number and a customer name. The number is split into a
 * two-character prefix and a middle part, both are POSTed as a form, and the JSON reply is read
 * into the small DTO classes after a text patch that turns a single "Evenement" object into an
 * array. DateCommande, when present and not in year 0001, becomes timeEstimated, and every event
 * becomes a ClaseEstado that is passed to CheckEstados. Error codes and flags follow the usual
 * pattern (-1 on exception, -2 without network). The current state is the first stored entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.IO;
using System.Threading.Tasks;
using System.Runtime.Serialization;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Packages_Tracker;

namespace Classes
{
    /// <summary>
    /// Root of the reply, whose shape is {"Colis":{"Colis":{...}}}, hence the two nested types.
    /// </summary>
    public class PackageRelaisColis
    {
        public RelaisColisColis1 Colis { get; set; }
    }

    public class RelaisColisColis1
    {
        public RelaisColisColis Colis { get; set; }
    }

    public class RelaisColisColis
    {
        /// <summary>
        /// Evenement is bound as a list; Update wraps a lone object in brackets before
        /// deserializing so that it still binds.
        /// </summary>
        public RelaisColisListEvenements ListEvenements { get; set; }
        public List<RelaisColisListEtapes> ListEtapes { get; set; }
        /// <summary>
        /// Kept as text and parsed by Update with French culture.
        /// </summary>
        public string DateCommande { get; set; }

    }
    public class RelaisColisListEvenements
    {
        public List<RelaisColisEvenement> Evenement { get; set; }
    }
    public class RelaisColisEvenement
    {
        /// <summary>
        /// Libelle is run through DecodeFromUnicode and Date is parsed with French culture when the
        /// states are built.
        /// </summary>
        public string Libelle { get; set; }
        public string Date { get; set; }
    }
    public class RelaisColisListEtapes
    {
        public string name { get; set; }
        public string img { get; set; }
    }

    [DataContract]
    public class ClaseDeliverRelaisColis : ClaseDeliverParser
    {

        public ClaseDeliverRelaisColis() : base(false, false, false, false, true, false)
        {
            Initialize();
        }

        /// <summary>
        /// The customer name is handed to the base together with the name "nameInitial".
        /// </summary>
        public ClaseDeliverRelaisColis(string nombre, string numSeguimiento, string nameInitial) : base(nombre, numSeguimiento, nameInitial, "nameInitial")
        {
            Initialize();
        }

        void Initialize()
        {
            urlToNavigate = "https://www.relaiscolis.com/suivi-de-colis";
            nombreProv = "Relais Colis";
            pathImage = "ms-appx:///Assets/Icons/relaiscolis-icon.png";
            providerColorBackground = "#FFC0D349";
            providerColorForeground = "#FFE61E3F";
        }
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.relaiscolis.com/suivi-de-colis";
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

                    var baseAddress = new Uri("https://www.relaiscolis.com/suivi-de-colis/index/tracking/");

                    string cultura = App.currentCulture.Substring(0, 2);

                    // For a 14-character number, seg1 is characters 0–1 and seg2 is characters
                    // 2–11, so the last two are dropped. Between 3 and 12 characters seg2 stays
                    // empty, and with 2 or fewer both stay empty.
                    string seg1 = "";
                    string seg2 = "";
                    if (!string.IsNullOrEmpty(numSeguimiento))
                    {
                        if (numSeguimiento.Length > 2)
                            seg1 = numSeguimiento.Substring(0, 2);
                        if (numSeguimiento.Length > 12)
                            seg2 = numSeguimiento.Substring(2, numSeguimiento.Length - 4);
                    }

                    var handler = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    var httpClient = new HttpClient(handler);

                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    httpClient.DefaultRequestHeaders.Add("Host", "www.relaiscolis.com");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    
                    List<KeyValuePair<string, string>> postData = new List<KeyValuePair<string, string>>
              {
                            new KeyValuePair<string, string>("codeEnseigne", seg1),
                            new KeyValuePair<string, string>("nomClient", nameInitial),
                            new KeyValuePair<string, string>("typeRecherche", "EXP"),
                            new KeyValuePair<string, string>("valeur", seg2)
              };

                    // The form carries seg1 as the shop code, nameInitial as the customer name,
                    // the fixed search type EXP, and seg2 as the value.
                    HttpContent httpContent1 = new FormUrlEncodedContent(postData);
                    HttpContent httpContentPOST = (await httpClient.PostAsync(baseAddress.ToString(), httpContent1)).Content;

                    string dataStringPost = null;
                    using (Stream stream = await httpContentPOST.ReadAsStreamAsync())
                    using (var reader = new StreamReader(stream))
                    {
                        dataStringPost = await reader.ReadToEndAsync();
                    }

                    if (!string.IsNullOrEmpty(dataStringPost))
                    {
                        // The name is recorded along with the raw reply, to help explain a failed
                        // lookup.
                        errorString = "nameInitial: " + nameInitial + Environment.NewLine + dataStringPost;

                        List<ClaseEstado> lEstados = new List<ClaseEstado>();
                        //Get the JSON
                        string dataString = dataStringPost.Substring(dataStringPost.IndexOf("\"Evenement\"") + 12);
                        // The first Substring skips the 11-character key "Evenement" with its
                        // quotes plus the colon; this one cuts at the first '}'. For
                        // "Evenement":{"Libelle":"x","Date":"y"} the result is
                        // {"Libelle":"x","Date":"y"}, which has no '[' and is replaced in the
                        // reply by [{"Libelle":"x","Date":"y"}].
                        dataString = dataString.Substring(0, dataString.IndexOf("}") + 1);
                        if (!dataString.Contains("["))
                            dataStringPost = dataStringPost.Replace(dataString, "[" + dataString + "]");
                        
                        // The patched reply is what gets deserialized, not the extracted fragment.
                        PackageRelaisColis pack = JsonConvert.DeserializeObject<PackageRelaisColis>(dataStringPost);

                        if (pack != null)
                        {
                            // An empty DateCommande, or one whose first four characters are 0001,
                            // leaves timeEstimated unchanged.
                            if (!string.IsNullOrEmpty(pack.Colis.Colis.DateCommande) && pack.Colis.Colis.DateCommande.Substring(0, 4) != "0001")
                            {
                                DateTimeOffset datetimeFinal;
                                if (!string.IsNullOrEmpty(pack.Colis.Colis.DateCommande))
                                {
                                    datetimeFinal = DateTimeOffset.Parse(pack.Colis.Colis.DateCommande, new CultureInfo("fr"));
                                    timeEstimated = datetimeFinal.DateTime;
                                }
                            }

                            // A missing Colis or ListEvenements throws NullReferenceException
                            // here, which becomes error -1.
                            foreach (RelaisColisEvenement eve in pack.Colis.Colis.ListEvenements.Evenement)
                            {
                                DateTime dTime = new DateTime();
                                dTime = DateTimeOffset.Parse(eve.Date, new CultureInfo("fr")).DateTime;

                                ClaseEstado ce = new ClaseEstado(DecodeFromUnicode(eve.Libelle), dTime);
                                ce.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                lEstados.Add(ce);

                            }
                        }

                        // CheckEstados runs even when pack is null, in which case it receives an
                        // empty list.
                        CheckEstados(lEstados, manualUpdate);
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
            // Delivery is decided by the French phrase "votre colis est livré".
            return IsDelivered(new List<string>() { "votre colis est livré" }, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns the first stored state, or null when estados is empty.
            if (estados.Count > 0)
                return estados.First();
            return null;
        }
    }
}
