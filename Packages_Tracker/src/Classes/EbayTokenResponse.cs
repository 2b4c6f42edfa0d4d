namespace Classes
{
    /// <summary>
    /// Body returned when a token request succeeds; a refresh answer carries no refresh_token.
    /// </summary>
    public class EbayTokenResponse
    {
        public string access_token { get; set; }
        public int expires_in { get; set; }
        public string refresh_token { get; set; }
        public int refresh_token_expires_in { get; set; }
        public string token_type { get; set; }
    }
}
