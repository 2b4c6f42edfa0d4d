/*
 * Shapes the status-history JSON for Json.NET to fill: a list of mxobjects, each holding
 * attributes whose fields wrap their data in a value property.
 */
using System.Collections.Generic;

namespace Classes
{
    public class PackageRaben
    {
        public List<RabenMxObjects> mxobjects { get; set; }
        public PackageRaben() {
            
        }
    }
    public class RabenMxObjects
    {
        public RabenAttributes attributes { get; set; }
        public RabenMxObjects() { }
    }
    public class RabenAttributes
    {
        public RabenValue DisplayShipmentStatus { get; set; }
        public RabenValueLong TimeStamp { get; set; }
        public RabenValue Country { get; set; }
        public RabenValue City { get; set; }
        public RabenAttributes() { }
    }
    public class RabenValue
    {
        public string value { get; set; }
        public RabenValue() { }
    }
    public class RabenValueLong
    {
        /// <summary>
        /// Read as a long because ClaseDeliverRaben.Update divides it by 1000 before converting it
        /// to a date.
        /// </summary>
        public long value { get; set; }
        public RabenValueLong() { }
    }
}
