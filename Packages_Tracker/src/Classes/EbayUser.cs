namespace Classes
{
    /// <summary>
    /// The signed-in buyer as the identity API returns it; username is the account's key in the store.
    /// </summary>
    public class EbayUser
    {
        public string userId { get; set; }
        public string username { get; set; }
        public EbayIndividualAccount individualAccount { get; set; }
    }
}
