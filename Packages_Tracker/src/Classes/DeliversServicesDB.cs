using System;

namespace Classes
{
    /// <summary>
    /// A shop account the user signed in to (a row of deliversServicesDB): its tokens and the
    /// session values the shop's pages hand out.
    /// </summary>
    public class DeliversServicesDB
    {
        public ServicesLogin Service { get; set; }
        public string Culture { get; set; } = "";
        public string User { get; set; } = "";
        public string UserName { get; set; } = "";
        public string RefreshToken { get; set; } = "";
        public string AccessToken { get; set; } = "";
        public string LastAccess { get; set; } = "";
        public string LastToken { get; set; } = "";
        public string AtAcb { get; set; } = "";
        public string CsmHit { get; set; } = "";
        public string LcAcb { get; set; } = "";
        public string SessAtAcb { get; set; } = "";
        public string SessionId { get; set; } = "";
        public string SessionIdTime { get; set; } = "";
        public string SessionToken { get; set; } = "";
        public string SstAcb { get; set; } = "";
        public string UbidAcb { get; set; } = "";
        public string XAcb { get; set; } = "";
        public string i18nprefs { get; set; } = "";

        public DeliversServicesDB() { }

        /// <summary>service is the stored name of the shop (ServicesLogin's text).</summary>
        public DeliversServicesDB(string service)
        {
            Service = Enum.Parse<ServicesLogin>(service);
        }
    }
}
