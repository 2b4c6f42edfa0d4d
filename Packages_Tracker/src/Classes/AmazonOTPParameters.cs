/*
 * Holds seven settable string properties with no logic or validation; each stays null until
 * something assigns it.
 */
namespace Classes
{
    public class AmazonOTPParameters
    {
        public string appAction { get; set; }
        public string appActionToken { get; set; }
        public string openid_return_to { get; set; }
        public string prevRID { get; set; }
        public string workflowState { get; set; }
        public string dialogText { get; set; }
        public string mfaReferer { get; set; }
    }
}
