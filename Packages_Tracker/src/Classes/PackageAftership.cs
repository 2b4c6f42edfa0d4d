/*
 * Classes with only properties and no logic. A created tracking's answer holds just meta, a code
 * and a message. A tracking answer nests data, then tracking, then its list of checkpoints.
 */
using System.Collections.Generic;

namespace Classes
{
    /// <summary>
    /// AfterShip's answers: the created tracking's meta and a tracking with its checkpoints.
    /// </summary>
    public class PackageAftershipCreate
    {
        public AftershipMeta meta { get; set; }
    }

    public class AftershipMeta
    {
        public int code { get; set; }
        public string message { get; set; }
    }

    public class PackageAftership
    {
        public AftershipData data { get; set; }
    }

    public class AftershipData
    {
        public AftershipTracking tracking { get; set; }
    }

    public class AftershipTracking
    {
        public string tag { get; set; }
        /// <summary>
        /// The expected delivery and each checkpoint time stay strings, and nothing here parses
        /// them.
        /// </summary>
        public string expected_delivery { get; set; }
        public List<AftershipCheckpoints> checkpoints { get; set; }
    }

    public class AftershipCheckpoints
    {
        public string message { get; set; }
        public string checkpoint_time { get; set; }
        public string location { get; set; }
    }
}
