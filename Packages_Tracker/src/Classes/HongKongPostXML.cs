using System.Collections.Generic;
using System.Xml.Serialization;

namespace Classes
{
    /// <summary>
    /// The root element and each tracking entry are both named "b", so a "b" nested in the root
    /// becomes one entry.
    /// </summary>
    [XmlRoot("b")]
    public class HongKongPostXML
    {
        // La lista que contendrá los registros de seguimiento
        [XmlElement("b")]
        public List<HongKongPostTracking> trackings { get; set; }

        // Constructor por defecto
        public HongKongPostXML()
        {
            // The list starts empty, so a document with no entries gives an empty list rather than
            // null.
            trackings = new List<HongKongPostTracking>();
        }
    }

    public class HongKongPostTracking
    {

        // Mapea el campo "e" del XML
        [XmlElement("e")]
        public string lugar { get; set; }

        // Mapea el campo "f" del XML
        [XmlElement("f")]
        public string estado { get; set; }

        // Mapea el campo "i" del XML
        [XmlElement("i")]
        public string fecha { get; set; }



    }
}
