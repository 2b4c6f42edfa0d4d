using System.Collections.Generic;

namespace Classes
{
    /// <summary>
    /// La Poste's tracking answer (also read for Chronopost): the shipment with its events.
    /// </summary>
    public class PackageLaPoste
    {
        public LaPosteShipment shipment { get; set; }
    }

    public class LaPosteShipment
    {
        public string deliveryDate { get; set; }
        public List<LaPosteEvent> events { get; set; }
    }

    public class LaPosteEvent
    {
        public string date { get; set; }
        public string label { get; set; }
    }
}
