/*
 * Fetches tracking events for a parcel from the Bring tracking JSON API with a single GET and
 * turns them into ClaseEstado entries. Update picks a response language from the app culture,
 * reads the body as a string and reads only the first consignment's first package. While looping
 * over events, it strips anchor markup from descriptions, geocodes "city, countryCode" and records
 * in the shared auxBool flag whether any event has status "DELIVERED". IsEntregado returns that
 * flag, so it reflects the most recent parse. The current state is the first one stored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

using Newtonsoft.Json;

using System.Net.Http;
using System.Net;
using System;
using Packages_Tracker;
using System.IO;
using System.Globalization;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverPostenNorge : ClaseDeliverParser
    {
        //empty constructor is necessary to serialize the object
        public ClaseDeliverPostenNorge() : base()
        {
            // Both constructors call Initialize, so an instance made for serialization also gets
            // the provider fields and URL.
            Initialize();
        }

        //constructor with arguments
        public ClaseDeliverPostenNorge(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Browse URL for the tracking number; ChangeDataURL repeats this so it tracks number
            // changes.
            urlToNavigate = "https://sporing.bring.no/sporing/" + numSeguimiento;
            nombreProv = "Posten Norge / Bring";
            pathImage = "ms-appx:///Assets/Icons/postennorge-icon.png";
            providerColorBackground = "#FF69BC46";
            providerColorForeground = "#FFBCBDBF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://sporing.bring.no/sporing/" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Resets the outcome codes: 0 for a run with no exception, -1 for a caught
                    // exception and -2 for no network.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();

                    HttpClientHandler myHttpClientHandler = new HttpClientHandler
                    {
                        AutomaticDecompression = DecompressionMethods.GZip,
                    };

                    HttpClient myClient = new HttpClient(myHttpClientHandler);

                    myClient.DefaultRequestHeaders.Add("Accept", "application/json");
                    myClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    myClient.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    myClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    myClient.DefaultRequestHeaders.Add("X-Bring-Client-URL", "");
                    // The API key and user id are sent as request headers on every call.
                    myClient.DefaultRequestHeaders.Add("X-MyBring-API-Key", "YOUR_MYBRING_API_KEY");
                    myClient.DefaultRequestHeaders.Add("X-MyBring-API-Uid", "tracker.user@mail.example");

                    // Takes the first two characters of the app culture, so App.currentCulture
                    // needs at least two characters. Otherwise Substring throws and the catch sets
                    // error to -1.
                    string langAux = App.currentCulture.Substring(0, 2);
                    // Maps the culture to a language the API is asked for. "sv" stays "sv", "nn"
                    // or "no" become "no", and "da" becomes "dk". Anything else, such as "nb" from
                    // "nb-NO", falls back to "en".
                    switch (langAux.ToLower())
                    {
                        case "sv":
                            langAux = "sv";
                            break;
                        case "nn":
                        case "no":
                            langAux = "no";
                            break;
                        case "da":
                            langAux = "dk";
                            break;
                        default:
                            langAux = "en";
                            break;
                    }

                    var response = await myClient.GetAsync("https://tracking.bring.com/api/v2/tracking.json?lang=" + langAux + "&q=" + numSeguimiento);
                    HttpContent content = response.Content;
                    string responseString = null;

                    // The body is read as a stream and then read to the end with a StreamReader.
                    using (Stream receiveStream = await content.ReadAsStreamAsync())
                    {
                        using (StreamReader readStream = new StreamReader(receiveStream))
                        {
                            responseString = await readStream.ReadToEndAsync();
                        }
                    }

                    if (!string.IsNullOrEmpty(responseString))
                    {
                        errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();
                        // auxBool is cleared before parsing, so a delivered flag from an earlier
                        // update does not carry over once a non-empty reply arrives.
                        auxBool = false;
                        PackagePostenNorge Datos = JsonConvert.DeserializeObject<PackagePostenNorge>(errorString);
                        // Only the first consignment and its first package are used. Any other
                        // consignments or packages in the reply are ignored.
                        if (Datos != null && Datos.consignmentSet.Count > 0 && Datos.consignmentSet[0].packageSet.Count > 0)
                        {
                            foreach (PostenNorgeEventSet Mov in Datos.consignmentSet[0].packageSet[0].eventSet)
                            {
                                // The status match is exact and case-sensitive. Once any event is
                                // "DELIVERED", the flag stays true for the rest of the loop.
                                auxBool = auxBool || Mov.status == "DELIVERED";
                                DateTime FinalDT = new DateTime();
                                // dateIso is parsed with the current culture, and .DateTime keeps
                                // the wall-clock time without applying the offset.
                                FinalDT = DateTimeOffset.Parse(Mov.dateIso, CultureInfo.CurrentCulture).DateTime;

                                ClaseEstado ClaseAux;
                                string auxStr;
                                // Replaces the first link in a description with its inner text.
                                // "Ready at <a href="u">Store</a>" becomes "Ready at Store". Text
                                // after "</a>" is dropped.
                                if (Mov.description.Contains("<a"))
                                {
                                    auxStr = Mov.description.Substring(0, Mov.description.IndexOf("<a")).Trim();
                                    string auxStr2 = Mov.description.Substring(Mov.description.IndexOf("<a") + 1);
                                    auxStr2 = auxStr2.Substring(auxStr2.IndexOf(">") + 1);
                                    auxStr2 = auxStr2.Substring(0, auxStr2.IndexOf("</a>")).Trim();

                                    Mov.description = auxStr + " " + auxStr2;
                                }
                                
                                // Geocodes "city, countryCode" when a city is present, otherwise
                                // an empty string.
                                ClaseLocation ubicacion = await GetCoordinatesFromLugar(FinalDT, string.IsNullOrEmpty(Mov.city) ? "" : Mov.city + ", " + Mov.countryCode);
                                ClaseAux = new ClaseEstado(Mov.description, FinalDT, ubicacion);
                                ClaseAux.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                                _estados.Add(ClaseAux);
                            }
                        }

                        // Called even when no events were found, passing an empty list.
                        CheckEstados(_estados, manualUpdate);
                    }
                }
                catch (Exception ex)
                {
                    // The exception text goes before whatever errorString already held, usually
                    // the raw JSON reply.
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            // Reached on every path, so the updating flag is always cleared.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            // Depends on Update having run. Before any successful parse, it returns whatever
            // auxBool already holds.
            return auxBool;
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // The first stored state is taken as current.
            return estados.Count > 0 ? estados.First() : null;
        }

    }
    /// <summary>
    /// Json.NET target for the reply. Nesting is consignmentSet, then packageSet, then eventSet,
    /// and only index 0 at each level is read.
    /// </summary>
    public class PackagePostenNorge
    {
        public List<PostenNorgeConsignmentSet> consignmentSet { get; set; }
    }

    public class PostenNorgeConsignmentSet
    {
        public List<PostenNorgePackageSet> packageSet { get; set; }
    }

    public class PostenNorgePackageSet
    {
        public List<PostenNorgeEventSet> eventSet { get; set; }
    }

    /// <summary>
    /// One tracking event. description may contain an anchor tag, and status is compared with
    /// "DELIVERED".
    /// </summary>
    public class PostenNorgeEventSet
    {
        public string description { get; set; }
        public string countryCode { get; set; }
        public string city { get; set; }
        public string dateIso { get; set; }
        public string status { get; set; }
    }
}
