/*
 * Data classes for Chukou1 tracking data: one result whose TrackDetails list holds date, location,
 * description and current status as strings.
 */
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;


namespace Classes
{
    public class PackageChukou1
    {
        public Chukou1Result result { get; set; }
    }
    public class Chukou1Result
    {
        public List<Chukou1TrackDetails> TrackDetails { get; set; }
    }
    public class Chukou1TrackDetails
    {
        public string Date { get; set; }
        public string Location { get; set; }
        public string Desc { get; set; }
        public string CurrentStatus { get; set; }
    }
}
