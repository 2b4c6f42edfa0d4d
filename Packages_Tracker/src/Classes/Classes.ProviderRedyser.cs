/*
 * Tracks a parcel by shipment number and postcode with two requests on one HttpClient. A form POST
 * returns a token, which is cut out of the response text, and a GET then sends the postcode, the
 * number and that token. The HTML from the GET is scanned block by block, and each block gives a
 * date and a bold status text for a ClaseEstado. The parsed list goes to CheckEstados, and error,
 * isUpdating and isUpdated follow the same pattern as the other providers: 0 on start, -1 on
 * exception and -2 without a network. The current state is the last one stored.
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
using Packages_Tracker;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverRedyser : ClaseDeliverParser
    {

        public ClaseDeliverRedyser() : base(true, false, false, false, false, false)
        {
            Initialize();
        }

        /// <summary>
        /// The postcode is handed to the base together with the name "codPostal".
        /// </summary>
        public ClaseDeliverRedyser(string nombre, string numSeguimiento, string codPostal) : base(nombre, numSeguimiento, codPostal, "codPostal")
        {
            Initialize();
        }

        void Initialize()
        {
            urlToNavigate = "http://www.redyser.com/seguimiento";
            nombreProv = "Redyser";
            pathImage = "ms-appx:///Assets/Icons/redyser-icon.png";
            providerColorBackground = "#FF78B41E";
            providerColorForeground = "#FF000000";
        }
        public override void ChangeDataURL()
        {
            urlToNavigate = "http://www.redyser.com/seguimiento";
        }

        public async override Task Update(bool manualUpdate = false)
        {
            // Without a network no request is made and error becomes -2; isUpdating is still
            // cleared at the end.
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;

                    ChangeDataURL();

                    // One client serves both the token POST and the tracking GET, so its default
                    // headers apply to both.
                    var handlerPost = new HttpClientHandler() { AutomaticDecompression = DecompressionMethods.GZip };
                    var httpClientPost = new HttpClient(handlerPost);

                    httpClientPost.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClientPost.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    httpClientPost.DefaultRequestHeaders.Add("Host", "www.redyser.com");
                    httpClientPost.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    //First Post
                    List<KeyValuePair<string, string>> postData = new List<KeyValuePair<string, string>>
              {
                new KeyValuePair<string, string>("ap", "portal"),
                new KeyValuePair<string, string>("m", "seguimiento"),
                new KeyValuePair<string, string>("a", "busqueda"),
                new KeyValuePair<string, string>("v", "3"),
                new KeyValuePair<string, string>("red", "0"),
                new KeyValuePair<string, string>("pais", "ES"),
                new KeyValuePair<string, string>("postal_postal", codPostal),
                new KeyValuePair<string, string>("expedicion", numSeguimiento)
              };

                    // The form sends the postcode and the shipment number; every other field is a
                    // fixed value.
                    HttpContent httpContent1 = new FormUrlEncodedContent(postData);
                    HttpContent httpContentPOST = (await httpClientPost.PostAsync("http://www.redyser.com/index.php", httpContent1)).Content;

                    string dataStringPost = null;
                    using (Stream stream = await httpContentPOST.ReadAsStreamAsync())
                    using (var reader = new StreamReader(stream))
                    {
                        dataStringPost = await reader.ReadToEndAsync();
                    }
                    // If the POST body is empty the token stays empty, and the GET below is still
                    // sent with an empty token.
                    string token = "";

                    // Find token
                    if (!string.IsNullOrEmpty(dataStringPost))
                    {
                        // Trace for a body containing "token":"abc": the cut starts at the first
                        // "token", skips the colon and the next character, then stops at the
                        // following quote, leaving abc. If "token" is absent, IndexOf returns -1,
                        // Substring throws and error becomes -1.
                        token = dataStringPost.Substring(dataStringPost.IndexOf("token"));
                        token = token.Substring(token.IndexOf(":") + 2);
                        token = token.Substring(0, token.IndexOf("\""));
                    }

                    // SECOND GET: using the token
                    HttpContent httpContent = (await httpClientPost.GetAsync("http://www.redyser.com/api/portal/seguimiento?red=0&postal_postal=" + codPostal + "&expedicion=" + numSeguimiento + "&token="+token+"&div=seguimiento")).Content;

                    // This body comes from the GET that carries the token, not from the POST.
                    string dataString = null;
                    using (Stream stream = await httpContent.ReadAsStreamAsync())
                    using (var reader = new StreamReader(stream))
                    {
                        dataString = await reader.ReadToEndAsync();
                    }
                    if (!string.IsNullOrEmpty(dataString))
                    {
                        // The raw response is kept so that a later exception is written in front
                        // of it.
                        errorString = dataString;
                        List<ClaseEstado> lEstados = new List<ClaseEstado>();

                        // A separate copy is cut down block by block while dataString stays whole.
                        string dataONstring = dataString.Substring(0);

                        int estadoPos = dataONstring.IndexOf("coloreado col-md-12");
                        while (estadoPos != -1)
                        {
                            // Each pass starts at a block marker, reads the first col-md-3 div as
                            // the date, then the first strong element as the status.
                            dataONstring = dataONstring.Substring(estadoPos);
                            DateTime dTime = new DateTime();
                            string Fecha = "";
                            dataONstring = dataONstring.Substring(dataONstring.IndexOf("col-md-3"));
                            dataONstring = dataONstring.Substring(dataONstring.IndexOf(">") + 1);
                            Fecha = dataONstring.Substring(0, dataONstring.IndexOf("</div>")).Trim();
                            // An empty date cell leaves dTime at the default DateTime; otherwise
                            // the text is parsed with Spanish culture.
                            if (!string.IsNullOrEmpty(Fecha))
                                dTime = DateTimeOffset.Parse(Fecha, new CultureInfo("es")).DateTime;

                            dataONstring = dataONstring.Substring(dataONstring.IndexOf("<col-md-8") + 1);
                            // When a "+1" search finds nothing, -1 plus 1 is 0 and the string
                            // stays unchanged, so the search for the strong tag still runs from
                            // the current point.
                            dataONstring = dataONstring.Substring(dataONstring.IndexOf("<strong") + 1);
                            dataONstring = dataONstring.Substring(dataONstring.IndexOf(">") + 1);

                            // The status text is passed through EncodeHTML before it is stored.
                            ClaseEstado ce = new ClaseEstado(EncodeHTML(dataONstring.Substring(0, dataONstring.IndexOf("</strong>")).Trim()), dTime);
                            ce.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            lEstados.Add(ce);

                            // Searching after the strong tag keeps the block just read from being
                            // found again.
                            estadoPos = dataONstring.IndexOf("coloreado col-md-12");
                        }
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
            // Delivery is decided by the keyword "entregado".
            return IsDelivered(new List<string>() { "entregado" }, null);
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
