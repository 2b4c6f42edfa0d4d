namespace Packages_Tracker
{
    /// <summary>An order imported from an Amazon account, as the services page lists it.</summary>
    public class ClaseAmazonOrders
    {
        public string AmazonOrder { get; set; }
    }
}
