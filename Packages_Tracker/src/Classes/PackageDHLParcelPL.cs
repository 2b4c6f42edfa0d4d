/*
 * JSON shapes for DHL Parcel Poland tracking data: a shipments list whose events hold a timestamp,
 * status code, description and a location typed with the shared DHLeCommerceLocation.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Net.Http;
using Packages_Tracker;

namespace Classes
{
    public class PackageDHLParcelPL
    {
        public List<DHLParcelPLShipments> shipments { get; set; }
    }
    public class DHLParcelPLShipments
    {
        public List<DHLParcelPLEvents> events { get; set; }
    }

    public class DHLParcelPLEvents
    {
        public string timestamp { get; set; }
        public DHLeCommerceLocation location { get; set; }
        public string statusCode { get; set; }
        public string description { get; set; }
    }
}
