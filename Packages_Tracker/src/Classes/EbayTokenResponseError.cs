/*
 * Holds two strings, error and error_description, both null until set.
 */
namespace Classes
{
    public class EbayTokenResponseError
    {
        public string error { get; set; }
        public string error_description { get; set; }
    }
}
