/*
 * Tracks Saudia Cargo air waybills through an in-app web dialog instead of a direct HTTP request;
 * the provider is marked onlyWeb. Update waits on App.DialogPackageWebSemaphore so that one such
 * dialog runs at a time. It copies the tracking number to the clipboard and shows
 * DialogPackagesWeb with the tracking page and the API address. When the dialog is dismissed with
 * Done, the handler decodes the captured response, cuts out the Cargo XML block and deserializes
 * it into the SaudiaCargo classes. Each segment becomes a ClaseEstado for CheckEstados. The
 * semaphore slot is released by the dismiss handler, or by Update's catch if a failure happens
 * before the dialog is shown.
 */
using AndroidX.Fragment.App;
using Packages_Tracker;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Classes
{
    [DataContract]
    public class ClaseDeliverSaudiaCargo : ClaseDeliverParser
    {
        public ClaseDeliverSaudiaCargo() : base(false, false, false, false, false, false)
        {
            Initialize();
        }

        public ClaseDeliverSaudiaCargo(string nombre, string numSeguimiento) : base(nombre, numSeguimiento)
        {
            Initialize();
        }

        private void Initialize()
        {
            urlToNavigate = "https://saudiacargo.com/e-services/track-shipment";
            nombreProv = "Saudia Cargo";
            pathImage = "ms-appx:///Assets/Icons/saudiacargo-icon.png";
            providerColorBackground = "#FF18216C";
            providerColorForeground = "#FF5C5B59";
            // ChangeDataURL sets onlyWeb again, so it stays true after any URL refresh.
            onlyWeb = true;
        }

        public override void ChangeDataURL()
        {
            urlToNavigate = "https://saudiacargo.com/e-services/track-shipment";
            onlyWeb = true;
        }

        public async override Task Update(bool manualUpdate = false)
        {
            if(NetworkStatusMonitor.GetIsNetworkAvailable())
            {
                // True while this method itself owns a semaphore slot: from the completed wait
                // until the dialog is shown, after which the Dismissed handler owns the release.
                bool semaphoreHeld = false;
                try
                {
                    this.error = 0;
                    this.isUpdating = true;
                    this.isUpdated = false;
                    string responseString = string.Empty;

                    ChangeDataURL();
                    // Waits until no other web dialog holds the semaphore; each successful wait
                    // must be matched by exactly one release, either in the handler or in the
                    // catch below.
                    await App.DialogPackageWebSemaphore.WaitAsync();
                    semaphoreHeld = true;
                    // The tracking number goes on the clipboard before the dialog opens; the
                    // dialog also receives it, along with the page URL and the API URL.
                    await Microsoft.Maui.ApplicationModel.DataTransfer.Clipboard.SetTextAsync(numSeguimiento);
                    // App.currentActivity must be a FragmentActivity; any other type throws an
                    // InvalidCastException here, which the catch handles while semaphoreHeld is
                    // still true.
                    AndroidX.Fragment.App.FragmentManager supportFragmentManager = ((FragmentActivity)App.currentActivity).SupportFragmentManager;
                    DialogPackagesWeb dialog = new DialogPackagesWeb(nombre, nombreProvFix, numSeguimiento, urlToNavigate, "https://saudiacargo.com/apis/api/eservices/track-shipment");
                    
                    // This handler runs after Update has already returned, so exceptions thrown
                    // here never reach the catch below; they are caught inside the handler, and
                    // isUpdating and CheckEstados are not set by this method for that path.
                    dialog.Dismissed += async delegate (object? sender, DialogPackagesWebEventArgs args)
                    {
                        // Released before the result is checked, so a dialog closed without Done
                        // also frees the slot for the next waiter.
                        App.DialogPackageWebSemaphore.Release(false);
                        if(args.Result != DialogPackagesWebResult.Done)
                        {
                            return;
                        }

                        try
                        {
                        responseString = dialog.stringResponse;
                        // The captured text is decoded first, because the XML markers below are
                        // searched for as plain text.
                        responseString = DecodeFromUnicode(responseString);

                        if (string.IsNullOrEmpty(responseString))
                        {
                            throw new Exception();
                        }

                        errorString = responseString;
                        List<ClaseEstado> _estados = new List<ClaseEstado>();


                        XmlSerializer serializer = new XmlSerializer(typeof(SaudiaCargoXML));
                        SaudiaCargoXML? result = new SaudiaCargoXML();

                        // Keeps the text from the first <Cargo onward; if that marker is missing,
                        // IndexOf gives -1, Substring(-1) throws, and the handler's catch records
                        // error -1.
                        string responseToDeserialize = responseString.Substring(responseString.IndexOf("<Cargo"));
                        // The + 8 is the length of </Cargo>, so the closing tag stays in the
                        // fragment handed to the serializer.
                        responseToDeserialize = responseToDeserialize.Substring(0, responseToDeserialize.IndexOf("</Cargo>") + 8).Replace("\\\"", "\"");
                        // Escaped quotes become real quotes and newlines are removed before
                        // XmlSerializer reads the fragment.
                        using (TextReader reader = new StringReader(responseToDeserialize.Replace("\\\"", "\"").Replace("\n", "")))
                        {
                            result = (SaudiaCargoXML?)serializer.Deserialize(reader);
                        }

                        // A null result, or a missing waybill or segments, is treated as a failure
                        // and reported through the catch with error -1.
                        if (result == null || result?.awb == null || result?.awb?.segments == null)
                        {
                            throw new Exception();
                        }

                        // ClaseAirport turns the waybill's origin and destination airport codes
                        // into names.
                        senderAddress = ClaseAirport.GetAirportName(result.awb.Origin);
                        receiverAddress = ClaseAirport.GetAirportName(result.awb.Destination);

                        foreach (SaudiaCargoSegment package in result.awb.segments.segment)
                        {
                            // auxBool is only ever ORed toward true here, so once any segment's
                            // status reads delivered in any letter case, IsEntregado returns true.
                            auxBool = auxBool || (package.Status.ToLower() == "delivered");
                            // Date and time arrive as separate fields and are joined with a space
                            // before parsing in the English culture.
                            DateTimeOffset dt = DateTimeOffset.Parse($"{package.EventDate} {package.EventTime}", new System.Globalization.CultureInfo("en"));
                            DateTime fecha = dt.DateTime;
                            // The event is placed at the segment's origin airport, and its
                            // destination airport name goes into lugarTo.
                            ClaseEstado estado = new ClaseEstado(package.Status, fecha, await GetCoordinatesFromLugar(fecha, package.Origin));
                            estado.lugarTo = ClaseAirport.GetAirportName(package.Dest);
                            estado.AddCaracteristics(nombreProv, pathImage, providerColorBackground, providerColorForeground, numSeguimiento);
                            _estados.Add(estado);
                        }

                        CheckEstados(_estados, manualUpdate);
                        }
                        catch (Exception ex)
                        {
                            // Failures inside the handler are recorded here; they cannot reach
                            // Update's catch, because Update has already returned.
                            this.errorString = "ex: " + ex + Environment.NewLine + this.errorString;
                            this.error = -1;
                        }

                        return;
                    };
                    dialog.Show(supportFragmentManager, "DialogPackagesWeb");
                    // Once the dialog is shown, the Dismissed handler owns the slot, so clearing
                    // the flag stops the catch from releasing it a second time.
                    semaphoreHeld = false;
                }
                catch (Exception ex)
                {
                    // Releases only if the slot is still owned here, meaning the failure happened
                    // between the wait and Show.
                    if (semaphoreHeld)
                    {
                        App.DialogPackageWebSemaphore.Release(false);
                    }
                    this.errorString = "ex: " + ex + Environment.NewLine + this.errorString;
                    this.error = -1;
                }
            }
            else
            {
                this.error = -2;
            }
            // Cleared as soon as the dialog has been shown, before the user has finished with it.
            this.isUpdating = false;
        }

        /// <summary>
        /// Splits a compact date into three space-separated parts, characters 0 to 1, 2 to 4 and 5
        /// to 6, so 05MAR24 becomes 05 MAR 24. Null or empty input is returned unchanged, and a
        /// string shorter than seven characters throws.
        /// </summary>
        string formatDate(string date)
        {
            if (string.IsNullOrEmpty(date))
            {
                return date;
            }

            return $"{date.Substring(0, 2)} {date.Substring(2, 3)} {date.Substring(5, 2)}";
        }

        public override bool IsEntregado()
        {
            // Reads the flag set while parsing segments instead of matching status text through
            // IsDelivered.
            return auxBool;
        }

        public override ClaseEstado? GetClaseEstadoActual()
        {
            // Returns the last entry of estados, or null when there are none.
            if (estados.Count > 0)
            {
                return estados.Last();
            }

            return null;
        }

        public List<ClaseLocation> GetLocations()
        {
            // Forwards to the base overload with false.
            return base.GetLocations(false);
        }
    }

    /// <summary>
    /// XML model for the Cargo fragment. Each constructor creates its child objects, so an absent
    /// Awb or Segments element leaves an empty object instead of null, and parsing then yields no
    /// events.
    /// </summary>
    [XmlRoot("Cargo")]
    public class SaudiaCargoXML
    {
        [XmlElement("Awb")]
        public SaudiaCargoAwb awb { get; set; }

        public SaudiaCargoXML()
        {
            awb = new SaudiaCargoAwb();
        }
    }

    public class SaudiaCargoAwb
    {
        [XmlElement("AwbOrigin")]
        public string Origin { get; set; }

        [XmlElement("AwbDestination")]
        public string Destination { get; set; }

        [XmlElement("Segments")]
        public SaudiaCargoSegments segments { get; set; }


        public SaudiaCargoAwb()
        {
            segments = new SaudiaCargoSegments();
        }
    }

    public class SaudiaCargoSegments
    {
        [XmlElement("Segment")]
        public List<SaudiaCargoSegment> segment { get; set; }

        public SaudiaCargoSegments()
        {
            segment = new List<SaudiaCargoSegment>();
        }
    }

    /// <summary>
    /// One flight leg. Update reads Origin, Dest, Status, EventDate and EventTime, and every field
    /// is kept as a plain string.
    /// </summary>
    public class SaudiaCargoSegment
    {
        [XmlElement("Origin")]
        public string Origin { get; set; }

        [XmlElement("Dest")]
        public string Dest { get; set; }

        [XmlElement("FlightNum")]
        public string FlightNum { get; set; }

        [XmlElement("FlightCat")]
        public string FlightCat { get; set; }

        [XmlElement("FlightDate")]
        public string FlightDate { get; set; }

        [XmlElement("ArrivalDate")]
        public string ArrivalDate { get; set; }

        [XmlElement("ArrivalTime")]
        public string ArrivalTime { get; set; }

        [XmlElement("NumPieces")]
        public string NumPieces { get; set; }

        [XmlElement("Weight")]
        public string Weight { get; set; }

        [XmlElement("Volume")]
        public string Volume { get; set; }

        [XmlElement("Status")]
        public string Status { get; set; }

        [XmlElement("EventDate")]
        public string EventDate { get; set; }

        [XmlElement("EventTime")]
        public string EventTime { get; set; }

        [XmlElement("StatusCode")]
        public string StatusCode { get; set; }

    }
}
