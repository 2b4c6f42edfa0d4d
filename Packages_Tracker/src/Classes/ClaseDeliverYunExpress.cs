/*
 * Fetches Yun Express tracking data for one tracking number and turns it into a list of
 * ClaseEstado entries, which it hands to the inherited CheckEstados. Update first sends an OPTIONS
 * request and then a signed JSON POST to the query service. It deserializes the reply through the
 * PackageYunExpress, YunExpressResultList, YunExpressTrackInfo and YunExpressTrackEventDetails
 * chain and reads only the first result. GetCountryNameFromCode turns the origin and destination
 * codes into names, which become fallback locations for airport events. All progress is reported
 * through inherited fields (error, isUpdating, isUpdated, errorString), which callers read after
 * Update completes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using Android.Runtime;
using Newtonsoft.Json;
using Packages_Tracker;
using Packages_Tracker.Classes;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Linq;
using System.Text.RegularExpressions;
using Encoding = System.Text.Encoding;
using Classes;

namespace Classes
{
    /// <summary>
    /// Holds no fields of its own. All its state is inherited from ClaseDeliverParser, and both
    /// constructors fill in the provider-specific part of it through Initialize.
    /// </summary>
    [DataContract]
    public class ClaseDeliverYunExpress : ClaseDeliverParser
    {
        /// <summary>
        /// Initialize runs after the base constructor. If numSeguimiento is still null at that
        /// point, string concatenation yields the tracking URL with an empty id.
        /// </summary>
        public ClaseDeliverYunExpress() : base()
        {
            Initialize();
        }

        /// <summary>
        /// The base constructor must store numSeguimiento before Initialize runs, because
        /// Initialize builds the tracking URL from it.
        /// </summary>
        public ClaseDeliverYunExpress(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        /// <summary>
        /// Sets the page link, display name, icon and ARGB colour strings that every ClaseEstado
        /// created by Update is stamped with through AddCaracteristics.
        /// </summary>
        private void Initialize()
        {
            urlToNavigate = "https://www.yuntrack.com/parcelTracking?id=" + numSeguimiento;
            nombreProv = "Yun Express";
            pathImage = "ms-appx:///Assets/Icons/yunexpress-icon.png";
            providerColorBackground = "#FF278383";
            providerColorForeground = "#FFFFFFFF";
        }

        /// <summary>
        /// Rebuilds the same page URL from the current numSeguimiento, so a changed tracking number
        /// is reflected. Update calls this before every request.
        /// </summary>
        public override void ChangeDataURL()
        {
            urlToNavigate = "https://www.yuntrack.com/parcelTracking?id=" + numSeguimiento;
        }

        /// <summary>
        /// Result codes left in error: 0 when the events were parsed and passed to CheckEstados, -1
        /// on an empty body or any exception, and -2 when no network is available. This method sets
        /// isUpdated to false and never sets it back to true.
        /// </summary>
        public override async Task Update(bool manualUpdate = false)
        {
            if (NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                try
                {
                    // Clears the previous outcome first, so a stale error code is not left behind
                    // when this run succeeds.
                    error = 0;
                    isUpdating = true;
                    isUpdated = false;
                    ChangeDataURL();
                    // GZip decompression matches the Accept-Encoding: gzip header added below, so
                    // GetContent receives plain text.
                    var handler = new HttpClientHandler()
                    {
                        AutomaticDecompression = DecompressionMethods.GZip
                    };

                    var client = new HttpClient(handler);
                    // The headers copy those of a browser request made from the tracking site's
                    // own pages: Origin, Referer and the Sec-Fetch values all point at that site.
                    client.DefaultRequestHeaders.Add("Accept", "*/*");
                    client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
                    client.DefaultRequestHeaders.Add("User-Agent", App.agent);
                    client.DefaultRequestHeaders.Add("Connection", "Keep-Alive");
                    client.DefaultRequestHeaders.Add("Access-Control-Request-Headers", "authorization,content-type");
                    client.DefaultRequestHeaders.Add("Access-Control-Request-Method", "POST");
                    client.DefaultRequestHeaders.Add("Origin", "https://www.yuntrack.com");
                    client.DefaultRequestHeaders.Add("Referer", "https://www.yuntrack.com/");
                    client.DefaultRequestHeaders.Add("Sec-Fetch-Dest", "empty");
                    client.DefaultRequestHeaders.Add("Sec-Fetch-Mode", "cors");
                    client.DefaultRequestHeaders.Add("Sec-Fetch-Site", "same-origin");

                    // The OPTIONS request carries the Access-Control-Request-* headers added
                    // above. Its response is never read; it is only sent before the POST.
                    var optionsRequest = new HttpRequestMessage(HttpMethod.Options, "https://services.yuntrack.com/Track/Query");
                    var optionsResponse = await client.SendAsync(optionsRequest);

                    // HttpHeaders.Add appends to a header that already exists instead of replacing
                    // it. Accept is therefore removed before its new value is added, so the POST
                    // carries a single Accept value and no preflight-only headers.
                    client.DefaultRequestHeaders.Remove("Accept");
                    client.DefaultRequestHeaders.Remove("Access-Control-Request-Headers");
                    client.DefaultRequestHeaders.Remove("Access-Control-Request-Method");

                    client.DefaultRequestHeaders.Add("Accept", "application/json, text/plain, */*");
                    // The Authorization value is sent as this literal string.
                    client.DefaultRequestHeaders.Add("Authorization", "Nebula token:undefined");

                    // The same timestamp goes into the signed string and into the JSON body, so
                    // both must use this one variable.
                    long timestamp = Converters.GetTimeStampFromDateTime(DateTime.Now, false);
                    string secretKey = "YUNTRACK_SIGNATURE_KEY_PLACEHOLDER";
                    // For tracking number AB1 and timestamp 12345, the signed text is
                    // Timestamp=12345&NumberList=["AB1"]. The body below repeats these two values.
                    var str = $"Timestamp={timestamp}&NumberList=[\"{numSeguimiento}\"]";
                    // IO.GetHMACSHA256HashString computes an HMAC-SHA256 of str keyed with
                    // secretKey. The result goes into the body's Signature field.
                    string signature = IO.GetHMACSHA256HashString(secretKey, str);

                    // The body is built by hand. NumberList holds the single tracking number,
                    // CaptchaVerification is always empty, Year is always 0, and Timestamp and
                    // Signature are the values computed above.
                    var contentPost = new StringContent("{\"NumberList\":[\"" + numSeguimiento + "\"],\"CaptchaVerification\":\"\",\"Year\":0,\"Timestamp\":" + timestamp.ToString() + ",\"Signature\":\"" + signature + "\"}", Encoding.UTF8, "application/json");
                    var postResponse = await client.PostAsync("https://services.yuntrack.com/Track/Query", contentPost);

                    // GetContent is the inherited helper that reads the response body as a string.
                    string stringConsulta = await GetContent(postResponse);

                    // An empty body is treated as a failure without throwing. The return skips the
                    // final isUpdating reset at the end of the method, which is why the flag is
                    // cleared here.
                    if (string.IsNullOrEmpty(stringConsulta))
                    {
                        isUpdating = false;
                        error = -1;
                        return;
                    }

                    // Keeps the raw reply in errorString, so the catch block can prepend the
                    // exception text to it.
                    errorString = stringConsulta;
                    List<ClaseEstado> _estados = new List<ClaseEstado>();
                    // Newtonsoft.Json returns null for the JSON literal null. Unknown JSON fields
                    // are ignored, and missing ones leave the properties null.
                    var package = JsonConvert.DeserializeObject<PackageYunExpress>(stringConsulta);

                    // A missing or empty result list is turned into an exception, so it ends in
                    // the catch block with error -1 and the body in errorString.
                    if (package == null || package.ResultList == null || package.ResultList.Count == 0)
                    {
                        throw new Exception();
                    }

                    // Only the first result is read, matching the one-element NumberList that was
                    // sent.
                    if (package.ResultList.First().TrackInfo != null)
                    {
                        // An empty or null code gives an empty name, and an unknown code comes
                        // back unchanged (see GetCountryNameFromCode).
                        senderAddress = GetCountryNameFromCode(package.ResultList.First().TrackInfo.OriginCountryCode);
                        receiverAddress = GetCountryNameFromCode(package.ResultList.First().TrackInfo.DestinationCountryCode);

                        // Both conditions must hold: the notes mention track.amazon, and the
                        // tracking number is TBA followed by exactly 12 digits. TBA123456789012
                        // matches; TBA12345 does not.
                        if (package.ResultList.First().TrackInfo.AdditionalNotes.Contains("track.amazon") && new Regex("^TBA[0-9]{12}$").Match(package.ResultList.First().TrackInfo.TrackingNumber).Success)
                        {
                            // Stores the parser class name and the TBA number in the inherited
                            // AddNewParser fields. Nothing else in this method reads them.
                            AddNewParserProvider = "ClaseDeliverAmazoncom";
                            AddNewParserNumSeg = package.ResultList.First().TrackInfo.TrackingNumber;
                        }
                    }

                    // Events are processed in the order the service returns them. The order is
                    // kept in _estados, and GetClaseEstadoActual relies on it by taking the last
                    // entry.
                    foreach (var trackEvent in package.ResultList.First().TrackInfo.TrackEventDetails)
                    {
                        DateTime fecha = new DateTime();
                        string strLugar = trackEvent.ProcessLocation;
                        // Parses the timestamp using the pl culture's formats.
                        // DateTimeOffset.DateTime then drops the offset and keeps the clock time
                        // as written.
                        fecha = DateTimeOffset.Parse(trackEvent.CreatedOn, new CultureInfo("pl")).DateTime;

                        // Gives an airport departure or arrival that has no location the origin or
                        // destination country name as its place. The event text is lowercased
                        // before the match, so capitalisation does not matter.
                        if (trackEvent.ProcessContent.ToLower().Contains("departed from airport of origin") && string.IsNullOrEmpty(strLugar))
                        {
                            strLugar = senderAddress;
                        }
                        else if (trackEvent.ProcessContent.ToLower().Contains("arrived at airport of destination") && string.IsNullOrEmpty(strLugar))
                        {
                            strLugar = receiverAddress;
                        }

                        // The coordinates for each event's place are awaited one after another, so
                        // a response with many events makes that many sequential lookups.
                        ClaseEstado estado = new ClaseEstado(trackEvent.ProcessContent, fecha, await GetCoordinatesFromLugar(fecha, strLugar));
                        // Stamps the entry with this provider's name, icon, colours and tracking
                        // number.
                        estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                        _estados.Add(estado);
                    }

                    // Hands the complete new list and the manualUpdate flag to the inherited
                    // CheckEstados.
                    CheckEstados(_estados, manualUpdate);
                }
                catch (Exception e)
                {
                    // Puts the exception text in front of whatever errorString held, normally the
                    // raw response body stored above.
                    errorString = "ex: " + e + Environment.NewLine + errorString;
                    error = -1;
                }
            }
            else
            {
                // Without a network, no request is sent and the previous errorString is left
                // untouched.
                error = -2;
            }
            // Runs on every path except the empty-body return, which clears the flag itself.
            isUpdating = false;
        }

        /// <summary>
        /// Passes delivered in the first list and delivered to local carrier in the second. The
        /// second phrase itself contains delivered; how the two lists are applied is decided by
        /// IsDelivered.
        /// </summary>
        public override bool IsEntregado()
        {
            return IsDelivered(new List<string> { "delivered" }, new List<string> { "delivered to local carrier" });
        }

        /// <summary>
        /// Takes the last entry, matching the response order kept by Update. Returns null when
        /// estados is null or empty.
        /// </summary>
        public override ClaseEstado GetClaseEstadoActual()
        {
            return estados?.LastOrDefault();
        }

        /// <summary>
        /// Maps a country code to a display name, ignoring case: cn becomes countryCodeCN and
        /// returns China. A null or empty code returns an empty string. An unknown code such as ZZ
        /// makes the indexer throw KeyNotFoundException, and the catch returns ZZ unchanged.
        /// </summary>
        public string GetCountryNameFromCode(string code)
        {
            try
            {
                if (!string.IsNullOrEmpty(code))
                {
                    // The dictionary is rebuilt on every call. Every key carries the countryCode
                    // prefix, and a few codes are longer than two letters (ANT, CNI, GBR, RUA,
                    // SHST), so both callers and the JSON must use exactly those spellings.
                    Dictionary<string, string> countryCodes = new Dictionary<string, string>
                    {
                        { "countryCodeAD", "Andorra" },
                        { "countryCodeAE", "United Arab Emirates" },
                        { "countryCodeAF", "Afghanistan" },
                        { "countryCodeAG", "Antigua and Barbuda" },
                        { "countryCodeAI", "Anguilla" },
                        { "countryCodeAL", "Albania" },
                        { "countryCodeAM", "Armenia" },
                        { "countryCodeANT", "Netherlands Antilles" },
                        { "countryCodeAO", "Angola" },
                        { "countryCodeAQ", "Antarctica" },
                        { "countryCodeAR", "Argentina" },
                        { "countryCodeAS", "American Samoa" },
                        { "countryCodeAT", "Austria" },
                        { "countryCodeAU", "Australia" },
                        { "countryCodeAW", "Aruba" },
                        { "countryCodeAX", "Aland Islands" },
                        { "countryCodeAZ", "Azerbaijan" },
                        { "countryCodeBA", "Bosnia and Herzegowina" },
                        { "countryCodeBB", "Barbados" },
                        { "countryCodeBD", "Bangladesh" },
                        { "countryCodeBE", "Belgium" },
                        { "countryCodeBF", "Burkina Faso" },
                        { "countryCodeBG", "Bulgaria" },
                        { "countryCodeBH", "Bahrain" },
                        { "countryCodeBI", "Burundi" },
                        { "countryCodeBJ", "Benin" },
                        { "countryCodeBM", "Bermuda" },
                        { "countryCodeBN", "Brunei Darussalam" },
                        { "countryCodeBO", "Bolivia" },
                        { "countryCodeBQ", "Bonaire, Saba, St Eustatius" },
                        { "countryCodeBR", "Brazil" },
                        { "countryCodeBS", "Bahamas" },
                        { "countryCodeBT", "Bhutan" },
                        { "countryCodeBV", "Bouvet" },
                        { "countryCodeBW", "Botswana" },
                        { "countryCodeBY", "Belarus" },
                        { "countryCodeBZ", "Belize" },
                        { "countryCodeCA", "Canada" },
                        { "countryCodeCC", "Cocos Islands" },
                        { "countryCodeCD", "Congo (Kinshasa)" },
                        { "countryCodeCF", "Central African Republic" },
                        { "countryCodeCG", "Congo (Brazzaville)" },
                        { "countryCodeCH", "Switzerland" },
                        { "countryCodeCI", "Ivory Coast" },
                        { "countryCodeCK", "Cook Islands" },
                        { "countryCodeCL", "Chile" },
                        { "countryCodeCM", "Cameroon" },
                        { "countryCodeCN", "China" },
                        { "countryCodeCNI", "Canary Islands" },
                        { "countryCodeCO", "Colombia" },
                        { "countryCodeCR", "Costa Rica" },
                        { "countryCodeCU", "Cuba" },
                        { "countryCodeCV", "Cape Verde" },
                        { "countryCodeCW", "Curaçao" },
                        { "countryCodeCX", "Christmas Island" },
                        { "countryCodeCY", "Cyprus" },
                        { "countryCodeCZ", "Czech Republic" },
                        { "countryCodeDE", "Germany" },
                        { "countryCodeDJ", "Djibouti" },
                        { "countryCodeDK", "Denmark (excl. Faroe Islands and Greenland)" },
                        { "countryCodeDM", "Dominica" },
                        { "countryCodeDO", "Dominican Republic" },
                        { "countryCodeDZ", "Algeria" },
                        { "countryCodeEC", "Ecuador" },
                        { "countryCodeEE", "Estonia" },
                        { "countryCodeEG", "Egypt" },
                        { "countryCodeEH", "Western Sahara" },
                        { "countryCodeER", "Eritrea" },
                        { "countryCodeES", "Spain" },
                        { "countryCodeET", "Ethiopia" },
                        { "countryCodeFI", "Finland" },
                        { "countryCodeFJ", "Fiji" },
                        { "countryCodeFK", "Falkland Islands" },
                        { "countryCodeFM", "Micronesia" },
                        { "countryCodeFO", "Faroe Islands" },
                        { "countryCodeFR", "France (incl. Corsica and Monaco)" },
                        { "countryCodeGA", "Gabon" },
                        { "countryCodeGBR", "United Kingdom (excl. Gibraltar, Guernsey en Jersey)" },
                        { "countryCodeGD", "Grenada" },
                        { "countryCodeGE", "Georgia" },
                        { "countryCodeGF", "French Guiana" },
                        { "countryCodeGG", "Guernsey" },
                        { "countryCodeGH", "Ghana" },
                        { "countryCodeGI", "Gibraltar" },
                        { "countryCodeGL", "Greenland" },
                        { "countryCodeGM", "Gambia" },
                        { "countryCodeGN", "Guinea" },
                        { "countryCodeGP", "Guadeloupe" },
                        { "countryCodeGQ", "Equatorial Guinea" },
                        { "countryCodeGR", "Greece" },
                        { "countryCodeGS", "South Georgia and the South Sandwich Islands" },
                        { "countryCodeGT", "Guatemala" },
                        { "countryCodeGU", "Guam" },
                        { "countryCodeGW", "Guinea-Bissau" },
                        { "countryCodeGY", "Guyana" },
                        { "countryCodeHK", "Hong Kong" },
                        { "countryCodeHM", "Heard and McDonald Islands" },
                        { "countryCodeHN", "Honduras" },
                        { "countryCodeHR", "Croatia" },
                        { "countryCodeHT", "Haiti" },
                        { "countryCodeHU", "Hungary" },
                        { "countryCodeID", "Indonesia" },
                        { "countryCodeIE", "Ireland" },
                        { "countryCodeIL", "Israel" },
                        { "countryCodeIM", "Isle of Man" },
                        { "countryCodeIN", "India" },
                        { "countryCodeIO", "British Indian Ocean Territory" },
                        { "countryCodeIQ", "Iraq" },
                        { "countryCodeIR", "Iran" },
                        { "countryCodeIS", "Iceland" },
                        { "countryCodeIT", "Italy (excl. San Marino and Vatican City)" },
                        { "countryCodeJE", "Jersey" },
                        { "countryCodeJM", "Jamaica" },
                        { "countryCodeJO", "Jordan" },
                        { "countryCodeJP", "Japan" },
                        { "countryCodeKE", "Kenya" },
                        { "countryCodeKG", "Kyrgyzstan" },
                        { "countryCodeKH", "Cambodia" },
                        { "countryCodeKI", "Kiribati" },
                        { "countryCodeKM", "Comoros" },
                        { "countryCodeKN", "Saint Kitts and Nevis" },
                        { "countryCodeKP", "North Korea" },
                        { "countryCodeKR", "South Korea" },
                        { "countryCodeKW", "Kuwait" },
                        { "countryCodeKY", "Cayman Islands" },
                        { "countryCodeKZ", "Kazakhstan" },
                        { "countryCodeLA", "Laos" },
                        { "countryCodeLB", "Lebanon" },
                        { "countryCodeLC", "Saint Lucia" },
                        { "countryCodeLI", "Liechtenstein" },
                        { "countryCodeLK", "Sri Lanka" },
                        { "countryCodeLR", "Liberia" },
                        { "countryCodeLS", "Lesotho" },
                        { "countryCodeLT", "Lithuania" },
                        { "countryCodeLU", "Luxembourg" },
                        { "countryCodeLV", "Latvia" },
                        { "countryCodeLY", "Libya" },
                        { "countryCodeMA", "Morocco" },
                        { "countryCodeMC", "Monaco" },
                        { "countryCodeMD", "Moldova, Republic of" },
                        { "countryCodeME", "Montenegro" },
                        { "countryCodeMG", "Madagascar" },
                        { "countryCodeMH", "Marshall Islands" },
                        { "countryCodeMK", "Macedonia" },
                        { "countryCodeML", "Mali" },
                        { "countryCodeMM", "Myanmar" },
                        { "countryCodeMN", "Mongolia" },
                        { "countryCodeMO", "Macau" },
                        { "countryCodeMP", "Noordelijke Marianen" },
                        { "countryCodeMQ", "Martinique" },
                        { "countryCodeMR", "Mauritania" },
                        { "countryCodeMS", "Montserrat" },
                        { "countryCodeMT", "Malta" },
                        { "countryCodeMU", "Mauritius" },
                        { "countryCodeMV", "Maldives" },
                        { "countryCodeMW", "Malawi" },
                        { "countryCodeMX", "Mexico" },
                        { "countryCodeMY", "Malaysia" },
                        { "countryCodeMZ", "Mozambique" },
                        { "countryCodeNA", "Namibia" },
                        { "countryCodeNC", "New Caledonia" },
                        { "countryCodeNE", "Niger" },
                        { "countryCodeNF", "Norfolk" },
                        { "countryCodeNG", "Nigeria" },
                        { "countryCodeNI", "Nicaragua" },
                        { "countryCodeNL", "Netherlands" },
                        { "countryCodeNO", "Norway" },
                        { "countryCodeNP", "Nepal" },
                        { "countryCodeNR", "Nauru" },
                        { "countryCodeNU", "Niue" },
                        { "countryCodeNZ", "New Zealand" },
                        { "countryCodeOM", "Oman" },
                        { "countryCodePA", "Panama" },
                        { "countryCodePC", "Pacific Islands" },
                        { "countryCodePE", "Peru" },
                        { "countryCodePF", "French Polynesia" },
                        { "countryCodePG", "Papua New Guinea" },
                        { "countryCodePH", "Philippines" },
                        { "countryCodePK", "Pakistan" },
                        { "countryCodePL", "Poland" },
                        { "countryCodePM", "Saint Pierre and Miquelon" },
                        { "countryCodePN", "Pitcairn Islands" },
                        { "countryCodePR", "Puerto Rico" },
                        { "countryCodePS", "Palestinian Authority" },
                        { "countryCodePT", "Portugal (incl. Azores and Madeira)" },
                        { "countryCodePW", "Palau" },
                        { "countryCodePY", "Paraguay" },
                        { "countryCodeQA", "Qatar" },
                        { "countryCodeRE", "Réunion" },
                        { "countryCodeRO", "Romania" },
                        { "countryCodeRS", "Serbia" },
                        { "countryCodeRU", "Russia" },
                        { "countryCodeRUA", "Russian Federation (incl. Aziatisch deel)" },
                        { "countryCodeRW", "Rwanda" },
                        { "countryCodeSA", "Saudi Arabia" },
                        { "countryCodeSB", "Solomon Islands" },
                        { "countryCodeSC", "Seychelles" },
                        { "countryCodeSD", "Sudan" },
                        { "countryCodeSE", "Sweden" },
                        { "countryCodeSG", "Singapore" },
                        { "countryCodeSH", "Saint Helena" },
                        { "countryCodeSHST", "Tristan da Cunha" },
                        { "countryCodeSI", "Slovenia" },
                        { "countryCodeSJ", "Svalbard and Jan Mayen" },
                        { "countryCodeSK", "Slovakia" },
                        { "countryCodeSL", "Sierra Leone" },
                        { "countryCodeSM", "San Marino" },
                        { "countryCodeSN", "Senegal" },
                        { "countryCodeSO", "Somalia" },
                        { "countryCodeSR", "Suriname" },
                        { "countryCodeSS", "South Sudan" },
                        { "countryCodeST", "São Tomé and Príncipe" },
                        { "countryCodeSV", "El Salvador" },
                        { "countryCodeSX", "Sint Maarten" },
                        { "countryCodeSY", "Syria" },
                        { "countryCodeSZ", "Swaziland" },
                        { "countryCodeTC", "Turks and Caicos Islands" },
                        { "countryCodeTD", "Chad" },
                        { "countryCodeTF", "French Southern and Antarctic Lands" },
                        { "countryCodeTG", "Togo" },
                        { "countryCodeTH", "Thailand" },
                        { "countryCodeTJ", "Tajikistan" },
                        { "countryCodeTK", "Tokelau" },
                        { "countryCodeTL", "East Timor" },
                        { "countryCodeTM", "Turkmenistan" },
                        { "countryCodeTN", "Tunisia" },
                        { "countryCodeTO", "Tonga" },
                        { "countryCodeTR", "Turkey" },
                        { "countryCodeTT", "Trinidad and Tobago" },
                        { "countryCodeTV", "Tuvalu" },
                        { "countryCodeTW", "Taiwan" },
                        { "countryCodeTZ", "Tanzania" },
                        { "countryCodeUA", "Ukraine" },
                        { "countryCodeUG", "Uganda" },
                        { "countryCodeUM", "United States Minor Outlying Islands" },
                        { "countryCodeUS", "United States" },
                        { "countryCodeUY", "Uruguay" },
                        { "countryCodeUZ", "Uzbekistan" },
                        { "countryCodeVA", "Vatican City" },
                        { "countryCodeVC", "Saint Vincent and the Grenadines" },
                        { "countryCodeVE", "Venezuela" },
                        { "countryCodeVG", "Virgin Islands (UK)" },
                        { "countryCodeVI", "Virgin Islands (US)" },
                        { "countryCodeVN", "Vietnam" },
                        { "countryCodeVU", "Vanuatu" },
                        { "countryCodeWF", "Wallis and Futuna Islands" },
                        { "countryCodeWS", "Samoa" },
                        { "countryCodeX1", "Spanish North Africa" },
                        { "countryCodeXA", "Azores" },
                        { "countryCodeXK", "Kosovo" },
                        { "countryCodeXL", "Laccadiven" },
                        { "countryCodeXM", "Madeira" },
                        { "countryCodeXS", "Ascension" },
                        { "countryCodeXZ", "Zanzibar" },
                        { "countryCodeYE", "Yemen" },
                        { "countryCodeYT", "Mayotte" },
                        { "countryCodeZA", "South Africa" },
                        { "countryCodeZM", "Zambia" },
                        { "countryCodeZW", "Zimbabwe" }
                    };

                    // ToUpper makes the lookup case-insensitive, because every key suffix in the
                    // table is upper case.
                    return countryCodes["countryCode" + code.ToUpper()];
                }

                return string.Empty;
            }
            catch
            {
                // Any failure, in practice a code missing from the table, returns the raw code so
                // it can still be shown as a location.
                return code;
            }
        }
    }

    /// <summary>
    /// Json.NET fills these classes by matching JSON property names to property names without
    /// regard to case. Absent fields stay null.
    /// </summary>
    public class PackageYunExpress
    {
        public List<YunExpressResultList> ResultList { get; set; }
    }

    public class YunExpressResultList
    {
        public YunExpressTrackInfo TrackInfo { get; set; }
    }

    /// <summary>
    /// CreatedOn is kept as text and parsed in Update. The country codes are raw codes that go
    /// through GetCountryNameFromCode.
    /// </summary>
    public class YunExpressTrackInfo
    {
        public List<YunExpressTrackEventDetails> TrackEventDetails { get; set; }
        public string OriginCountryCode { get; set; }
        public string DestinationCountryCode { get; set; }
        public string AdditionalNotes { get; set; }
        public string TrackingNumber { get; set; }
    }

    public class YunExpressTrackEventDetails
    {
        public string ProcessLocation { get; set; }
        public string CreatedOn { get; set; }
        public string ProcessContent { get; set; }
    }
}
