namespace Packages_Tracker
{
    /// <summary>An order imported from an eBay account, as the services page lists it.</summary>
    public class ClaseEbayOrders
    {
        public string eBayOrder { get; set; }
    }
}
