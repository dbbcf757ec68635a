using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// What the weld checks take from the analysis: the load cases' names and the welds' stresses
    /// in each load case.
    /// </summary>
    public class WeldLoadData
    {
        public IDictionary<int, string> LoadCases { get; set; } = new Dictionary<int, string>();

        public IDictionary<int, WeldResultValues> WeldResultValuesLoadCases { get; set; } = new Dictionary<int, WeldResultValues>();
    }
}
