/*
 * Tracks a CTT object through a chain of five GET requests and one POST that follow the site's own
 * page scripts. A single HttpClient serves every step, and its default headers are swapped between
 * steps so that Accept, Referer and finally X-CSRFToken suit each request. The detail page names a
 * script that holds a CSRF token. A version-info call then gives a module token, a module-info
 * call gives the suffix of the page script, and that script gives an API version for the POST
 * body. The JSON answer is read through the small PackageCTT classes into ClaseEstado objects and
 * handed to CheckEstados.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverCTT : ClaseDeliverParser
    {
        public ClaseDeliverCTT() : base(false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverCTT(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The tracking number goes into both ObjectCodeInput and SearchInput; the first GET in
            // Update uses this same address.
            urlToNavigate = "https://appserver.ctt.pt/CustomerArea/PublicArea_Detail?ObjectCodeInput=" + numSeguimiento + "&SearchInput=" + numSeguimiento;
            nombreProv = "CTT";
            pathImage = "ms-appx:///Assets/Icons/ctt-icon.png";
            providerColorBackground = "#FFE00024";
            providerColorForeground = "#FFFFFFFF";
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://appserver.ctt.pt/CustomerArea/PublicArea_Detail?ObjectCodeInput=" + numSeguimiento + "&SearchInput=" + numSeguimiento;
        }

        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // error is reset to 0 at the start. An empty response at any checked step just
                    // falls out of the nested ifs with error still 0 and without calling
                    // CheckEstados. A failed string search throws instead and sets error to -1.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;


                    // GZip decompression matches the Accept-Encoding gzip header added below, so
                    // gzip bodies reach GetContent already expanded.
                    HttpClientHandler handler = new(); handler.AutomaticDecompression = DecompressionMethods.GZip;
                    HttpClient httpClient = new(handler);

                    // First Get
                    httpClient.DefaultRequestHeaders.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8,application/signed-exchange;v=b3;q=0.9");
                    httpClient.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    httpClient.DefaultRequestHeaders.Add("User-Agent", Packages_Tracker.App.agent);
                    httpClient.DefaultRequestHeaders.Add("Referer", "https://www.ctt.pt/");
                    httpClient.DefaultRequestHeaders.Add("Connection", "Keep-Alive");

                    HttpResponseMessage response = await httpClient.GetAsync("https://appserver.ctt.pt/CustomerArea/PublicArea_Detail?ObjectCodeInput=" + numSeguimiento + "&SearchInput=" + numSeguimiento);
                    string content = await GetContent(response);
                    if (!string.IsNullOrEmpty(content))
                    {
                        // Second Get
                        string OutSystems = content.Substring(content.IndexOf("OutSystems.js"));
                        // Together with the line above, this keeps the text from the script marker
                        // up to the next quote followed by ">". The result is the script path
                        // relative to /scripts/, including anything after the file name. A missing
                        // marker makes Substring throw and ends the update with error -1.
                        OutSystems = OutSystems.Substring(0, OutSystems.IndexOf("\">"));

                        // Accept and Referer are removed before being added again because Add on
                        // request headers appends another value instead of replacing the old one.
                        // The Referer now names the detail page.
                        httpClient.DefaultRequestHeaders.Remove("Accept");
                        httpClient.DefaultRequestHeaders.Remove("Referer");
                        httpClient.DefaultRequestHeaders.Add("Accept", "*/*");
                        httpClient.DefaultRequestHeaders.Add("Referer", "https://appserver.ctt.pt/CustomerArea/PublicArea_Detail?ObjectCodeInput=" + numSeguimiento + "&SearchInput=" + numSeguimiento);
                        response = await httpClient.GetAsync("https://appserver.ctt.pt/CustomerArea/scripts/" + OutSystems);
                        content = await GetContent(response);
                        if (!string.IsNullOrEmpty(content))
                        {
                            // The token is the first quoted string after the last occurrence of
                            // "e.AnonymousCSRFToken" in the script. It is sent later as the
                            // X-CSRFToken header of the POST.
                            string csrfToken = content.Substring(content.LastIndexOf("e.AnonymousCSRFToken"));
                            csrfToken = csrfToken.Substring(csrfToken.IndexOf("\"") + 1);
                            csrfToken = csrfToken.Substring(0, csrfToken.IndexOf("\""));

                            httpClient.DefaultRequestHeaders.Remove("Accept");
                            httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
                            // The current UTC time, turned into a timestamp by
                            // GetTimeStampFromDateTime, forms the whole query string of the
                            // version-info request.
                            string timeNow = Packages_Tracker.Converters.GetTimeStampFromDateTime(DateTime.UtcNow).ToString();

                            // Third Get
                            response = await httpClient.GetAsync("https://appserver.ctt.pt/CustomerArea/moduleservices/moduleversioninfo?" + timeNow);
                            string content3 = await GetContent(response);
                            string token = string.Empty;
                            if (!string.IsNullOrEmpty(content3))
                            {
                                // Extracts the value of versionToken: skip to the key, then to the
                                // next colon, then take the text between the next two quotes. For
                                // a body like {"versionToken":"abc"} this yields abc.
                                token = content3.Substring(content3.IndexOf("versionToken"));
                                token = token.Substring(token.IndexOf(":"));
                                token = token.Substring(token.IndexOf("\"") + 1);
                                token = token.Substring(0, token.IndexOf("\""));
                            }

                            // Without a version token the remaining steps are skipped and nothing
                            // is stored, while error stays 0.
                            if (!string.IsNullOrEmpty(token))
                            {
                                // Fourth Get
                                response = await httpClient.GetAsync("https://appserver.ctt.pt/CustomerArea/moduleservices/moduleinfo?" + token);
                                // This body is not tested for emptiness. An empty or missing body
                                // makes the search below throw, and the catch turns that into
                                // error -1.
                                string content4 = await GetContent(response);

                                // The quoted value after "PublicArea_Detail.mvc" and its colon is
                                // appended right after ".mvc.js" in the fifth GET, with no
                                // separator added.
                                string PublicArea = content4.Substring(content4.IndexOf("PublicArea_Detail.mvc"));
                                PublicArea = PublicArea.Substring(PublicArea.IndexOf(":"));
                                PublicArea = PublicArea.Substring(PublicArea.IndexOf("\"") + 1);
                                PublicArea = PublicArea.Substring(0, PublicArea.IndexOf("\""));

                                httpClient.DefaultRequestHeaders.Remove("Accept");
                                httpClient.DefaultRequestHeaders.Add("Accept", "*/*");

                                // Fith Get
                                response = await httpClient.GetAsync("https://appserver.ctt.pt/CustomerArea/scripts/CustomerArea.CustomerArea.PublicArea_Detail.mvc.js" + PublicArea);
                                string content5 = await GetContent(response);

                                // apiVersion is the first quoted string after the first comma that
                                // follows the last "DataActionGetObjectEventsByInputObjectCode" in
                                // the script. It pairs with token in the versionInfo part of the
                                // POST body.
                                string version = content5.Substring(content5.LastIndexOf("DataActionGetObjectEventsByInputObjectCode"));
                                version = version.Substring(version.IndexOf(","));
                                version = version.Substring(version.IndexOf("\"") + 1);
                                version = version.Substring(0, version.IndexOf("\""));

                                httpClient.DefaultRequestHeaders.Remove("Accept");
                                httpClient.DefaultRequestHeaders.Add("Accept", "application/json");
                                // From here the client asks for JSON and also sends the CSRF token
                                // taken in the second step.
                                httpClient.DefaultRequestHeaders.Add("X-CSRFToken", csrfToken);

                                // The body copies the page's own screen state, mostly with empty
                                // or default values. Only moduleVersion, apiVersion and the four
                                // fields InputVar, ObjectsToSearch, ObjectCodeInput and
                                // SearchInput are filled in, and those four all get
                                // numSeguimiento.
                                HttpContent httpContent = new StringContent("{\"versionInfo\":{\"moduleVersion\":\"" + token + "\",\"apiVersion\":\"" + version + "\"},\"viewName\":\"CustomerArea.PublicArea_Detail\",\"screenData\":{\"variables\":{\"ObjectEvents\":{\"ObjectCode\":\"\",\"ObjectImageURL\":\"\",\"ObjectSenderUrl\":\"\",\"ObjectSenderUrlSmall\":\"\",\"RelabelObjectCode\":\"\",\"ObjectName\":\"\",\"IsTracked\":false,\"Found\":false,\"CustomsPurposes\":false,\"Sender\":\"\",\"SenderCountryCode\":\"\",\"Recipient\":\"\",\"RecipientCountryCode\":\"\",\"RecipientAddress\":\"\",\"RecipientPostalCodeAndTown\":\"\",\"RecipientTimeSlot\":\"\",\"UserEmailMatch\":false,\"UserPhoneMatches\":false,\"IsLocker\":false,\"LockerName\":\"\",\"ClearanceDate\":\"1900-01-01T00:00:00\",\"DeliveryTimeSlot\":\"\",\"DeliveryDeadlineEnd\":\"1900-01-01T00:00:00\",\"CTTObject\":false,\"CarrierID\":0,\"ContractNumber\":\"\",\"ClientNumber\":\"\",\"FollowObject_Status\":0,\"SenderLogo\":0,\"IsOpenStory\":false,\"Events\":{\"List\":[],\"EmptyListItem\":{\"DateTime\":\"1900-01-01T00:00:00\",\"DateMonthText\":\"\",\"State\":\"\",\"StateId\":0,\"Event\":\"\",\"EventCode\":\"\",\"EventColorType\":0,\"Local\":\"\",\"Situation\":\"\",\"Reason\":\"\",\"Progress\":0,\"PointCode\":\"\",\"ReceptorName\":\"\",\"LockerName\":\"\",\"WithdrawalDate\":\"1900-01-01\",\"WithdrawalDateMonthText\":\"\",\"TypeOfTimelineEvent\":0}},\"SpecialServices\":{\"List\":[],\"EmptyListItem\":{\"Description\":\"\",\"Value\":\"\",\"SepId\":\"\",\"IsPaymentOnDestination\":false}},\"JoinedDeliveries\":{\"JoinedDeliveryId\":\"\",\"IsPrincipalCode\":false},\"RelatedObjects\":{\"List\":[],\"EmptyListItem\":{\"backObjectId\":\"\",\"ers\":\"\",\"originalBackObjectId\":\"\",\"originalErsnObj\":\"\",\"originalReturnObjectId\":\"\",\"return\":\"\",\"originalReturnObjectd\":\"\"}}},\"IsPopupVisible\":false,\"PopupObjectNumber\":\"\",\"PopupObjectName\":\"\",\"IsTracked\":false,\"ShowS10Code\":false,\"IsClickedLocal\":false,\"PaymentOnDeliveryList\":\"\",\"ObjectsLength\":-1,\"ShowMenu\":false,\"DisableButton\":false,\"DisableButton_Save\":false,\"BreadCrumbPathTemporary\":{\"List\":[],\"EmptyListItem\":0},\"BreadCrumbPath\":{\"List\":[],\"EmptyListItem\":0},\"ObjectCreationDate\":\"1900-01-01T00:00:00\",\"IsFromHistory\":false,\"IsResizingListenerRunning\":false,\"HasAssociatedObjects\":false,\"UnfollowAllClicked\":false,\"IsAddedToHistory\":false,\"DisableEditNameIcon\":false,\"WindowWidth\":1490,\"InputVar\":\"" + numSeguimiento + "\",\"ObjectsToSearch\":\"" + numSeguimiento + "\",\"LoadingPageDone\":false,\"HideWhileOnReadyIsCharging\":true,\"HasBackServices\":false,\"ObjectCodeInput\":\"" + numSeguimiento + "\",\"_objectCodeInputInDataFetchStatus\":1,\"SearchInput\":\"" + numSeguimiento + "\",\"_searchInputInDataFetchStatus\":1,\"IsFromPublicArea\":false,\"_isFromPublicAreaInDataFetchStatus\":1}},\"clientVariables\":{\"ClientDomain\":\"\",\"NewAddressId\":\"0\",\"IsNewAddress\":false,\"LastURL\":\"\",\"PostMessageToLogin\":false,\"ShowUndoToastMessage\":false,\"AddressId\":\"0\",\"DeletedLockerId\":\"0\",\"ShowPaymentToastMessage\":false,\"IsFromPublicArea\":false,\"AddingLockerId\":\"0\",\"ClientVarGoToDetail_CA\":\"\",\"Username\":\"\",\"ObjectDetail\":\"\",\"IsDeletingAddress\":false,\"SubstituteLockerId\":\"0\",\"SelectedAmountToCharge\":\"0\",\"RequestedMoneyTransactionInternalRef\":\"0\"}}", Encoding.UTF8, "application/json");

                                // Last Post
                                response = await httpClient.PostAsync("https://appserver.ctt.pt/CustomerArea/screenservices/CustomerArea/CustomerArea/PublicArea_Detail/DataActionGetObjectEventsByInputObjectCode", httpContent);
                                string contentFinal = await GetContent(response);
                                if (!string.IsNullOrEmpty(contentFinal))
                                {
                                    // The final JSON is kept in errorString so the catch can put
                                    // any exception text in front of it.
                                    errorString = contentFinal;

                                    // _estados stays empty when the deserialized answer lacks
                                    // data, ObjectEventsFromQuery or Events; CheckEstados is still
                                    // called with the empty list.
                                    List<ClaseEstado> _estados = new();

                                    // Preparing to read Json
                                    PackageCTT Package = Newtonsoft.Json.JsonConvert.DeserializeObject<PackageCTT>(contentFinal);

                                    // Reading Json
                                    if (Package != null && Package.data != null && Package.data.ObjectEventsFromQuery != null && Package.data.ObjectEventsFromQuery.Events != null)
                                    {
                                        // Each event becomes one ClaseEstado, in the order of the
                                        // JSON list.
                                        foreach (CTTList cttlist in Package.data.ObjectEventsFromQuery.Events.List)
                                        {
                                            string observacion = cttlist.Event;

                                            DateTime dt = new();
                                            // Event times are parsed with the Portuguese culture,
                                            // and the offset is dropped by taking DateTime. A
                                            // value that does not parse throws and aborts the
                                            // whole update.
                                            DateTimeOffset? dto = DateTimeOffset.Parse(cttlist.DateTime, new CultureInfo("pt"));
                                            dt = ((DateTimeOffset)dto).DateTime;

                                            // When a receiver name is present, it is added on a
                                            // new line after the event text with the prefix
                                            // "Entregue a: ", so observacion carries both.
                                            if (!string.IsNullOrEmpty(cttlist.ReceptorName))
                                            {
                                                observacion = observacion + " " + Environment.NewLine + "Entregue a: " + cttlist.ReceptorName;
                                            }

                                            // State is the constructor's first argument, while the
                                            // event text, with the receiver if any, overrides
                                            // observacion. Local is geocoded with the event date
                                            // through GetCoordinatesFromLugar.
                                            ClaseEstado estado = new(cttlist.State, dt, await GetCoordinatesFromLugar(dt, cttlist.Local))
                                            {
                                                observacion = observacion
                                            };

                                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);

                                            _estados.Add(estado);
                                        }
                                    }

                                    CheckEstados(_estados, manualUpdate);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    errorString = "ex:" + ex.ToString() + Environment.NewLine + errorString;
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
            // Passes the single keyword "entregue" to IsDelivered.
            return IsDelivered(new List<string>() { "entregue" });
        }

        public override ClaseEstado GetClaseEstadoActual()
        {
            // Returns null when there are no states. Otherwise the first stored state counts as
            // current, unlike the Cyprus Post and Cycloon classes, which take the last one.
            if (estados.Count <= 0)
            {
                return null;
            }

            return estados.First();
        }
    }

    /// <summary>
    /// This class and the ones below mirror only the path data.ObjectEventsFromQuery.Events.List of
    /// the answer. Newtonsoft maps keys to these property names and ignores keys with no matching
    /// property.
    /// </summary>
    public class PackageCTT
    {
        public CTTData data { get; set; }
    }

    public class CTTData
    {
        public CTTObjectEventsFromQuery ObjectEventsFromQuery { get; set; }
    }

    public class CTTObjectEventsFromQuery
    {
        public CTTEvents Events { get; set; }
    }

    public class CTTEvents
    {
        public List<CTTList> List { get; set; }
    }

    public class CTTList
    {
        /// <summary>
        /// Kept as text and parsed in Update with the Portuguese culture.
        /// </summary>
        public string DateTime { get; set; }
        public string State { get; set; }
        public string Event { get; set; }
        public string Local { get; set; }
        public string ReceptorName { get; set; }
    }
}
