using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Check results of one connection, as the connection engine fills them and the mezzanine
    /// floor's ConnectionResult holds them: one entry per plate, bolt and weld, keyed by the
    /// item's id, the bolt types and plate materials used, and the summary of each check.
    /// </summary>
    public class CheckResultsData
    {
        public Dictionary<int, PlateCheckResData> Plates { get; set; } = new Dictionary<int, PlateCheckResData>();

        public Dictionary<int, BoltCheckResData> Bolts { get; set; } = new Dictionary<int, BoltCheckResData>();

        public Dictionary<int, WeldCheckResData> Welds { get; set; } = new Dictionary<int, WeldCheckResData>();

        public Dictionary<int, SummaryCheckResData> Summary { get; set; } = new Dictionary<int, SummaryCheckResData>();

        public Dictionary<int, BoltInfoResDataInfo> BoltsInfo { get; set; } = new Dictionary<int, BoltInfoResDataInfo>();

        public Dictionary<int, PlateInfoResDataInfo> PlatesInfo { get; set; } = new Dictionary<int, PlateInfoResDataInfo>();
    }
}
