/*
 * JSON shapes for tracking events carrying a timestamp string, a status and a location nested as
 * location.address, with country code, postal code and locality.
 */
namespace Classes
{
    public class DHLeCommerceEvents
    {
        public string timestamp { get; set; }
        public DHLeCommerceLocation location { get; set; }
        public string status { get; set; }
    }

    public class DHLeCommerceLocation
    {
        public DHLeCommerceAddress address { get; set; }
    }

    public class DHLeCommerceAddress
    {
        public string countryCode { get; set; }
        public string postalCode { get; set; }
        public string addressLocality { get; set; }
    }
}
