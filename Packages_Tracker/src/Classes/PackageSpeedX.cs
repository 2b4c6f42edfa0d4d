/*
 * Holds the shape of a SpeedX tracking response for JSON deserialization: a data object with the
 * tracking number, an event list and several single events picked out by name. Property names are
 * lower case to match the JSON keys. Every value is a string except occurredAt, whose type object
 * takes whatever JSON form arrives.
 */
using System.Collections.Generic;

namespace Classes
{
    public class PackageSpeedX
    {
        public SpeedXData data { get; set; }
    }

    public class SpeedXData
    {
        public string trackingNumber { get; set; }
        public string edd { get; set; }
        public List<SpeedXEvent> events { get; set; }
        public string recipientAddress { get; set; }
        public SpeedXEvent firstEvent { get; set; }
        public SpeedXEvent lastEvent { get; set; }
        public SpeedXEvent facilityEvent { get; set; }
        public SpeedXEvent pickupEvent { get; set; }
    }

    public class SpeedXEvent
    {
        public string eventCode { get; set; }
        public string ts { get; set; }
        public string customerRefId { get; set; }
        public string localTs { get; set; }
        public string timeZone { get; set; }
        public string description { get; set; }
        public string location { get; set; }
        public string category { get; set; }
        public object occurredAt { get; set; }
        public string statusName { get; set; }
    }
}
