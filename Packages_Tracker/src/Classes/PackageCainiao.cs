using System.Collections.Generic;

namespace Classes
{
    /// <summary>
    /// Cainiao's tracking answer (also read for IML): modules with their event lists.
    /// </summary>
    public class PackageCainiao
    {
        public List<CainiaoModule> module { get; set; }
    }

    public class CainiaoModule
    {
        public List<CainiaoDetailList> detailList { get; set; }
    }

    public class CainiaoDetailList
    {
        public string desc { get; set; }
        public string time { get; set; }
    }
}
