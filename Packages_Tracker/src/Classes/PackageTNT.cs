/*
 * Data shapes for the two tracking answers used by ClaseDeliverTNT. PackageTNT and its nested
 * classes receive the JSON shipment response through Json.NET. TNTitXML and its children receive
 * the Italian XML result through XmlSerializer. All dates are kept as raw strings for the caller
 * to parse with a culture.
 */
using Classes;
using Newtonsoft.Json;
using Packages_Tracker;
using System.Collections.Generic;
using System.Net.Http;
using System.Xml;
using System.Xml.Serialization;

namespace Classes
{
    public class PackageTNT
    {
        /// <summary>
        /// Binds to the response key only after the caller has renamed the dotted key to this name.
        /// </summary>
        public TNTTrackerOutput trackerOutput { get; set; }
        
        public PackageTNT()
        {
        }
    }

    public class TNTTrackerOutput
    {
        public List<TNTConsignment> consignment { get; set; }
        
        public TNTTrackerOutput()
        {
        }
    }

    public class TNTConsignment
    {
        public List<TNTEvents> events { get; set; }
        /// <summary>
        /// The caller parses this string with the mapped locale's culture and uses it to choose a
        /// consignment and set the estimated time.
        /// </summary>
        public string destinationDate { get; set; }
        public TNTStatus status { get; set; }

        public TNTConsignment()
        {
        }
    }   

    public class TNTStatus
    {
        public string groupCode { get; set; }
        
        public TNTStatus()
        {
        }
    }

    public class TNTEvents
    {
        public string statusDescription { get; set; }
        public string date { get; set; }
        public TNTLocation location { get; set; }
        
        public TNTEvents()
        {
        }
    }

    public class TNTLocation
    {
        public string city { get; set; }
        public string country { get; set; }
        
        public TNTLocation()
        {
        }
    }

    /// <summary>
    /// The XML document must have ResultSet as its root element for deserialization to succeed.
    /// </summary>
    [XmlRoot("ResultSet")]
    public class TNTitXML
    {
        [XmlElement("Consignment")]
        public TNTitConsignment consignment { get; set; }

        public TNTitXML()
        {
            // Gives a new instance a non-null consignment before any XML has been read.
            consignment = new TNTitConsignment();
        }
    }

    public class TNTitConsignment
    {
        [XmlElement("StatusDetails")]
        public List<TNTitStatusDetails> statusDetails { get; set; }

        [XmlElement("DueDate")]
        public string estimatedDate { get; set; }

        public TNTitConsignment()
        {
            // Starts with an empty list, so a new consignment can be enumerated without a null
            // check.
            statusDetails = new List<TNTitStatusDetails>();
        }

    }

    public class TNTitStatusDetails
    {
        [XmlElement("StatusDescription")]
        public string description { get; set; }
        [XmlElement("StatusDate")]
        public string date { get; set; }
    }
}
