/*
 * These classes model the IDS Logistik JSON replies for Newtonsoft to bind. One is a tracking
 * result with its history of depot events, and the other is a partner list of depot addresses.
 * Every value is a string, so times and codes are interpreted by whatever code reads them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Classes
{
    public class PackageIDSLogistik
    {
        public IDSLogistikResult result { get; set; }
    }
    public class IDSLogistikResult
    {
        public List<IDSLogistikHistory> history { get; set; }
    }
    public class IDSLogistikHistory
    {
        public string depotId { get; set; }
        public string time { get; set; }
        public string code { get; set; }
        public string text { get; set; }
        public string mp { get; set; }

    }
    public class PackageIDSLogistikLocations
    {
        public List<IDSLogistikPartner> partner { get; set; }
    }

    public class IDSLogistikPartner
    {
        public string depot { get; set; }
        public string city { get; set; }
        public string street { get; set; }
        public string postal { get; set; }
    }
}
