/*
 * Fetches a shipment's tracking page from the carrier's public site and turns it into a single
 * status entry. Update first checks the network, then makes a GET to the tracking page and POSTs
 * the tracking form. It follows the redirect by hand, reads the HTML, and pulls out the estimated
 * delivery date and the current status row. The resulting ClaseEstado goes to CheckEstados. The
 * error field ends at 0 when no exception occurs, -1 after an exception and -2 with no network,
 * and isUpdating is cleared on every path.
 */
using Microsoft.Graph.RoleManagement.DirectoryNamespace.RoleEligibilityScheduleRequests;
using Microsoft.Maui.Networking;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using static System.Net.WebRequestMethods;

namespace Classes
{
    [System.Runtime.Serialization.DataContract]
    public class ClaseDeliverHolland : ClaseDeliverParser
    {
        /// <summary>
        /// Both constructors end in Initialize, so the provider identity fields are set whichever
        /// base constructor ran.
        /// </summary>
        public ClaseDeliverHolland() : base(false, false, false, false, false, false) 
        {
            Initialize();
        }

        public ClaseDeliverHolland(string nombre, string numSeguimiento) : base (nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// These provider values are later copied onto every status entry through AddCaracteristics
        /// in Update.
        /// </summary>
        private void Initialize() 
        { 
            urlToNavigate = "http://www.hollandregional.com";
            nombreProv = "Holland";
            pathImage = "ms-appx:///Assets/Icons/holland-icon.png";
            providerColorBackground = "#FF0C4DA2";
            providerColorForeground = "#FFF58220";
        }

        /// <summary>
        /// The address is reset to the same home page every time and does not include the tracking
        /// number.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.hollandregional.com";
        }


        public override async Task Update(bool manualUpdate = false)
        {
            // With no network, no request is made and only error (-2) and isUpdating change.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Flags are reset before any request, so a failure partway through still
                    // leaves error set by the catch block.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    // Gzip decompression here handles the gzip encoding that the Accept-Encoding
                    // header below asks for.
                    HttpClientHandler handler = new HttpClientHandler();
                    handler.AutomaticDecompression = DecompressionMethods.GZip;

                    // With redirects off, the POST's redirect reply is returned as is, and its
                    // Location header is joined to the host by hand for the final GET.
                    handler.AllowAutoRedirect = false; // False to maintain session
                    HttpClient client = new HttpClient(handler);
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                    // The explicit Host header matches the host used in every URL below.
                    client.DefaultRequestHeaders.Add("Host", "public.hollandregional.com");
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    /* Get request */
                    HttpResponseMessage response = await client.GetAsync("http://public.hollandregional.com/shipmentStatus/Track");

                    /* Post request */
                    client.DefaultRequestHeaders.Add("Referer", "http://public.hollandregional.com/shipmentStatus");
                    // Referer and Origin are added after the first GET, so only the POST and the
                    // redirect GET carry them.
                    client.DefaultRequestHeaders.Add("Origin", "http://public.hollandregional.com");

                    // Only proNumber carries the tracking number. FormUrlEncodedContent writes
                    // every pair in order, so repeated keys are each sent as separate fields.
                    var values = new[]
                    {
                        new KeyValuePair<string, string>("carrier", "USFHolland"),
                        new KeyValuePair<string, string>("trackType", "H"),
                        new KeyValuePair<string, string>("zipType", "D"),
                        new KeyValuePair<string, string>("PO", ""),
                        new KeyValuePair<string, string>("ZP", ""),
                        new KeyValuePair<string, string>("mode", "iframe"),
                        new KeyValuePair<string, string>("action", ""),
                        new KeyValuePair<string, string>("rdbolpo", "0"),
                        new KeyValuePair<string, string>("proNumber", numSeguimiento),
                        new KeyValuePair<string, string>("btnTrackPRO", "Track It"),
                        new KeyValuePair<string, string>("poNumber1", ""),
                        new KeyValuePair<string, string>("poNumber1", ""),
                        new KeyValuePair<string, string>("poNumber1", ""),
                        new KeyValuePair<string, string>("poNumber1", ""),
                        new KeyValuePair<string, string>("poNumber1", ""),
                        new KeyValuePair<string, string>("poNumber1", ""),
                        new KeyValuePair<string, string>("poNumber1", ""),
                        new KeyValuePair<string, string>("poNumber1", ""),
                        new KeyValuePair<string, string>("poNumber1", ""),
                        new KeyValuePair<string, string>("poNumber1", ""),
                        new KeyValuePair<string, string>("poNumber1", ""),
                        new KeyValuePair<string, string>("zip1", "ZIP/Postal"),
                        new KeyValuePair<string, string>("zip1", "ZIP/Postal"),
                        new KeyValuePair<string, string>("zip1", "ZIP/Postal"),
                        new KeyValuePair<string, string>("zip1", "ZIP/Postal"),
                        new KeyValuePair<string, string>("zip1", "ZIP/Postal"),
                        new KeyValuePair<string, string>("zip1", "ZIP/Postal"),
                        new KeyValuePair<string, string>("zip1", "ZIP/Postal"),
                        new KeyValuePair<string, string>("zip1", "ZIP/Postal"),
                        new KeyValuePair<string, string>("zip1", "ZIP/Postal"),
                        new KeyValuePair<string, string>("zip1", "ZIP/Postal"),
                        new KeyValuePair<string, string>("zip1", "ZIP/Postal"),
                        new KeyValuePair<string, string>("poNumber", ""),
                        new KeyValuePair<string, string>("bolNumber", ""),
                        new KeyValuePair<string, string>("zip", "")
                    };

                    FormUrlEncodedContent content = new FormUrlEncodedContent(values);

                    // If the POST reply has no Location header, Headers.Location is null and the
                    // redirect GET throws, which the catch block records as error -1.
                    response = await client.PostAsync("http://public.hollandregional.com/shipmentStatus/Track", content);


                    /* Get at redirect url */
                    response = await client.GetAsync("http://public.hollandregional.com"+ response.Headers.Location.OriginalString);

                    var responseContent = response.Content;



                    string responseString = null;
                    // StreamReader decodes the body using its default encoding detection, and the
                    // using blocks dispose the reader and stream before parsing.
                    using (var stream = await responseContent.ReadAsStreamAsync())
                    using (var reader = new System.IO.StreamReader(stream))
                    {
                        responseString = await reader.ReadToEndAsync();
                    }


                    // An empty body parses nothing, leaves error at 0 and does not call
                    // CheckEstados.
                    if (!string.IsNullOrEmpty(responseString))
                    {
                        // The raw HTML is kept so that, if parsing later throws, the catch block
                        // puts the exception text in front of it.
                        errorString = responseString;

                        
                        
                        List<ClaseEstado> assignments = new List<ClaseEstado>();


                        if (responseString.Contains("Standard Delivery"))
                        {
                            // The slice starts at the label, then moves just past the next
                            // "<span". The following IndexOf(">") skips to the end of that tag,
                            // and the text up to "</span>" is taken with every space removed.
                            var estGen = responseString.Substring(responseString.IndexOf("Standard Delivery"));
                            estGen = estGen.Substring(estGen.IndexOf("<span") + 1);
                            estGen = estGen.Substring(estGen.IndexOf(">") + 1);
                            estGen = estGen.Substring(0, estGen.IndexOf("</span>")).Replace(" ","");

                            //timeEstimated
                            if (!string.IsNullOrEmpty(estGen))
                            {
                                // A value that the English culture cannot parse throws
                                // FormatException, and the whole update ends as error -1.
                                DateTimeOffset fechaEstimada = DateTimeOffset.Parse(estGen, new CultureInfo("en"));
                                timeEstimated = fechaEstimada.DateTime;
                            }


                        }


                        // The last "Current Status" is used, and +1 drops its first character. If
                        // the label is missing, LastIndexOf gives -1, so the search starts at 0
                        // over the whole page.
                        var response2 = responseString.Substring(responseString.LastIndexOf("Current Status")+1);

                        DateTime myDate = new DateTime();
                        string estado = "";

                        // The status text is the content of the first td cell after the label,
                        // trimmed.
                        response2 = response2.Substring(response2.IndexOf("<td") + 1);
                        response2 = response2.Substring(response2.IndexOf(">") + 1);
                        response2 = response2.Substring(0, response2.IndexOf("</td>")).Trim();

                        //Single line
                        if (response2.Contains("at"))
                        {
                            var response3 = DeleteBlankSpaces(response2.Replace("at", ""));
                            estado = response3.Substring(0, response3.LastIndexOf(" "));
                            estado = estado.Substring(0, estado.LastIndexOf(" ")).Trim();
              
                        }
                        else
                        {
                            // Only the last space-separated token is dropped as the date. A cell
                            // with no space gives LastIndexOf -1, so Substring throws and the
                            // update ends in the catch block.
                            estado = response2.Substring(0, response2.LastIndexOf(" "));
                        }

                        // The date text is the cell with the status text and every "at" removed,
                        // trimmed and parsed with the English culture.
                        DateTimeOffset fecha = DateTimeOffset.Parse(response2.Replace(estado, "").Replace("at","").Trim(), new CultureInfo("en"));
                        myDate = fecha.DateTime;
                   
                       
                        // Each successful update builds exactly one status entry from the
                        // current-status cell.
                        ClaseEstado nuevoEstado = new ClaseEstado(estado, myDate);
                        nuevoEstado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground
                            , numSeguimiento);


                        assignments.Add(nuevoEstado);


                        // CheckEstados receives the one-element list together with manualUpdate.
                        CheckEstados(assignments, manualUpdate);
                      



                    }
                }
                catch (Exception ex)
                {
                    // New exception text is placed in front of whatever errorString already held,
                    // such as the page HTML.
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                error = -2;
            }
            // This runs after the success, exception and no-network paths alike.
            isUpdating = false;
        }

        public override bool IsEntregado()
        {
            List<string> cond1 = new List<string>();

            cond1.Add("delivered");
            // "delivered" is the only keyword passed, with null as the second argument.
            return IsDelivered(cond1, null);
        }

        public override ClaseEstado GetClaseEstadoActual()
        {

            // The first element of estados is returned as the current state, or null when the list
            // is empty.
            if (estados.Count > 0)
            {
                return estados.First();
            }

            return null;
        }
    }
}
