using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// Common results data interface for fastener calculator class
    /// </summary>
    public partial interface IFastenerCheckResData
    {
        /// <summary>
        /// Gets or sets forces on fastener in each load case 
        /// </summary>
        public System.Collections.Generic.IDictionary<int, float[]> ForcesAllLoadCases { get; set; }
    }
}
