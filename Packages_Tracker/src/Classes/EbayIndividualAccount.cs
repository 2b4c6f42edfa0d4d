/*
 * Carries a single settable string, email, which is null until assigned.
 */
namespace Classes
{
    public class EbayIndividualAccount
    {
        public string email { get; set; }
    }
}
