using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// The stresses of every weld in one load case, by the weld's id.
    /// </summary>
    public class WeldResultValues
    {
        public IDictionary<int, WeldStressValuesElements> WeldStresses { get; set; } = new Dictionary<int, WeldStressValuesElements>();
    }
}
