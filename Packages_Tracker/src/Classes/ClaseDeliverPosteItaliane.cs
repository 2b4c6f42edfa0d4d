/*
 * Fetches tracking events for a parcel from one of two services and turns them into ClaseEstado
 * entries. Update checks the tracking number against an SDA pattern. Matching numbers are posted
 * as a form to the SDA mobile endpoint; all others are sent as JSON to the poste.it search
 * endpoint. Each event's date is parsed, its place is geocoded with GetCoordinatesFromLugar, and
 * the list is handed to CheckEstados. GetClaseEstadoActual uses the same pattern to decide whether
 * the first or the last stored state is the current one. The small classes at the end mirror the
 * two JSON response shapes for Json.NET.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Newtonsoft.Json;

using System.Net.Http;
using System.Net;
using System;
using Packages_Tracker;
using System.Globalization;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverPosteItaliane : ClaseDeliverParser
    {
        //empty constructor is necessary to serialize the object
        public ClaseDeliverPosteItaliane() : base()
        {
            // Both constructors run Initialize, so an instance created empty for serialization
            // still gets the provider name, icon, colours and a navigation URL.
            Initialize();
        }

        //constructor with arguments
        public ClaseDeliverPosteItaliane(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The tracking number goes into the URL fragment. ChangeDataURL rebuilds the same
            // string so the URL follows any later change to numSeguimiento.
            urlToNavigate = "https://www.poste.it/cerca/index.html#/risultati-spedizioni/" + numSeguimiento;
            nombreProv = "Poste Italiane / SDA";
            pathImage = "ms-appx:///Assets/Icons/posteitaliane-icon.png";
            providerColorBackground = "#FFECDC00";
            providerColorForeground = "#FF134E9D";
        }

        /// <summary>
        /// Called at the start of every Update, so the browse URL always matches the number being
        /// queried.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.poste.it/cerca/index.html#/risultati-spedizioni/" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Clears the previous error and marks the item as updating before any network
                    // call. The outcome codes are 0 for a run with no exception, -1 when an
                    // exception is caught and -2 when there is no network.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    // GZip decompression is enabled because both branches send "Accept-Encoding:
                    // gzip", so compressed bodies are unpacked before they are read.
                    HttpClientHandler myHttpClientHandler = new HttpClientHandler
                    {
                        AutomaticDecompression = DecompressionMethods.GZip,
                    };

                    // Matches 13-character numbers in one of two forms. The first is a letter from
                    // A, E, X, K, Z, V, C or L, any letter, nine digits and "IT", for example
                    // "AB123456789IT". The second is "285", three digits, a letter and six digits,
                    // for example "285123A456789". Every alternative is anchored, so partial
                    // matches fail.
                    Regex regexSDA = new Regex("^A[A-Z][0-9]{9}IT$|^E[A-Z][0-9]{9}IT$|^X[A-Z][0-9]{9}IT$|^K[A-Z][0-9]{9}IT$|^Z[A-Z][0-9]{9}IT$|^V[A-Z][0-9]{9}IT$|^C[A-Z][0-9]{9}IT$|^L[A-Z][0-9]{9}IT$|^285[0-9]{3}[A-Z][0-9]{6}$");

                    if (regexSDA.Match(numSeguimiento).Success)
                    {
                        HttpClient myClient = new HttpClient(myHttpClientHandler);
                        myClient.DefaultRequestHeaders.Add("Accept", "application/json, text/javascript, */*; q=0.01");
                        myClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                        myClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                        myClient.DefaultRequestHeaders.Add("X-Requested-With", "it.sda.mobile");
                        // The Host header is set to the same host the POST below targets.
                        myClient.DefaultRequestHeaders.Add("Host", "m.sda.it");
                        myClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                        //Create the request message and add the content.
                        var values = new[]
                        {
                            new KeyValuePair<string, string>("operation", "doTrackingDetail"),
                            new KeyValuePair<string, string>("idSeriale", "YOUR_SDA_DEVICE_ID"),
                            new KeyValuePair<string, string>("ldv", numSeguimiento),
                        };

                        var postcontent = new FormUrlEncodedContent(values);

                        // A timestamp taken from the current time is sent as the callId query
                        // value, so each request carries a fresh id.
                        long timestamp = Converters.GetTimeStampFromDateTime(DateTime.Now, true);
                        var response = await myClient.PostAsync($"https://m.sda.it/MOBILE-WEB/serviceFrontend?callId={timestamp}", postcontent);

                        string responseString = await GetContent(response, true);
                        if (!string.IsNullOrEmpty(responseString))
                        {
                            errorString = responseString;
                            List<ClaseEstado> _estados = new List<ClaseEstado>();
                            // The SDA reply is a JSON array. Only the tracking list of the first
                            // element is read.
                            List<PackagePosteItalianeSDA> Datos = JsonConvert.DeserializeObject<List<PackagePosteItalianeSDA>>(errorString);
                            if (Datos != null && Datos.Count > 0)
                            {
                                foreach (PosteItalianeTracking Mov in Datos.First().tracking)
                                {
                                    DateTime FinalDT = new DateTime();
                                    // The date text is parsed with Italian culture rules. Taking
                                    // .DateTime keeps the wall-clock time and drops the offset.
                                    FinalDT = DateTimeOffset.Parse(Mov.data, new CultureInfo("it")).DateTime;

                                    // Each event is geocoded in turn, and the loop awaits every
                                    // lookup before moving to the next event.
                                    ClaseLocation ubicacion = await GetCoordinatesFromLugar(FinalDT, Mov.filiale);

                                    ClaseEstado ClaseAux = new ClaseEstado(Mov.descrizione, FinalDT, ubicacion);
                                    ClaseAux.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                    _estados.Add(ClaseAux);
                                }
                            }
                            // CheckEstados runs even when the reply held no events, and in that
                            // case it receives an empty list.
                            CheckEstados(_estados, manualUpdate);
                        }
                    }
                    else
                    {
                        HttpClient myClient = new HttpClient(myHttpClientHandler);
                        myClient.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                        myClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                        myClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                        myClient.DefaultRequestHeaders.Add("Referer", "https://www.poste.it/cerca/index.html");
                        myClient.DefaultRequestHeaders.Add("Origin", "https://www.poste.it");
                        myClient.DefaultRequestHeaders.Add("Host", "www.poste.it");
                        myClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                        // The JSON body is built by string concatenation, with numSeguimiento
                        // inserted as given. periodoRicerca is fixed at 1.
                        var POST = "{\"tipoRichiedente\":\"WEB\",\"codiceSpedizione\":\"" + numSeguimiento + "\",\"periodoRicerca\":1}";

                        var content = new StringContent(POST, Encoding.UTF8, "application/json");

                        //Make the call
                        var response = await myClient.PostAsync("https://www.poste.it/online/dovequando/DQ-REST/ricercasemplice", content);

                        string responseString = await GetContent(response, true);
                        if (!string.IsNullOrEmpty(responseString))
                        {
                            errorString = responseString;
                            List<ClaseEstado> _estados = new List<ClaseEstado>();
                            PackagePosteItaliane Datos = JsonConvert.DeserializeObject<PackagePosteItaliane>(errorString);
                            if (Datos != null && Datos.listaMovimenti != null)
                            {
                                foreach (PosteItalianeListaMovimenti Mov in Datos.listaMovimenti)
                                {
                                    // dataOra is divided by 1000 before conversion, for example
                                    // 1500000000000 becomes 1500000000.
                                    DateTime FinalDT = Converters.GetDateTimeFromTimeStamp(Mov.dataOra / 1000, false);

                                    string lugarAux = Mov.luogo;
                                    // An address is built from the office fields when any of them
                                    // is present. Name "A", address "B", postcode "C" and town "D"
                                    // give "A, B, C D". With an empty name, the result is "B, C
                                    // D", because separators are added only after a non-empty
                                    // prefix.
                                    if (!string.IsNullOrEmpty(Mov.denominazioneUfficio) || !string.IsNullOrEmpty(Mov.indirizzoUfficio) || !string.IsNullOrEmpty(Mov.capUfficio) || !string.IsNullOrEmpty(Mov.comuneUfficio))
                                    {
                                        string lugarAux2 = Mov.denominazioneUfficio;
                                        lugarAux2 += (string.IsNullOrEmpty(lugarAux2) ? "" : ", ") + Mov.indirizzoUfficio;
                                        lugarAux2 += (string.IsNullOrEmpty(lugarAux2) ? "" : ", ") + Mov.capUfficio;
                                        lugarAux2 += (string.IsNullOrEmpty(lugarAux2) ? "" : " ") + Mov.comuneUfficio;

                                        // Otherwise the plain luogo text from the event is used as
                                        // the place to geocode.
                                        lugarAux = !string.IsNullOrEmpty(lugarAux2) ? lugarAux2 : lugarAux;
                                    }

                                    ClaseLocation ubicacion = await GetCoordinatesFromLugar(FinalDT, lugarAux);
                                    ClaseEstado ClaseAux = new ClaseEstado(Mov.statoLavorazione, FinalDT, ubicacion);
                                    ClaseAux.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                    _estados.Add(ClaseAux);
                                }
                            }
                            CheckEstados(_estados, manualUpdate);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception text is put before whatever errorString already holds, often
                    // the raw response, so both are kept for inspection.
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            // Runs after both the network check and the try/catch, so isUpdating is cleared on
            // every path.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Delivery is decided by the shared IsDelivered helper using the single keyword
            // "consegnata".
            return IsDelivered(new List<string> { "consegnata" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Same pattern as in Update. SDA-shaped numbers treat the first stored state as
            // current, and all other numbers treat the last one as current.
            Regex regexSDA = new Regex("^A[A-Z][0-9]{9}IT$|^E[A-Z][0-9]{9}IT$|^X[A-Z][0-9]{9}IT$|^K[A-Z][0-9]{9}IT$|^Z[A-Z][0-9]{9}IT$|^V[A-Z][0-9]{9}IT$|^C[A-Z][0-9]{9}IT$|^L[A-Z][0-9]{9}IT$|^285[0-9]{3}[A-Z][0-9]{6}$");

            if (regexSDA.Match(numSeguimiento).Success)
            {
                return estados.Count > 0 ? estados.First() : null;
            }
            else
            {
                return estados.Count > 0 ? estados.Last() : null;
            }
        }

        public List<ClaseLocation> GetLocations()
        {
            // Passes false to the base overload and returns its result unchanged.
            return base.GetLocations(false);
        }

    }

    /// <summary>
    /// Json.NET target for one element of the SDA response array. Property names must match the
    /// JSON keys.
    /// </summary>
    public class PackagePosteItalianeSDA
    {
        public List<PosteItalianeTracking> tracking { get; set; }
    }

    /// <summary>
    /// One SDA event. data is date text parsed with Italian culture, and filiale is the place sent
    /// to geocoding.
    /// </summary>
    public class PosteItalianeTracking
    {
        public string descrizione { get; set; }
        public string filiale { get; set; }
        public string data { get; set; }
    }

    /// <summary>
    /// Json.NET target for the poste.it response. A missing listaMovimenti leaves the event list
    /// empty.
    /// </summary>
    public class PackagePosteItaliane
    {
        public List<PosteItalianeListaMovimenti> listaMovimenti { get; set; }
    }

    /// <summary>
    /// One poste.it event. dataOra is a number that Update divides by 1000, and the four office
    /// fields are combined into an address when any of them is set.
    /// </summary>
    public class PosteItalianeListaMovimenti
    {
        public long dataOra { get; set; }
        public string statoLavorazione { get; set; }

        public string luogo { get; set; }

        public string denominazioneUfficio { get; set; }
        public string indirizzoUfficio { get; set; }
        public string capUfficio { get; set; }
        public string comuneUfficio { get; set; }

    }
}
